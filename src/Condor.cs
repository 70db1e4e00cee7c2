/*
 * The condor, an enemy that Rima's light bird can aim at while TriggerIn is set and currentHealth
 * is above zero. A "LightBullet" strike costs it DamageAmount and lets Rima fire again.
 */
using UnityEngine;

public class Condor : MonoBehaviour {

	public int startingHealth = 100;
	public int currentHealth;
	public int DamageAmount = 6;
	public bool TriggerIn;

	void Awake () {
		currentHealth = startingHealth;
	}

	void OnTriggerEnter2D (Collider2D Col) {
		if (Col.gameObject.tag == "LightBullet" && currentHealth > 0) {
			currentHealth -= DamageAmount;
			GameObject.Find ("Rima").GetComponent<RimaMovement> ().Completed = false;
		}
	}
}
