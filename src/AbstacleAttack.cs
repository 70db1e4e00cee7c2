/*
 * Damages the hero when an object named ColObject enters this obstacle's trigger, and lets objects
 * tagged "Enemy" pass through it. Each hit sets the hero's Hurt flag when DefinitHurt is on, then
 * calls RimaHealth.TakeDamage with damagePerShot.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Spiky stone script.
/// </summary>
public class AbstacleAttack : MonoBehaviour {

		private RimaHealth rimaHealth;

		// Damage amount.
		public int damagePerShot = 20;

		// If is true, rima is definetly hurt no matter what.
		// Otherwise, a specific condition should be met.
		public bool DefinitHurt;

		// Collider object, rima.
		public string ColObject = "Rima";

		// Some object are constant.
		public bool BeMultiCol = true;
		// For killing the polygon flow a pretty much work like spike rolling.
		private PolygonCollider2D PolyCol;
		private AbstacleAttack AbsAttack;
		private BoxCollider2D ThisBoxCol;
	
		void Awake(){
			if (gameObject.GetComponent<PolygonCollider2D>() != null) {
					PolyCol = gameObject.GetComponent<PolygonCollider2D>();
			}
				AbsAttack = gameObject.GetComponent<AbstacleAttack>();
				rimaHealth = GameObject.Find ("Rima").GetComponent<RimaHealth>();
				if (gameObject.GetComponent<BoxCollider2D> () != null) {
						ThisBoxCol = gameObject.GetComponent<BoxCollider2D>();
				}
		}
	// When Someone Get In.
		void OnTriggerEnter2D (Collider2D col){
				// Unity sends trigger messages to disabled behaviours too, so this enabled check
				// is what lets switching the component off stop the damage.
				if (col.gameObject.name == ColObject && AbsAttack.enabled == true) {
						// Rima is put in hurt state.
						if (DefinitHurt == true) {
								rimaHealth.Hurt = true;
						}
						// For example spike stons. It comes for absolute damage.
						if (BeMultiCol == true && ThisBoxCol != null) {
								// Switching the box collider off and back on after one second
								// allows at most about one hit per second through it.
								ThisBoxCol.enabled = false;
								StartCoroutine (WaitBoxctive ());
						}
						// Only one absolute damage.
						if (BeMultiCol == false) {
								if (ThisBoxCol != null) {
										ThisBoxCol.enabled = false;
								}
								if (PolyCol != null) {
										PolyCol.enabled = false;
								}
						}
						rimaHealth.TakeDamage (damagePerShot);
				}
				// If any enemy made contact, let it pass through like spike rolls.
				if (col.gameObject.tag == "Enemy") {
						// Needs a BoxCollider2D on both the enemy and this obstacle.
						Physics2D.IgnoreCollision (col.gameObject.GetComponent<BoxCollider2D> (), GetComponent<BoxCollider2D> ());
				}
		}

		// Wait Box.
		IEnumerator WaitBoxctive(){
				yield return new WaitForSeconds (1);
				ThisBoxCol.enabled = true;
		}
}
