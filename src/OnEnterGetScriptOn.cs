/*
 * Enables the StoneInstantiator on this object while an object named Rima is inside the trigger
 * and disables it when Rima leaves. Nothing happens if that component is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnEnterGetScriptOn : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.name == "Rima") {
			if (this.gameObject.GetComponent<StoneInstantiator> () != null) {
				this.gameObject.GetComponent<StoneInstantiator> ().enabled = true;
			}
		}
	}
	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.name == "Rima") {
			if (this.gameObject.GetComponent<StoneInstantiator> () != null) {
				this.gameObject.GetComponent<StoneInstantiator> ().enabled = false;
			}
		}
	}
}
