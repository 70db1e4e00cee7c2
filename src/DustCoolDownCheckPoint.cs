/*
 * Puts a DustFollowML into cooldown the first time Rima enters this trigger, and can also switch
 * the follower off. The checkpoint then disables its own box and destroys itself two seconds
 * later.
 */
using UnityEngine;

public class DustCoolDownCheckPoint : MonoBehaviour 
{
	public DustFollowML DustFollow;
	private BoxCollider2D ThisBox;
	public bool StopFollow;

	void Awake ()
	{
		ThisBox = GetComponent<BoxCollider2D>();
	}
	void OnTriggerEnter2D(Collider2D Col)
	{
		if(Col.gameObject.name == "Rima")
		{
			// Stops any cooldown timer already running on the follower before both cooldown flags
			// are set again.
			DustFollow.StopCoroutine("WaitCoolDown");
			// Disabling the box straight away keeps the trigger from firing again during the two
			// seconds before destruction.
			ThisBox.enabled = false;
			DustFollow.CoolDown = true;
			DustFollow.StartCoolDown = true;
			Destroy(gameObject, 2);
			if(StopFollow)
			{
				DustFollow.enabled = false;
			}
		}
	}
}
