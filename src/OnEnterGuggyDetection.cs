/*
 * Acts as the detection zone for a CreatureUnderGround. When the object named ColObject enters
 * while the armature's health is above zero, it enables the creature and sets its Detected, Attack
 * and Enter flags to start burrowing, and it marks an enemy as shootable on RimaMovement. Leaving
 * the zone reverses these flags. Going off screen pauses the model's Animator, returns the holder
 * to its starting point, and after death destroys the holder and then this object.
 */
using UnityEngine;

public class OnEnterGuggyDetection : MonoBehaviour {
	public string ColObject = "Rima";
	public GameObject GuggyHolder;
	public GameObject GuggyModel;
	CreatureUnderGround CUnderGround;
	Animator GuggyModelAnim;
	Rigidbody2D ThisBody;
	RimaMovement rimaMovement;
	ParticleSystem GuggyPS;
	AbstacleHealth abstacleHealth;
	public GameObject Armature;
	public bool MultiAttack;


	void Awake(){
		abstacleHealth = Armature.GetComponent<AbstacleHealth> ();
		CUnderGround = GuggyHolder.GetComponent<CreatureUnderGround> ();
		GuggyModelAnim = GuggyModel.GetComponent<Animator> ();
		rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
		GuggyPS = CUnderGround.GuggyGParticle.GetComponent<ParticleSystem>();
	}




	void OnBecameVisible(){
		if (GuggyModelAnim != null) {
			GuggyModelAnim.enabled = true;

		}

	}
	void OnTriggerEnter2D(Collider2D Col){
		if (Col.gameObject.name == ColObject && abstacleHealth.currentHealth > 0) {
			abstacleHealth.RimaIn = true;

			CUnderGround.Detected = true;

			if (CUnderGround != null) {
				CUnderGround.enabled = true;
			}

			if (CUnderGround.Detected && rimaMovement.Playable) {
				CUnderGround.Attack = true;
				CUnderGround.Enter = true;
				if (GuggyModel != null) {
					
					GuggyModel.SetActive (true);
				}
			}

			// If Shootable is already set by another zone, AnotherEnemy records the overlap.
			if (rimaMovement.Shootable) {
				rimaMovement.AnotherEnemy = true;
			}

			rimaMovement.Shootable = true;
			rimaMovement.Completed = false;

			if (MultiAttack) {
				rimaMovement.MultiAttack = true;
			}

				rimaMovement.SearchForEnemy = true;
		}

	}

	void OnTriggerExit2D(Collider2D Col){
		if (Col.gameObject.name == ColObject) {
			abstacleHealth.RimaIn = false;
			if (GuggyPS != null) {
				GuggyPS.Stop ();
			}

			if (CUnderGround != null) {
				CUnderGround.enabled = false;
				CUnderGround.Detected = false;
				CUnderGround.Attack = false;
			}





			rimaMovement.SearchForEnemy = true;
		rimaMovement.MultiAttack = false;
		// Shootable survives this exit when another enemy is flagged, and AnotherEnemy is then
		// reset for the next overlap.
		if (!rimaMovement.AnotherEnemy) {
			rimaMovement.Shootable = false;
		}
		rimaMovement.AnotherEnemy = false;
		}
	}

	void OnBecameInvisible(){
		if (GuggyModelAnim != null) {
			GuggyModelAnim.enabled = false;
		}
		if (GuggyHolder != null) {
			GuggyHolder.transform.position = CUnderGround.StartingPoint.transform.position;
		}

		// Destroy is deferred, so the holder only compares equal to null on a later call, and that
		// is when this detector destroys itself.
		if (CUnderGround.Death && GuggyHolder != null) {
			Destroy(GuggyHolder);
	
			}


		if (GuggyHolder == null) {
			Destroy (gameObject);
		}
	}
}
