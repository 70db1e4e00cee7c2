/*
 * Pauses the player "Rima" for Delay seconds while the "LightMagic" object plays its
 * door-activation clip, then gives control back and destroys this trigger. Start caches
 * PlayerMovement, which Wait later uses to restore grounded.
 */
using UnityEngine;
using System.Collections;

public class TriggerForActivatingTheDoor : MonoBehaviour {
	
	private PlayerMovement playerMovement;
	public float Delay = 20.0f;
	public GameObject GroundCheck;
	public GameObject AnimeCam;
	
	// Use this for initialization
	void Start () {
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		
		if (col.gameObject.name == "Rima")
		{
			
			// Turning off the collider at once stops a second entry from starting another Wait
			// before this one finishes.
			GetComponent<BoxCollider2D>().enabled=false;
			GameObject.Find ("LightMagic").GetComponent<Animation>().Play ("LightBirdGreenLightActivating");
			GameObject.Find ("Rima").GetComponent<Animator> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = false;
			// A kinematic body is not moved by physics, so the player stays put while the legacy
			// idle clip plays.
			GameObject.Find ("Rima").GetComponent<Rigidbody2D>().isKinematic = true;
			GameObject.Find ("Rima").GetComponent<Animation> ().Play ("RimaIdleLegacy");
			GroundCheck.GetComponent<AudioSource> ().enabled = false;
			AnimeCam.GetComponent<AudioSource> ().enabled = false;
			playerMovement.grounded = false;
			StartCoroutine (Wait ());
		}
		
		
	}
	
	IEnumerator Wait()
	{
		// After Delay (20 s by default), the steps of OnTriggerEnter2D are undone.
		yield return new WaitForSeconds (Delay);
		GameObject.Find ("Rima").GetComponent<Rigidbody2D>().isKinematic = false;
		GroundCheck.GetComponent<AudioSource> ().enabled = true;
		AnimeCam.GetComponent<AudioSource> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = true;
		playerMovement.grounded = true;
		// Destroying the trigger's own GameObject ends its part after the sequence has run once.
		Destroy(gameObject);
	}
	
}
