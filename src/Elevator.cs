/*
 * Carries Rima or the object named Passenger by parenting it to this object while it is inside the
 * trigger, and unparents it on exit. When the object named ColObject enters, the particles are
 * shown if assigned, and after Delay seconds this object's BoxCollider2D is disabled.
 */
using UnityEngine;
using System.Collections;

public class Elevator : MonoBehaviour {
    public string ColObject = string.Empty;
    public string Passenger = string.Empty;
    public float Delay = 1;
    public GameObject PreOne; public GameObject ParticleS;
    public bool StopeTrans;

    void OnTriggerEnter2D (Collider2D col) {
        if (col.gameObject.name == "Rima" || col.gameObject.name == Passenger) {
            col.gameObject.transform.parent = gameObject.transform;
            if (PreOne != null) {
                // Boarding also removes PreOne.
                Destroy(PreOne);
            }  
        }
        if(col.gameObject.name == ColObject && ColObject != null){
            if(ParticleS != null){
                ParticleS.SetActive(true);
            }
            StartCoroutine(Wait());
        }
    }
    void OnTriggerExit2D (Collider2D col) {
        if (col.gameObject.name == "Rima" || col.gameObject.name == Passenger) {
            col.gameObject.transform.parent = null;
        }
    }
    private IEnumerator Wait() {
        yield return new WaitForSeconds (Delay);
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }
}
