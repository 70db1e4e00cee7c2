/*
 * Enables this object's ScrollingUVs_Layers component only while a camera sees its renderer.
 */
using UnityEngine;

public class OnBComeVisiBleGetLavaScriptON : MonoBehaviour {
    ScrollingUVs_Layers Lava;
    void Start () {
        Lava = GetComponent<ScrollingUVs_Layers>();
    }
	
    void OnBecameVisible()
    {
        Lava.enabled=true;
    }
    void OnBecameInvisible()
    {
        Lava.enabled=false;
    }
}
