/*
 * When "Rima" enters, this trigger turns off its own collider and plays its own optional sound and
 * clip. It then turns on GoToBeActived, plays that object's optional clip and sound, and plays
 * CamAnim on the main camera.
 */
using UnityEngine;

public class TriggerEnvironmentDestroy : MonoBehaviour {
	public GameObject GoToBeActived;
	public string  GoToBeActivedAnim = string.Empty;
	public string gOAnim= string.Empty;
	public string  CamAnim= string.Empty;
	void OnTriggerEnter2D (Collider2D col) {
	
		if (col.gameObject.name == "Rima")
		{
			GetComponent<BoxCollider2D>().enabled=false;
			if (GetComponent<AudioSource>() != null)
			GetComponent<AudioSource>().Play ();
			if (GetComponent<Animation>() != null)
			GetComponent<Animation>().Play (gOAnim);
			// GoToBeActived has no null check and must be assigned.
			GoToBeActived.SetActive(true);
			if( GoToBeActived.GetComponent<Animation>() != null)
			GoToBeActived.GetComponent<Animation>().Play (GoToBeActivedAnim);
			if( GoToBeActived.GetComponent<AudioSource>() != null)
			GoToBeActived.GetComponent<AudioSource>().Play ();
			// The main camera must carry an Animation component.
			Camera.main.GetComponent<Animation>().Play(CamAnim);
		}
		
		
	}
}
