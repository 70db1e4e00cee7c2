/*
 * When "Rima" enters, TriggerAfterUnderCave is activated and animations and sounds start on scene
 * objects found by name. The trigger then destroys itself, so it fires only once.
 */
using UnityEngine;

public class TriggerOutOfHole : MonoBehaviour {


	public GameObject TriggerAfterUnderCave;

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.name == "Rima") {
			TriggerAfterUnderCave.SetActive (true);

			// GameObject.Find returns only active objects. Each named object must exist and be
			// active, or the chained GetComponent call throws.
			GameObject.Find ("HoleBlocker").GetComponent<Animation> ().Play ("HoleBlocker");
			GameObject.Find ("HoleBlocker").GetComponent<AudioSource> ().Play ();

			GameObject.Find ("CaveDestroySound").GetComponent<Animation> ().Play ("CaveDestroySound");
			GameObject.Find ("CaveDestroyMusic").GetComponent<Animation> ().Play ("CaveDestroySound");

			Destroy (gameObject);
		}
	}
}
