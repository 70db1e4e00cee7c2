/*
 * The first time "Rima" enters, this object's sound plays and its BoxCollider2D is disabled, so
 * the trigger cannot fire again.
 */
using UnityEngine;

public class TriggerMusicForDarkness : MonoBehaviour {



	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.name == "Rima") {
			gameObject.GetComponent<AudioSource> ().Play ();
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
		}
	}

}
