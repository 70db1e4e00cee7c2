/*
 * The energy orb that an enemy releases where it dies: the enemy activates it, makes its body
 * dynamic so that it drops, enables its collider and starts Wait. After DelayFollow seconds the
 * orb stops falling and flies to Rima; when it reaches her it adds EnergyAmount to her energy
 * and is put away.
 */
using System.Collections;
using UnityEngine;

public class HuvaEnergy : MonoBehaviour {

	public float EnergyAmount = 25f;
	public float DelayFollow = 1f;
	public float FollowSpeed = 8f;
	bool Follow;
	Transform Rima;
	RimaHealth rimaHealth;
	Rigidbody2D Body;
	CircleCollider2D Cir;

	void Awake () {
		Rima = GameObject.Find ("Rima").transform;
		rimaHealth = Rima.GetComponent<RimaHealth> ();
		Body = GetComponent<Rigidbody2D> ();
		Cir = GetComponent<CircleCollider2D> ();
	}

	IEnumerator Wait () {
		Follow = false;
		Cir.isTrigger = false;
		yield return new WaitForSeconds (DelayFollow);
		Body.velocity = Vector2.zero;
		Body.isKinematic = true;
		Cir.isTrigger = true;
		Follow = true;
	}

	void Update () {
		if (Follow) {
			transform.position = Vector3.MoveTowards (transform.position, Rima.position, FollowSpeed * Time.deltaTime);
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (Follow && col.gameObject.name == "Rima") {
			Follow = false;
			rimaHealth.currentEnergy += EnergyAmount;
			gameObject.SetActive (false);
		}
	}
}
