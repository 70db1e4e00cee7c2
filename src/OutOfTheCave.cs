/*
 * When Rima enters, this script hands Rima and the camera over from Animator and PlayerMovement
 * control to legacy Animation clips for the cave-exit sequence. It also hides the HUD and button
 * canvases, silences two audio sources, sets the main camera's orthographic size and plays the
 * title fade-in with its sound.
 */
using UnityEngine;

public class OutOfTheCave : MonoBehaviour {

	public GameObject Rima;

	public GameObject HealthUI;
	public GameObject ButtonCanvas;

	Animator HUIAnim;
	Animator ButtonAnim;

	public GameObject GroundCheck;

	public Camera Camera;
	public float CameraSize = 10f;

	public GameObject NameFadeIn;
	public GameObject LightDrop;
	public GameObject AnimeCam;
	void Start(){
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.name == "Rima") {
			// Destroy takes effect at the end of the frame, so the rest of this method still runs
			// after the call.
			Destroy (this.gameObject);
			Rima.GetComponent<Animator> ().enabled = false;
			GroundCheck.GetComponent<AudioSource> ().enabled = false;
			Rima.GetComponent<PlayerMovement> ().enabled = false;
			Camera.GetComponent<Animation> ().enabled = true;
			Rima.GetComponent<Animation> ().enabled = true;
			AnimeCam.GetComponent<AudioSource> ().enabled = false;
			HUIAnim.ResetTrigger ("Active");
			ButtonAnim.ResetTrigger ("Active");
			Camera.main.orthographicSize = CameraSize;
			Debug.Log ("it's IN");
			Rima.GetComponent<Animation> ().Play ("OutOfTheCave");
			LightDrop.GetComponent<Animation> ().Play ("LightDrop");
			Camera.GetComponent<Animation> ().Play ("RimaDarknessRises");
			NameFadeIn.GetComponent<Animation> ().Play ("GameNameFadeIn");
			NameFadeIn.GetComponent<AudioSource> ().Play ();
		
		}
	}
}
