/*
 * Plays the CamChangeSizeIn clip on the main camera when "Rima" enters this trigger and
 * CamChangeSizeOut when it leaves. The collider is never disabled, so this repeats on every
 * crossing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TriggerChangeCameraSizeEnterAndExit : MonoBehaviour {

	/// <summary>
	/// Clip names on the main camera's Animation component.
	/// </summary>
	public string CamChangeSizeIn = "";
	public string CamChangeSizeOut = "";

	void OnTriggerEnter2D (Collider2D col){

		if (col.gameObject.name == "Rima") {
			Camera.main.GetComponent<Animation> ().Play (CamChangeSizeIn);
		}
	}

	void OnTriggerExit2D (Collider2D col){

		if (col.gameObject.name == "Rima") {
			Camera.main.GetComponent<Animation> ().Play (CamChangeSizeOut);
		}

	}
}
