/*
 * When "Rima" enters, the cutscene state ends. The trigger disables itself, LightBirdFollow is
 * switched on, and the player goes back from legacy Animation to Animator and PlayerMovement. The
 * muted AudioSources are re-enabled and the UI is shown through the "Active" triggers. After Delay
 * seconds, Wait starts this object's music with a fade-in clip and activates HudParticles if it is
 * assigned.
 */
using UnityEngine;
using System.Collections;

public class TriggerTrueModeWithBird : MonoBehaviour {



	public GameObject Rima;

	public GameObject HealthUI;
	public GameObject ButtonCanvas;
	public Camera Camera;
	Animator HUIAnim;
	Animator ButtonAnim;

	public GameObject AnimeCam;
	public GameObject GroundCheck;


	// Use this for initialization
	void Start () {
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}
	

	public GameObject LightBird;


	/// <summary>
	/// This value is applied as Camera.main.fieldOfView, which is in degrees and affects
	/// perspective cameras.
	/// </summary>
	public float CameraSize = 10.0f;

	public GameObject HudParticles;

	public float Delay = 3.0f;

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.name == "Rima") {
			// The collider is disabled first so the hand-back runs only once.
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			StartCoroutine (Wait ());

			LightBird.GetComponent<LightBirdFollow> ().enabled = true;
			GroundCheck.GetComponent<AudioSource> ().enabled = true;

			Rima.GetComponent<Animator> ().enabled = true;
			Rima.GetComponent<PlayerMovement> ().enabled = true;
			Rima.GetComponent<Animation> ().enabled = false;

			AnimeCam.GetComponent<AudioSource> ().enabled = true;

			HUIAnim.SetTrigger ("Active");
			ButtonAnim.SetTrigger ("Active");

			Camera.main.fieldOfView = CameraSize;
			Debug.Log ("it's IN");
		}
	}


	IEnumerator Wait () {

		yield return new WaitForSeconds(Delay);



		gameObject.GetComponent<AudioSource> ().Play ();

		gameObject.GetComponent<Animation> ().Play ("TriggerMusicFadeIn");



		if (HudParticles != null)
			HudParticles.SetActive (true);

	}



}
