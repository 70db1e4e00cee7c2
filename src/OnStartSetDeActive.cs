/*
 * Deactivates its own GameObject a tenth of a second after Start, so it stays active for its first
 * few frames.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sets the gameObject to deactive at start
/// </summary>
public class OnStartSetDeActive : MonoBehaviour 
{    
    void Start()
    {
        this.StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(.1f);
        this.gameObject.SetActive(false);
    }
}
