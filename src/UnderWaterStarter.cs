/*
 * When an object named "RimaWater" enters, the trigger disables itself, hides the button UI, and
 * starts three coroutines on separate delays. Wait sets RimaWaterMovement.Playable and shows the
 * buttons again. WaitAnimator re-enables the Animator on Rima. WaitMCam plays MCamAnim on the main
 * camera.
 */
using UnityEngine;
using System.Collections;

public class UnderWaterStarter : MonoBehaviour {




	public GameObject Rima;
	public GameObject ButtonCanvas;

	Animator ButtonAnim;
	/// <summary>
	/// The three delays are independent and all count from the entry. For example, Delay 2,
	/// DelayAnimator 1 and DelayMCam 0.5 give the camera clip first, then the Animator, then
	/// Playable.
	/// </summary>
	public float Delay;
	public float DelayAnimator;

	public float DelayMCam;


	Animation Cam;
	RimaWaterMovement rimaWaterMovement;
	public string MCamAnim = string.Empty;

	// Use this for initialization
	void Start () {
		if (ButtonCanvas != null)
			ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
		rimaWaterMovement = Rima.GetComponent<RimaWaterMovement> ();

		// Camera.main is read only once here, so a camera that becomes main later is not animated.
		Cam = Camera.main.GetComponent<Animation> ();
	}
	

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.name == "RimaWater") {
			if (ButtonAnim != null)
				ButtonAnim.ResetTrigger ("Active");

			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			StartCoroutine (Wait ());
			StartCoroutine (WaitAnimator ());
			StartCoroutine (WaitMCam ());
		}


	}


	IEnumerator Wait (){
		yield return new WaitForSeconds (Delay);
		rimaWaterMovement.Playable = true;
		if (ButtonAnim != null)
			ButtonAnim.SetTrigger ("Active");
	}
	IEnumerator WaitAnimator (){
		yield return new WaitForSeconds (DelayAnimator);
		Rima.GetComponent<Animator> ().enabled = true;
	}
	IEnumerator WaitMCam(){
		yield return new WaitForSeconds (DelayMCam);
		Cam.Play (MCamAnim);

	}
}
