/*
 * Starts a darkness sequence when "Rima" enters. It plays the "CamDarknessOver" camera clip and
 * freezes Rima: the UI triggers are cleared, the legacy idle clip replaces the Animator, the body
 * becomes kinematic and two audio sources are muted. WaitAudio plays this object's AudioSource
 * after DelayAudio seconds. Wait restores control after Delay seconds. With the defaults, the
 * sound starts 5 seconds in and the player moves again at 20.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TriggerDarknessOver : MonoBehaviour {

	public GameObject GroundCheck;
	public GameObject AnimeCam;
	private PlayerMovement playerMovement;
	Animator HUIAnim;
	Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject ButtonCanvas;
	/// <summary>
	/// Seconds from entry until control returns.
	/// </summary>
	public float Delay = 20f;
	/// <summary>
	/// Seconds from entry until this object's sound plays; it counts independently of Delay.
	/// </summary>
	public float DelayAudio = 5f;

	void Start () {
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}

	void OnTriggerEnter2D (Collider2D col){

		if (col.gameObject.name == "Rima") {
			// Turned off so the sequence starts only once.
			gameObject.GetComponent <BoxCollider2D> ().enabled = false;
			Camera.main.GetComponent<Animation> ().Play ("CamDarknessOver");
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
			// Both coroutines start in the same frame and count from entry.
			StartCoroutine (Wait ());
			StartCoroutine (WaitAudio ());
		}
	}

	IEnumerator Wait () {
		yield return new WaitForSeconds (Delay);
		// Repeats the entry-time disable, so the collider stays off after the sequence ends.
		gameObject.GetComponent <BoxCollider2D> ().enabled = false;
		GameObject.Find ("Rima").GetComponent <Rigidbody2D> ().isKinematic = false;
		HUIAnim.SetTrigger ("Active");
		ButtonAnim.SetTrigger ("Active");
		GroundCheck.GetComponent<AudioSource> ().enabled = true;
		AnimeCam.GetComponent<AudioSource> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = true;
		playerMovement.grounded = true;
	}

	IEnumerator WaitAudio () {
		yield return new WaitForSeconds (DelayAudio);
		gameObject.GetComponent<AudioSource> ().Play ();
	}


}
