/*
 * Stages the green-light event when "Rima" enters. It swaps which cave triggers are active and
 * plays the camera and "LightMagic" clips. It also hides the HUD triggers and freezes the player
 * in a legacy idle clip. After Delay seconds, Wait restores movement, HUD and audio, plays
 * "NestStone" audio and destroys this object 5 seconds later. Start must cache the components
 * first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class TriggerGreenLight : MonoBehaviour {

	public GameObject TriggerDoorBlocked;
	public GameObject TriggerCaveButton;
	public GameObject TriggerCaveDestroy;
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
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		
		if (col.gameObject.name == "Rima")
		{
			GetComponent<AudioSource> ().Play ();
			// Turning off the collider keeps a second entry from starting another Wait.
			GetComponent<BoxCollider2D>().enabled=false;
			Camera.main.GetComponent<Animation>().Play("CamGreenLight");
			// Swapping these three triggers changes which cave triggers can fire after this event.
			TriggerDoorBlocked.SetActive (false);
		    TriggerCaveButton.SetActive (true);
			TriggerCaveDestroy.SetActive(true);
			GameObject.Find ("LightMagic").GetComponent<Animation>().Play ("LightBirdGreenLight");
			// ResetTrigger clears any pending "Active" trigger, and Wait sets it again afterwards.
			HUIAnim.ResetTrigger ("Active");
			ButtonAnim.ResetTrigger ("Active");
			GameObject.Find ("Rima").GetComponent<Animator> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<Animation> ().enabled = true;
			// A kinematic body ignores gravity and forces, so the player stays in place during the
			// cutscene.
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
		// With the default Delay of 20 s, control returns 20 s after entry, and this object is
		// removed 25 s after entry.
		yield return new WaitForSeconds (Delay);
		GameObject.Find ("Rima").GetComponent<Rigidbody2D>().isKinematic = false;
		HUIAnim.SetTrigger ("Active");
		ButtonAnim.SetTrigger ("Active");
		GameObject.Find ("NestStone").GetComponent<AudioSource>().Play ();
		GroundCheck.GetComponent<AudioSource> ().enabled = true;
		AnimeCam.GetComponent<AudioSource> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = true;
		playerMovement.grounded = true;
		Destroy(gameObject,5.0f);
	}
}
