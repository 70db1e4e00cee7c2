/*
 * Starts a cave-collapse sequence when "Rima" enters. It plays this object's sound and two scene
 * audio sources found by name, activates two follow-up trigger objects and starts the
 * "CamCaveDestroy" camera clip. It then freezes Rima in the same way as the other cave triggers.
 * Two coroutines start together: Wait2 activates CaveStones after Delay2 seconds, and Wait1
 * restores control after Delay1 seconds and schedules this trigger's removal. With the defaults 5
 * and 7.23, the stones appear 2.23 seconds before control returns.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TriggerCaveDestroy : MonoBehaviour {

	public GameObject GroundCheck;
	public GameObject AnimeCam;
	private PlayerMovement playerMovement;
	Animator HUIAnim;
	Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject ButtonCanvas;
	/// <summary>
	/// Both delays count from the moment of entry, not from each other.
	/// </summary>
	public float Delay1 = 7.23f;
	public float Delay2 = 5f;
	public GameObject CaveStones;
	public GameObject TriggerCamChangeSize;
	public GameObject TriggerOutOfHole;

	void Start () {
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}

	void OnTriggerEnter2D (Collider2D col){
	
	if (col.gameObject.name == "Rima") {
			gameObject.GetComponent<AudioSource> ().Play ();
			// Disabled so the sequence runs once; the object itself is destroyed later by Wait1.
			gameObject.GetComponent <BoxCollider2D> ().enabled = false;
			GameObject.Find ("CaveDestroySound").GetComponent <AudioSource> ().Play ();
		GameObject.Find ("CaveDestroyMusic").GetComponent <AudioSource> ().Play ();

			// These two triggers become active only after this one has fired.
			TriggerCamChangeSize.SetActive (true);
			TriggerOutOfHole.SetActive (true);
			Camera.main.GetComponent<Animation> ().Play ("CamCaveDestroy");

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

			// Both coroutines start in the same frame, so each delay runs independently of the
			// other.
			StartCoroutine (Wait1 ());
			StartCoroutine (Wait2 ());


		}
	}

	IEnumerator Wait1 () {
		yield return new WaitForSeconds (Delay1);
		GameObject.Find ("Rima").GetComponent <Rigidbody2D> ().isKinematic = false;
		HUIAnim.SetTrigger ("Active");
		ButtonAnim.SetTrigger ("Active");
		GroundCheck.GetComponent<AudioSource> ().enabled = true;
		AnimeCam.GetComponent<AudioSource> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = true;
		playerMovement.grounded = true;
		// Removal is scheduled 7 seconds after control returns, which is 14.23 seconds after entry
		// with the defaults. Destroying the object also stops its coroutines, so Wait2 must have
		// finished by then.
		Destroy (gameObject, 7f);

	}

	IEnumerator Wait2 () {
		yield return new WaitForSeconds (Delay2);
		// Activated while the player is still frozen, when the defaults are used.
		CaveStones.SetActive (true);

	}

}
