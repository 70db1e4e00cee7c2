/*
 * Runs a scripted pause when the collider whose GameObject name equals GoToBeCol enters this 2D
 * trigger. It hides the health and button UI through animator triggers and swaps the player object
 * "Rima" from its Animator to a legacy Animation idle clip. It also makes Rima's body kinematic,
 * mutes two audio sources and plays a camera clip. After Delay seconds, Wait undoes each of these
 * changes. Start must run before any entry, because both methods use the PlayerMovement and UI
 * animators it caches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TriggerCaveButtonM3rd : MonoBehaviour {

	public GameObject NextToBeActived;
	public GameObject GroundCheck;
	public GameObject AnimeCam;
	private PlayerMovement playerMovement;
	Animator HUIAnim;
	Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject ButtonCanvas;
	/// <summary>
	/// Compared exactly against the entering collider's GameObject name.
	/// </summary>
	public string GoToBeCol = "";
	public string CamAnim = "";
	/// <summary>
	/// Seconds from entry until Wait restores control; with the default 15, the player is frozen
	/// for 15 seconds.
	/// </summary>
	public float Delay = 15f;

	void Start () {
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}

	void OnTriggerEnter2D (Collider2D col){

		if (col.gameObject.name == GoToBeCol) {
			// Started before the freezing steps below, but its first action yields, so restoring
			// never runs before these lines finish.
			StartCoroutine (Wait ());
			// Turning the collider off stops a second entry from restarting the sequence and
			// stacking another Wait.
			gameObject.GetComponent <BoxCollider2D> ().enabled = false;
			// Clearing any pending Active trigger means the only Active set on these animators
			// during the sequence comes from Wait.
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
			Camera.main.GetComponent<Animation> ().Play (CamAnim);

			// Optional object switched on with the sequence; if it carries an AudioSource, that
			// source plays from the start.
			if (NextToBeActived != null) {
				NextToBeActived.SetActive (true);

				if (NextToBeActived.GetComponent <AudioSource> () != null) {
					NextToBeActived.GetComponent <AudioSource> ().Play ();
				}
			}

		}
	}

	IEnumerator Wait () {
		yield return new WaitForSeconds (Delay);
		GameObject.Find ("Rima").GetComponent <Rigidbody2D> ().isKinematic = false;
		HUIAnim.SetTrigger ("Active");
		ButtonAnim.SetTrigger ("Active");
		GroundCheck.GetComponent<AudioSource> ().enabled = true;
		AnimeCam.GetComponent<AudioSource> ().enabled = true;
		// Control returns here by re-enabling the Animator and PlayerMovement and turning the
		// legacy Animation off again.
		GameObject.Find ("Rima").GetComponent<Animator> ().enabled = true;
		GameObject.Find ("Rima").GetComponent<Animation> ().enabled = false;
		GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = true;
		playerMovement.grounded = true;
	}

}
