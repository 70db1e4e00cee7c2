/*
 * Snaps this object onto the assigned Rima transform's position every frame.
 */
using UnityEngine;

public class RimaRigidBody : MonoBehaviour {

	public Transform Rima;
    RimaHealth rimaHealth;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        gameObject.transform.position = Rima.position;
	}
}
