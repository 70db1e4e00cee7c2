/*
 * Runs this object's legacy Animation and shows the optional PS object only while the renderer is
 * visible, and disables both when it is off screen.
 */
using UnityEngine;

public class OnBecomeVisibleParticles : MonoBehaviour {
    public GameObject PS;
    Animation anim;
    Quaternion FirstRot;
    void Awake()
    {
        anim = gameObject.GetComponent<Animation>();
    }
    void OnBecameVisible()
    {
        anim.enabled = true;
      if(PS!=null)
        {
            PS.SetActive(true);
        }
   }
    void OnBecameInvisible()
    {
        anim.enabled = false;
        if (PS != null)
        {
            PS.SetActive(false);
        }
    }
}
