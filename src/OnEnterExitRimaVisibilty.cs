/*
 * Clears RimaVisible while an object named exactly Rima is inside this 2D trigger, and sets it
 * again when Rima leaves. ML chooses whether RazEyeMl or razEye receives the flag.
 */
using UnityEngine;

public class OnEnterExitRimaVisibilty : MonoBehaviour {
    public RazgonEye razEye;
    public RazgonEyeML RazEyeMl;
    public bool ML;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Rima")
        {
            if (!ML)
            {
                razEye.RimaVisible = false;
            }
            if (ML)
            {
                RazEyeMl.RimaVisible = false;
            }
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name == "Rima")
        {
  
            if (!ML)
            {
                razEye.RimaVisible = true;
            }
            if (ML)
            {
                RazEyeMl.RimaVisible = true;
            }
        }
    }
}
