/*
 * When "Rima" enters, a long scripted sequence starts. It plays the optional animations, this
 * object's sound, the player's legacy "RimaMeetsTrex" clip, and the main camera and environment
 * clips. It also hides the UI and mutes two AudioSources. Three coroutines then reveal objects on
 * independent timers, and LoadLevelDelayed.Load queues "Mission 4th" for 135 seconds later. Start
 * caches the UI Animators used at entry.
 */
using UnityEngine;
using System.Collections;

public class TriggerRimaMeetsTrex : MonoBehaviour {


	public GameObject TRex;

	public GameObject Dlight;

	public GameObject HealthUI;
	public GameObject ButtonCanvas;

	// Use this for initialization
	void Start () {
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}
	


	public GameObject AnimeCam;
	public GameObject GroundCheck;
	Animator HUIAnim;
	Animator ButtonAnim;
	public GameObject Batham;
	/// <summary>
	/// All timers count from the entry. With the defaults, TRex appears at 59.66 s, the Dlight
	/// effect plays at 62 s, Batham appears at 108 s, and the scene load comes at 135 s.
	/// </summary>
	public float DelayDlight = 62.0f;
	public float Delay = 59.66f;
	public float Delay1 = 108.0f;

	public GameObject ToDoSomething;
	public string ToDoSomethingAnim = string.Empty;

	public GameObject ToDoSomething1;
	public string ToDoSomethingAnim1 = string.Empty;


	void OnTriggerEnter2D (Collider2D col) {
		// This collider is never disabled, so each further entry restarts every clip, every
		// coroutine and the delayed load.
		if (col.gameObject.name == "Rima") { 


			if (ToDoSomething != null && ToDoSomething.GetComponent<Animation>() != null)
				ToDoSomething.GetComponent<Animation> ().Play(ToDoSomethingAnim);

			if (ToDoSomething1 != null && ToDoSomething1.GetComponent<Animation>() != null)
				ToDoSomething1.GetComponent<Animation> ().Play(ToDoSomethingAnim1);

			gameObject.GetComponent<AudioSource> ().Play ();
			// Nothing in this class re-enables the Animator or PlayerMovement, so control stays
			// with the legacy Animation.
			GameObject.Find ("Rima").GetComponent<Animator> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<Animation> ().enabled = true;

			Camera.main.GetComponent<Animation> ().Play ("CamRimaMeetsTrex");

			HUIAnim.ResetTrigger ("Active");
			ButtonAnim.ResetTrigger ("Active");

			AnimeCam.GetComponent<AudioSource> ().enabled = false;
			GroundCheck.GetComponent<AudioSource> ().enabled = false;

			GameObject.Find ("Rima").GetComponent<Animation> ().Play ("RimaMeetsTrex");

			GameObject.Find ("AnimationEndEnvironment").GetComponent<Animation> ().Play ("EnvironmentEnd2nd");






			StartCoroutine (Wait ());
			StartCoroutine (Wait1 ());
			StartCoroutine (Wait2 ());
			LoadLevelDelayed.Load ("Mission 4th", 135.0f);
		}
	}


	IEnumerator Wait (){
		yield return new WaitForSeconds (Delay);
		TRex.SetActive (true);
	}
	IEnumerator Wait1 (){
		yield return new WaitForSeconds (Delay1);
		Batham.SetActive (true);
	}
	IEnumerator Wait2 (){
		yield return new WaitForSeconds (DelayDlight);
		// Dlight is the only optional target here; TRex and Batham must be assigned.
		if (Dlight != null) {
			Dlight.GetComponent<Animation> ().Play ("ThunderLightM3rd");
			Dlight.GetComponent<AudioSource> ().Play ();
		}
	}



}
