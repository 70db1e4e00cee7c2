/*
 * Initiation, called from elsewhere, picks a camera clip by counting how many of three trigger
 * objects compare equal to null. In Unity a destroyed object also compares equal to null. With
 * exactly one null, TCamAnimation1 plays and FirstToBeActivated is activated later. With exactly
 * two nulls, TCamAnimation2 plays. With all three null, TCamAnimation3 plays, LastToBeActivated is
 * activated later, and FirstToBeActivated can be deactivated. Awake caches TCam's Animation, which
 * every branch uses.
 */
using UnityEngine;
using System.Collections;

public class TriggerManager : MonoBehaviour {



	public GameObject TriggerOne;
	public GameObject TriggerTwo;
	public GameObject TriggerThree;
	public Camera TCam;
	Animation TCamAnimation;
	public string ColObject = "Rima";
	public string TCamAnimation1 = string.Empty;
	public string TCamAnimation2 = string.Empty;
	public string TCamAnimation3 = string.Empty;

	void Awake () {
		TCamAnimation = TCam.GetComponent<Animation> ();

	}



	public GameObject LastToBeActivated;
	public float LastActiveDelay;
	public GameObject FirstToBeActivated;
	public float FirstActiveDelay;
	public bool DeActiveFirstActive;

	/// <summary>
	/// When this is false, the one-null case does nothing, so TCamAnimation1 and FirstToBeActivated
	/// are skipped.
	/// </summary>
	public bool ThreeCondition = true;

	public void Initiation () {
		if (ThreeCondition) {
			// This is true when exactly one trigger is null. For example, TriggerOne null with
			// TriggerTwo and TriggerThree set crossfades to TCamAnimation1.
			if (TriggerOne == null && TriggerTwo != null && TriggerThree != null ||
			    TriggerTwo == null && TriggerOne != null && TriggerThree != null ||
			    TriggerThree == null && TriggerOne != null && TriggerTwo != null) {
				TCamAnimation.CrossFade (TCamAnimation1, 0.1f);
				StartCoroutine ("WaitFirstActive");
			}
		}

		if (TriggerOne == null && TriggerTwo == null && TriggerThree != null ||
		    TriggerTwo == null && TriggerOne != null && TriggerThree == null ||
		    TriggerThree == null && TriggerOne == null && TriggerTwo != null) {
			TCamAnimation.CrossFade (TCamAnimation2, 0.1f);
		}




		if (TriggerOne == null && TriggerTwo == null && TriggerThree == null) {

			TCamAnimation.CrossFade (TCamAnimation3, 0.1f);
			StartCoroutine ("WaitLastActive");
			if (DeActiveFirstActive) {
				// FirstToBeActivated must be assigned whenever DeActiveFirstActive is set, because
				// it is not null-checked here.
				FirstToBeActivated.SetActive (false);
			}
		}

	
	}





	IEnumerator WaitLastActive () {
		yield return new WaitForSeconds (LastActiveDelay);
		if (LastToBeActivated != null) {
			LastToBeActivated.SetActive (true);
		}
	}
	IEnumerator WaitFirstActive () {
		yield return new WaitForSeconds (FirstActiveDelay);
		if (FirstToBeActivated != null) {
			FirstToBeActivated.SetActive (true);
		}
	}
}
