/*
 * Whenever this trigger touches a collider on the Ground layer, the RimaHealth on the object named
 * Rima is marked hurt and takes 150 damage.
 */
using UnityEngine;

public class RimaPassEdge : MonoBehaviour {

    RimaHealth rimaHealth;

	// Use this for initialization
    void Awake ()
    {
        rimaHealth = GameObject.Find("Rima").GetComponent<RimaHealth>();
	}
	
    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            rimaHealth.Hurt = true;
            rimaHealth.TakeDamage(150);
        }
    }
}
