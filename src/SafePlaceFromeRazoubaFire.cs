/*
 * While the object named ColObject is inside this trigger, the AbstacleAttack on the assigned
 * object is disabled, and leaving the trigger enables it again.
 */
using UnityEngine;

public class SafePlaceFromeRazoubaFire : MonoBehaviour {

    public GameObject ObjToGetAbsAttackOff;
    AbstacleAttack AbsAttack;

    public string ColObject = "Rima";

	// Use this for initialization
	void Start () {
        AbsAttack = ObjToGetAbsAttackOff.GetComponent<AbstacleAttack>();
	}

    void OnTriggerEnter2D(Collider2D Col)
    {
        if (Col.gameObject.name == ColObject)
        {
            AbsAttack.enabled = false;
        }
    }

    void OnTriggerExit2D(Collider2D Col)
    {
        if (Col.gameObject.name == ColObject)
        {
            AbsAttack.enabled = true;
        }
    }
}
