/*
 * Lends this bulb's jump power to RimaMovement and lights the bulb while the object named Rima is
 * inside its trigger and RimaMovement.BulbBoostCap is set.
 */
using UnityEngine;

public class BulbBoost : MonoBehaviour {
	RimaMovement rimaMovement;
	public float BJumpPower = 1f;
	public GameObject ParentAnim;
	Animation ThisAnim;
	public ParticleSystem BoostPs;

	void Start () {
		rimaMovement = GameObject.Find ("Rima").GetComponent<RimaMovement> ();
		ThisAnim = GetComponent<Animation> ();
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.name == "Rima" && rimaMovement.BulbBoostCap) {
			
			rimaMovement.BJumpPower = BJumpPower;
			rimaMovement.BulbBoostJump = true;
			rimaMovement.BulbBoostDone = false;

			ThisAnim.Play ("BulbBoostLighten");
		}

	}
	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.name == "Rima" && rimaMovement.BulbBoostCap) {
			rimaMovement.BulbBoostJump = false;

			// BulbBoostDone was reset to false on entry, so the bulb lights out here unless
			// something set it to true while Rima was inside.
			if(!rimaMovement.BulbBoostDone){
			ThisAnim.Play ("BulbBoostLightOut");
			}


	
		}
	}
}
