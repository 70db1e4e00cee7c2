/*
 * Toggles the PS object and the stone instantiators with this renderer's visibility. Awake
 * activates PS around the GetComponentInChildren call, because that call skips inactive objects.
 * When the renderer becomes visible, PS is shown if Do is set, the instantiated stone reappears,
 * and Completed is reset on the enabled instantiators. When it becomes invisible, the stone and PS
 * are hidden.
 */
using UnityEngine;

public class OnBComeVisiBleSetActive : MonoBehaviour {
    public GameObject PS;
    public bool Instantioator;
    public bool PsInstantiation;
    StoneInstantiator StoneIns;
    StoneInstantiator PSStoneIns;
    void Awake()
    {
        PS.SetActive(true);
        StoneIns = gameObject.GetComponentInChildren<StoneInstantiator>();
        PSStoneIns = GetComponent<StoneInstantiator>();
        PS.SetActive(false);
    }
    public bool Do = true;
    void OnBecameVisible()
    {
        if (Do)
        {
            PS.SetActive(true);
        }
        if (Instantioator)
        {
            if (StoneIns != null && StoneIns.Instantiated != null)
            {
                StoneIns.Instantiated.SetActive(true);
            }
            if (StoneIns != null)
            {
                StoneIns.Completed = false;
            }
        }
        if (PsInstantiation)
        {
            PSStoneIns.Completed = false;
        }
    }
    void OnBecameInvisible()
    {
        if (Instantioator && StoneIns != null && StoneIns.Instantiated != null)
        {
            StoneIns.Instantiated.SetActive(false);
        }
        if (PS != null)
        {
            PS.SetActive(false);
        }
    }

}
