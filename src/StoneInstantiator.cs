/*
 * A falling-stone spawner. While it is enabled and its object active, it makes a stone from Stone
 * at its own place whenever Completed is false, keeps it in Instantiated, sets Completed and
 * clears it again Delay seconds of game time later, so the stones come one every Delay seconds
 * (none while the game is paused). The visibility and trigger scripts turn it on and off, and
 * may clear Completed to let it make the next stone at once.
 */
using UnityEngine;
using System.Collections;

public class StoneInstantiator : MonoBehaviour {

	public GameObject Stone;
	public float Delay = 3f;
	public bool Completed;
	public GameObject Instantiated;

	void Update () {
		if (Completed == false) {
			Completed = true;
			Instantiated = Instantiate (Stone, transform.position, transform.rotation) as GameObject;
			Instantiated.SetActive (true);
			StopCoroutine ("WaitNext");
			StartCoroutine ("WaitNext");
		}
	}

	IEnumerator WaitNext () {
		yield return new WaitForSeconds (Delay);
		Completed = false;
	}
}
