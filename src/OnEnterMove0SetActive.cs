/*
 * When ColObject enters, this script stops Rima's demo movement and can zero its input. It can
 * also play a look-up state, change Rima's speed, turn off swipe control and this trigger, and
 * schedule delayed activations, mesh hiding and a pause-menu animation. Awake finds Rima by name,
 * so an object called Rima with RimaSwipeController, RimaMovement and Animator must exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnEnterMove0SetActive : MonoBehaviour {
	RimaMovement rimaMovement;
	Animator RimaAc;

	public string ColObject = "Rima";

	public bool PlayLookUp = true;

	public GameObject GoToBeActive;
	public float DelayGo;

	public GameObject Go1ToBeActive;
	public float DelayGo1;

	public bool SwipeManagerOff;
	public GameObject SwipeManagerHolder;
	RimaSwipeController rimaSwipeController;

	BoxCollider2D boxCollider2D;
	public bool GetCBoxCol2DOff = true;

	public bool RimaMeshOff;
	public GameObject RimaMesh;
	public float DelayRimaMesh;

	public bool SetSpeed;
	public float SpeedAmount;

	public GameObject PuaseMenuOb;
	public float DelayPMDisplay;
	public string PuaseMenuAnim = string.Empty;
	Animator PuaseMAnim;
	PauseMenu PMScript;

	public bool hInputZero;

	void Awake(){
		if (PuaseMenuOb != null) {
			PuaseMAnim = PuaseMenuOb.GetComponent<Animator> ();
			PMScript = PuaseMenuOb.GetComponent<PauseMenu> ();
		}
		boxCollider2D = this.gameObject.GetComponent<BoxCollider2D> ();
		rimaSwipeController = GameObject.Find ("Rima").GetComponent<RimaSwipeController> ();
		rimaMovement = GameObject.Find ("Rima").GetComponent<RimaMovement> ();
		RimaAc = GameObject.Find ("Rima").GetComponent<Animator> ();
	}

	void OnTriggerEnter2D(Collider2D Col){
		if (Col.gameObject.name == ColObject) {
			if (PuaseMenuOb != null) {
				StartCoroutine (WaitPM ());

			}
			rimaMovement.RimaDemoMove = false;
			if (RimaMeshOff == true) {
				// Unlike the other coroutines, this one is started by name. After DelayRimaMesh it
				// deactivates the assigned mesh object.
				StartCoroutine ("WaitRimaMesh");
			}
			if (GetCBoxCol2DOff == true) {
				boxCollider2D.enabled = false;
			}
			if (hInputZero == true) {
				if (rimaMovement.RimaDemoMove == true) {
					rimaMovement.RimaDemoMove = false;
				} 
				// Both hInput and input.x are cleared, so neither stored horizontal value carries
				// over.
				rimaMovement.hInput = 0f;
				rimaMovement.input.x = 0f;
			}
			if (PlayLookUp == true) {
				RimaAc.CrossFade ("RimaLookUp", 0.2f);
			}
			StartCoroutine (WaitGo ());
			StartCoroutine (WaitGo1 ());

			if (SwipeManagerOff == true && SwipeManagerHolder != null) {
				SwipeManagerHolder.SetActive (false);
				rimaSwipeController.enabled = false;
			}
			if (SetSpeed == true) {
				rimaMovement.moveSpeed = SpeedAmount;
				rimaMovement.MoveSpeedHolder = SpeedAmount;
			}
		}
	}

	IEnumerator WaitGo(){
		yield return new WaitForSeconds (DelayGo);
		if (GoToBeActive != null) {
			GoToBeActive.SetActive (true);
		}
	}
	IEnumerator WaitGo1(){
		yield return new WaitForSeconds (DelayGo1);
		if (Go1ToBeActive != null) {
			Go1ToBeActive.SetActive (true);
		}
	}

	IEnumerator WaitRimaMesh(){
		yield return new WaitForSeconds (DelayRimaMesh);
		if (RimaMesh != null) {
			RimaMesh.SetActive (false);
		}
	}

	IEnumerator WaitPM(){
		// A realtime wait keeps counting even when Time.timeScale is zero, so the pause-menu clip
		// plays on schedule either way.
		yield return new WaitForSecondsRealtime (DelayPMDisplay);
		PuaseMAnim.Play (PuaseMenuAnim);
		// The Do flag follows the clip name: PMPauseDisplay sets it, PMPauseHide clears it, and
		// any other clip leaves it unchanged.
		if (PuaseMenuAnim == "PMPauseDisplay") {
			PMScript.Do = true;
		}
		if (PuaseMenuAnim == "PMPauseHide") {
			PMScript.Do = false;
		}
	}
}
