/*
 * When an object whose name equals ButtonName enters this 2D trigger, the puzzle state is rewired
 * in one pass. The next BoxCollider2D triggers are switched on or off. Up to two CaveDoorButtun
 * components are marked incomplete, each playing its reset animation and sound, and up to two are
 * marked complete. Finally LastGo's collider is enabled. Every slot is optional and skipped when
 * unassigned, and nothing is undone afterwards, so a repeated entry repeats the same assignments.
 */
using UnityEngine;

public class TriggerM3rdCVDChanger : MonoBehaviour {



	/// <summary>
	/// The match is on the exact GameObject name, not on a tag or a reference.
	/// </summary>
	public string ButtonName = string.Empty;


	public GameObject FalseButtonToGetCompleted;
	public string FalseButtonToGetCompletedAnim = string.Empty;



	public GameObject False1ButtonToGetCompleted;
	public string False1ButtonToGetCompletedAnim = string.Empty;



	public GameObject TrueButtonToGetCompleted;

	public GameObject True1ButtonToGetCompleted;

	public GameObject LastGo;

	public GameObject NextToGetBoxCol2DOn;
	public GameObject NextToGetBoxCol2DOff;
	public GameObject NextToGetBoxCol2DOff1;


	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.name == ButtonName) {
			if (NextToGetBoxCol2DOn != null)
				NextToGetBoxCol2DOn.GetComponent<BoxCollider2D> ().enabled = true;
			if (NextToGetBoxCol2DOff != null)
				NextToGetBoxCol2DOff.GetComponent<BoxCollider2D> ().enabled = false;
			if (NextToGetBoxCol2DOff1 != null)
				NextToGetBoxCol2DOff1.GetComponent<BoxCollider2D> ().enabled = false;
		
			// The object assigned here must carry a CaveDoorButtun. Its Animation and AudioSource
			// are checked and may be absent.
			if (FalseButtonToGetCompleted != null)
				FalseButtonToGetCompleted.GetComponent<CaveDoorButtun> ().Completed = false;
			if (FalseButtonToGetCompleted != null && FalseButtonToGetCompleted.GetComponent<Animation>() != null)
				FalseButtonToGetCompleted.GetComponent<Animation> ().Play (FalseButtonToGetCompletedAnim);
			if (FalseButtonToGetCompleted != null && FalseButtonToGetCompleted.GetComponent<AudioSource>() != null)
				FalseButtonToGetCompleted.GetComponent<AudioSource>().Play ();


			if (False1ButtonToGetCompleted != null)
				False1ButtonToGetCompleted.GetComponent<CaveDoorButtun> ().Completed = false;
			if (False1ButtonToGetCompleted != null && False1ButtonToGetCompleted.GetComponent<Animation>() != null)
				False1ButtonToGetCompleted.GetComponent<Animation> ().Play (False1ButtonToGetCompletedAnim);
			if (False1ButtonToGetCompleted != null && False1ButtonToGetCompleted.GetComponent<AudioSource>() != null)
				False1ButtonToGetCompleted.GetComponent<AudioSource>().Play ();

			// The false pair is written before the true pair. An object assigned to both a false
			// slot and a true slot therefore ends with Completed = true.
			if (TrueButtonToGetCompleted != null)
				TrueButtonToGetCompleted.GetComponent<CaveDoorButtun> ().Completed = true;

			if (True1ButtonToGetCompleted != null)
				True1ButtonToGetCompleted.GetComponent<CaveDoorButtun> ().Completed = true;

			if (LastGo != null)
				LastGo.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}
}
