/*
 * The on-screen action button. An action zone (TriggerGetTouchDoStuffEnabled) fades it in, sets
 * TriggerIni on Rima and writes GO, the name of the object to set off, and Anim, the clip to play
 * on it. A tap (the button's click calls Press) plays that clip on that object while Rima is
 * still in the zone; the clip carries the object into the trigger of a TriggerDoStuffCDH whose
 * GameObjectTarget it is, and that one runs its sequence.
 */
using UnityEngine;

public class InitiationButton : MonoBehaviour {

	public string Anim = string.Empty;
	public string GO = string.Empty;
	private RimaMovement rimaMovement;

	void Awake () {
		rimaMovement = GameObject.Find ("Rima").GetComponent<RimaMovement> ();
	}

	public void Press () {
		if (rimaMovement.TriggerIni && GameObject.Find (GO) != null) {
			GameObject.Find (GO).GetComponent<Animation> ().Play (Anim);
		}
	}
}
