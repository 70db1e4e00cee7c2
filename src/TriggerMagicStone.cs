/*
 * When the object named "Rima" enters, a one-time cutscene plays. The trigger disables itself, an
 * optional object is activated, the main camera plays CamAnim, and the player's Animator and
 * PlayerMovement give way to a kinematic legacy Animation. Two coroutines then run side by side.
 * Wait restores the UI triggers, the audio and player control after Delay seconds, then schedules
 * this object's destruction. Wait1 plays this object's sound after Delay1 seconds if Completed is
 * set. Start caches the Animators and PlayerMovement that both coroutines use.
 */
using UnityEngine;
using System.Collections;

public class TriggerMagicStone : MonoBehaviour {






	public GameObject GroundCheck;
	public GameObject AnimeCam;
	PlayerMovement playerMovement;
	Animator HUIAnim;
	Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject ButtonCanvas;

	public string CamAnim = string.Empty;
	public float Delay = 20.0f;

	public GameObject NextToBeActived;


	// Use this for initialization
	void Start () {
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}
	



	/// <summary>
	/// This flag picks when the AudioSource plays: at entry when false, or Delay1 seconds later (4
	/// s by default) when true.
	/// </summary>
	public bool Completed;
	public float Delay1 = 4.0f;

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.name == "Rima") {
			if (!Completed) {
				if (gameObject.GetComponent<AudioSource> () != null) {
					gameObject.GetComponent<AudioSource> ().Play ();
				}
			}

			// Disabling the collider means later contacts cannot start the sequence again.
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			if(NextToBeActived != null)
				NextToBeActived.SetActive (true);

			Camera.main.GetComponent<Animation> ().Play (CamAnim);
			HUIAnim.ResetTrigger ("Active");
			ButtonAnim.ResetTrigger ("Active");


			GameObject.Find ("Rima").GetComponent<Animator> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<Animation> ().enabled = true;
			GameObject.Find ("Rima").GetComponent<Rigidbody2D> ().isKinematic = true;
			GameObject.Find ("Rima").GetComponent<Animation> ().Play ("RimaIdleLegacy");

			GroundCheck.GetComponent<AudioSource> ().enabled = false;
			AnimeCam.GetComponent<AudioSource> ().enabled = false;
			playerMovement.grounded = false;

			StartCoroutine (Wait ());
			StartCoroutine (Wait1 ());


		}
	}


	IEnumerator Wait () {

		yield return new WaitForSeconds(Delay);
		GameObject.Find ("Rima").GetComponent<Rigidbody2D> ().isKinematic = false;



		HUIAnim.SetTrigger ("Active");
		ButtonAnim.SetTrigger ("Active");


		GroundCheck.GetComponent<AudioSource> ().enabled = true;
		AnimeCam.GetComponent<AudioSource> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = true;
		playerMovement.grounded = true;



		// With the defaults, the sound plays at 4 s if Completed is set, control returns at 20 s,
		// and the object is destroyed at 25 s after entry.
		Destroy (gameObject, 5.0f);



	}



	IEnumerator Wait1 () {

		yield return new WaitForSeconds(Delay1);

		if (Completed) {
			if (gameObject.GetComponent<AudioSource> () != null) {
				gameObject.GetComponent<AudioSource> ().Play ();
			}
		}

	}







}
