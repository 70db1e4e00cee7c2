/*
 * Carries one named object on this platform while Rima's RimaMovement reports Lifting. On trigger
 * entry the object's PullScript is switched off, the object is parented here, and its gravity and
 * velocity are zeroed. WaitOut then waits for lifting to end before releasing it. Leaving the
 * trigger during a lift releases it at once and stops WaitOut. Either release restores the
 * PullScript and its center, the tag_Ground1 tag, no parent and a gravity scale of 10.
 */
using UnityEngine;
using System.Collections;

public class RimaPassenger : MonoBehaviour {

    private RimaMovement rimaMovement;
    public string Passenger;
    public GameObject Rima;
    public string CurrentPassenger;
    public float CurrentRB;
    private PullScript PScript;

	// Use this for initialization
    void Awake ()
    {
        rimaMovement = Rima.GetComponent<RimaMovement>();

	}
	
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == Passenger)
        {
            if (rimaMovement.Lifting == true)
            {
                PScript = col.gameObject.GetComponent<PullScript>();
                PScript.SetRotation = false;
                CurrentPassenger = col.gameObject.name;
                if (PScript.HasCenter == true)
                {
                    PScript.Center.SetActive(false);
                }
                PScript.enabled = false;
                col.gameObject.tag = "Untagged";
                rimaMovement.PullObjectName = string.Empty;
                col.gameObject.transform.parent = gameObject.transform;
                if (col.gameObject.GetComponent<Rigidbody2D>().gravityScale > 0f)
                {
                    CurrentRB = col.gameObject.GetComponent<Rigidbody2D>().gravityScale;
                }
                col.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0f;
                col.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
                // It is started by name because StopCoroutine with a string only stops coroutines
                // started with a string, and OnTriggerExit2D relies on that.
                StartCoroutine("WaitOut");
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name == Passenger)
        {
            if (rimaMovement.Lifting == true)
            {
                // This stops the pending release, so WaitOut cannot act on an object this exit has
                // already released.
                StopCoroutine("WaitOut");
                CurrentPassenger = string.Empty;
                PScript = col.gameObject.GetComponent<PullScript>();
                PScript.enabled = true;
                if (PScript.HasCenter == true)
                {
                    PScript.Center.SetActive(true);
                }
                col.gameObject.tag = "tag_Ground1";
                PScript.SetRotation = true;
                col.gameObject.transform.parent = null;
                col.gameObject.GetComponent<Rigidbody2D>().gravityScale = 10f;

            }
        }
    }

    IEnumerator WaitOut()
    {

        // Polls once per frame until lifting stops, then waits 0.1 s of scaled time before
        // releasing.
        while (rimaMovement.Lifting == true)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        // An empty name means the exit handler already released the object, so nothing is done.
        if (CurrentPassenger != string.Empty)
        {
            // The object is looked up again by name, so the release acts on whichever active scene
            // object currently has that name.
            PScript = GameObject.Find(CurrentPassenger).GetComponent<PullScript>();
            PScript.enabled = true;
            if (PScript.HasCenter == true)
            {
                PScript.Center.SetActive(true);
            }
            GameObject.Find(CurrentPassenger).tag = "tag_Ground1";
            PScript.SetRotation = true;   
            GameObject.Find(CurrentPassenger).transform.parent = null;
            GameObject.Find(CurrentPassenger).GetComponent<Rigidbody2D>().gravityScale = 10f;
            CurrentPassenger = string.Empty;
        }
    }
    

}
