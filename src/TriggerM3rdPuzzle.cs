/*
 * When an object named GoTarget enters this 3D trigger, a CaveDoorButtun is marked complete and
 * the next BoxCollider2D is enabled. If this component's own Completed flag is set, a cutscene
 * also runs. Start caches the button, the PlayerMovement on "Rima" and the two UI Animators, so it
 * must run before any entry. The cutscene hands "Rima" from its Animator and PlayerMovement to a
 * kinematic legacy Animation, resets the "Active" UI triggers and mutes two AudioSources. Wait
 * reverses these steps after Delay seconds and clears Completed.
 */
using UnityEngine;
using System.Collections;

public class TriggerM3rdPuzzle : MonoBehaviour {



	public string GoTarget = string.Empty;
	public GameObject GoWithCVDscript;
	public GameObject NextTobeActived;
	CaveDoorButtun CVD;



	/// <summary>
	/// This flag gates the cutscene. Wait clears it, so a later entry only updates the door button.
	/// </summary>
	public bool Completed;
	public GameObject GroundCheck;
	public GameObject AnimeCam;
	PlayerMovement playerMovement;
	Animator HUIAnim;
	Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject ButtonCanvas;

	public string CamAnim = string.Empty;
	public float Delay = 18.0f;

	// Use this for initialization
	void Start () {
		CVD = GoWithCVDscript.GetComponent<CaveDoorButtun> ();
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}
	

	/// <summary>
	/// This is the 3D callback, so it fires only for Collider contacts, not Collider2D ones.
	/// </summary>
	void OnTriggerEnter (Collider col) {
		if (col.gameObject.name == GoTarget) {
			CVD.Completed = true;
			NextTobeActived.GetComponent<BoxCollider2D> ().enabled = true;

			if (gameObject.GetComponent<AudioSource>() != null)
				gameObject.GetComponent<AudioSource>().Play();


			if (Completed) {
				Camera.main.GetComponent<Animation> ().Play (CamAnim);
				HUIAnim.ResetTrigger ("Active");
				ButtonAnim.ResetTrigger ("Active");

				GameObject.Find ("Rima").GetComponent<Animator> ().enabled = false;
				GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = false;
				GameObject.Find ("Rima").GetComponent<Animation> ().enabled = true;
				// A kinematic body keeps physics from moving "Rima" while the legacy idle clip
				// plays.
				GameObject.Find ("Rima").GetComponent<Rigidbody2D> ().isKinematic = true;
				GameObject.Find ("Rima").GetComponent<Animation> ().Play ("RimaIdleLegacy");

				GroundCheck.GetComponent<AudioSource> ().enabled = false;
				AnimeCam.GetComponent<AudioSource> ().enabled = false;
				playerMovement.grounded = false;

				StartCoroutine (Wait ());
			}



		}
	}


	IEnumerator Wait () {

		// Completed stays true until the end of this wait. Another qualifying entry during the
		// default 18 seconds replays CamAnim and starts a second Wait.
		yield return new WaitForSeconds(Delay);
		GameObject.Find ("Rima").GetComponent<Rigidbody2D> ().isKinematic = false;



		HUIAnim.SetTrigger ("Active");
		ButtonAnim.SetTrigger ("Active");
		GameObject.Find ("Rima").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<Animation> ().enabled = false;
		GameObject.Find ("Rima").GetComponent<Animation> ().enabled = false;

		GroundCheck.GetComponent<AudioSource> ().enabled = true;
		AnimeCam.GetComponent<AudioSource> ().enabled = true;
		playerMovement.grounded = true;

		Completed = false;
	}



}
