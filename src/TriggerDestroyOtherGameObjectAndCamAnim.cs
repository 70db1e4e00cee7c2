/*
 * Starts a sequence when "Rima" enters: it plays the AnimCam clip on the camera and freezes the
 * player as the other triggers do. After DelayAudio seconds, Wait1 plays this object's AudioSource
 * if it has one. After Delay seconds, Wait restores control and activates GoToBeActivated if it is
 * set. It then plays AnimToBeDestroyed on ToBeDestroyed and schedules that object's removal, and
 * finally destroys this trigger. With the defaults, the sound plays at 3 seconds and control
 * returns at 7.23.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TriggerDestroyOtherGameObjectAndCamAnim : MonoBehaviour {

	public GameObject ToBeDestroyed;
	/// <summary>
	/// Clip name played on ToBeDestroyed's Animation component just before that object is removed.
	/// </summary>
	public string AnimToBeDestroyed;
	public string AnimCam;
	public GameObject GroundCheck;
	public GameObject AnimeCam;
	private PlayerMovement playerMovement;
	Animator HUIAnim;
	Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject ButtonCanvas;
	public GameObject GoToBeActivated;
	public float Delay = 7.23f;
	/// <summary>
	/// Seconds from entry until the sound plays.
	/// </summary>
	public float DelayAudio = 3f;

	void Start () {
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}

	void OnTriggerEnter2D (Collider2D col){

		if (col.gameObject.name == "Rima") {
			Camera.main.GetComponent<Animation> ().Play (AnimCam);
			gameObject.GetComponent <BoxCollider2D> ().enabled = false;
			HUIAnim.ResetTrigger ("Active");
			ButtonAnim.ResetTrigger ("Active");
			GameObject.Find ("Rima").GetComponent<Animator> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<Animation> ().enabled = true;
			GameObject.Find ("Rima").GetComponent <Rigidbody2D> ().isKinematic = true;
			GameObject.Find ("Rima").GetComponent<Animation> ().Play ("RimaIdleLegacy");
			GroundCheck.GetComponent<AudioSource> ().enabled = false;
			AnimeCam.GetComponent<AudioSource> ().enabled = false;
			playerMovement.grounded = false;
			StartCoroutine (Wait ());
			// Both coroutines start together, so the two delays count from entry independently.
			StartCoroutine (Wait1 ());
		}
	}

	IEnumerator Wait () {
		yield return new WaitForSeconds (Delay);
		GameObject.Find ("Rima").GetComponent <Rigidbody2D> ().isKinematic = false;

		// Both objects are optional; null fields are skipped.
		if (GoToBeActivated != null) {
			GoToBeActivated.SetActive (true);
		}

		if (ToBeDestroyed != null) {
			// The removal is only scheduled, so the clip started on the next line has 5 seconds to
			// play.
			Destroy (ToBeDestroyed, 5f);
			ToBeDestroyed.GetComponent<Animation> ().Play (AnimToBeDestroyed);
		}

		HUIAnim.SetTrigger ("Active");
		ButtonAnim.SetTrigger ("Active");
		GroundCheck.GetComponent<AudioSource> ().enabled = true;
		AnimeCam.GetComponent<AudioSource> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = true;
		playerMovement.grounded = true;
		// Destroying this trigger also stops Wait1. If DelayAudio were larger than Delay, the
		// sound would never play.
		Destroy (gameObject);
	}

	IEnumerator Wait1 () {
		yield return new WaitForSeconds (DelayAudio);

		// The sound is optional; the step is skipped when no AudioSource is attached.
		if (gameObject.GetComponent<AudioSource> () != null) {
			gameObject.GetComponent<AudioSource> ().Play ();
		}

	}
}
