/*
 * Reloads the active scene in three cases: when R is pressed, when the projectile's own
 * Rigidbody2D leaves this trigger, or once the projectile has no SpringJoint2D and moves slower
 * than resetSpeed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Resetter : MonoBehaviour {

	public Rigidbody2D projectile;
	public float resetSpeed = 0.025f;

	private float resetSpeedSqr;
	private SpringJoint2D spring;
	// Use this for initialization
	void Start () {

		// Comparing squared speeds avoids a square root; 0.025 squared is 0.000625.
		resetSpeedSqr = resetSpeed * resetSpeed;
		spring = projectile.GetComponent<SpringJoint2D>();

	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.R)) {
			Reset ();
		}

		// Unity's null check is also true once the joint is destroyed, so the slow-speed reset
		// only applies when no joint is present.
		if (spring == null) {

			if (projectile.velocity.sqrMagnitude < resetSpeedSqr)
			{
				Reset();
			}
		}
	}

	void OnTriggerExit2D (Collider2D other) {
		// Only the projectile's own body triggers a reset; other colliders leaving are ignored.
		if (other.gameObject.GetComponent <Rigidbody2D>() == projectile) {
			Reset ();
		}
	}

	void Reset () {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
}
