/*
 * Plays the Zuki introduction when "Rima" enters. It starts this trigger's audio and the audio on
 * "IntroducingZukiAudio2", plays "CamIntroducingZuki" on the main camera and clears the HUD
 * "Active" triggers. It also freezes the player in a legacy idle clip with GroundCheck and
 * AnimeCam audio muted. Wait then undoes these changes after Delay seconds and destroys this
 * object 5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class TriggerIntroducingZuki : MonoBehaviour {
	
	private PlayerMovement playerMovement;
	public float Delay = 20.0f;
	public GameObject GroundCheck;
	public GameObject AnimeCam;
	private Animator HUIAnim;
	private Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject ButtonCanvas;
	// Use this for initialization
	void Start () {
		// HealthUI, ButtonCanvas and a "Rima" object with PlayerMovement must all exist, since
		// none of them is null-checked.
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		
		if (col.gameObject.name == "Rima")
		{
			GetComponent<AudioSource>().Play();
			HUIAnim.ResetTrigger ("Active");
			ButtonAnim.ResetTrigger ("Active");
			// A GameObject named "IntroducingZukiAudio2" must exist in the scene with an
			// AudioSource.
			GameObject.Find ("IntroducingZukiAudio2").GetComponent<AudioSource>().Play();
			// Turning off the collider makes the introduction run only once per trigger.
			GetComponent<BoxCollider2D>().enabled=false;
			GetComponent<AudioSource>().Play();
			Camera.main.GetComponent<Animation>().Play("CamIntroducingZuki");
			GameObject.Find ("Rima").GetComponent<Animator> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<Animation> ().enabled = true;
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
		// With the default Delay of 20 s, the player moves again at 20 s, and the trigger is
		// destroyed at 25 s.
		yield return new WaitForSeconds (Delay);
		GameObject.Find ("Rima").GetComponent<Rigidbody2D>().isKinematic = false;
		HUIAnim.SetTrigger ("Active");
		ButtonAnim.SetTrigger ("Active");
		GroundCheck.GetComponent<AudioSource> ().enabled = true;
		AnimeCam.GetComponent<AudioSource> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = true;
		playerMovement.grounded = true;
		Destroy(gameObject,5.0f);
	}
}
