/*
 * While the object named Rima is inside this trigger, RimaMovement's Lifting flag is on with this
 * trigger's LiftAmount; leaving clears the flag but keeps the last LiftAmount.
 */
using UnityEngine;

public class RimaLifting : MonoBehaviour
{
    RimaMovement rimaMovement;

    public float LiftAmount = 15f;

    private void Awake()
    {
        rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name == "Rima")
        {
            rimaMovement.Lifting = true;
            rimaMovement.LiftAmount = LiftAmount;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name == "Rima")
        {
            rimaMovement.Lifting = false;
        }
    }
}
