/*
 * One of the light bird's bullets. Wait runs each time the bullet is fired: it clears Hit, gives
 * the bullet LifeTime seconds, then puts it away and lets Rima fire again, whatever it struck
 * (a dead enemy frees no shot itself). When the bullet enters an "Enemy"-tagged object it sets
 * Hit, which stops RimaMovement steering it, stops its body and collider and plays the smoke of
 * BulletSmoke; the enemy it struck takes the damage in its own "LightBullet" handler.
 */
using System.Collections;
using UnityEngine;

public class BulletTrigger : MonoBehaviour {

	public bool Hit;
	public GameObject BulletSmoke;
	public float LifeTime = 2f;

	IEnumerator Wait () {
		Hit = false;
		yield return new WaitForSeconds (LifeTime);
		GameObject.Find ("Rima").GetComponent<RimaMovement> ().Completed = false;
		Hit = false;
		gameObject.SetActive (false);
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (Hit || col.gameObject.tag != "Enemy") {
			return;
		}
		Hit = true;
		Rigidbody2D body = GetComponent<Rigidbody2D> ();
		body.velocity = Vector2.zero;
		body.isKinematic = true;
		GetComponent<CircleCollider2D> ().enabled = false;
		BulletSmoke.GetComponent<Animation> ().Play ();
	}
}
