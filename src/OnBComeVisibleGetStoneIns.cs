/*
 * Enables this object's StoneInstantiator only while its renderer is visible to a camera, and
 * disables it otherwise.
 */
using UnityEngine;

public class OnBComeVisibleGetStoneIns : MonoBehaviour {
    StoneInstantiator StoneIns;
    void Start()
    {
        StoneIns = gameObject.GetComponent<StoneInstantiator>();
    }
    void OnBecameVisible()
    {
        StoneIns.enabled = true;
    }
    void OnBecameInvisible()
    {
        StoneIns.enabled = false;
    }

}
