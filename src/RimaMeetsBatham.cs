/*
 * Starts the Batham and T-Rex cutscene when the object named Rima enters this trigger. It destroys
 * the trigger so the scene fires once and hands Rima and the camera to legacy Animation clips. It
 * also starts the T-Rex, Batham and tree animations together, mutes two audio sources and
 * deactivates the object named StoneInstantiator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RimaMeetsBatham : MonoBehaviour
{
    public GameObject Rima;
    public Camera cam;
    public GameObject TRex;
    public GameObject Batham;
    public GameObject TreeBody;
    public GameObject HealthUI;
    public GameObject ButtonCanvas;
    public GameObject AnimeCam;
    public GameObject GroundCheck;

    private Animator HUIAnim;
    private Animator ButtonAnim;

    private void Start()
    {
        HUIAnim = HealthUI.GetComponent<Animator>();
        ButtonAnim = ButtonCanvas.GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Rima")
        {
            Destroy(gameObject);

            HUIAnim.ResetTrigger("Active");
            ButtonAnim.ResetTrigger("Active");
            Rima.GetComponent<Animation>().enabled = true;
            AnimeCam.GetComponent<AudioSource>().enabled = false;
            GroundCheck.GetComponent<AudioSource>().enabled = false;
            Rima.GetComponent<Animation>().Play("RimaMeetsBatham");
            TRex.GetComponent<AudioSource>().Play();
            // With the Animator and PlayerMovement off, only the legacy clip moves Rima and
            // PlayerMovement stops updating.
            Rima.GetComponent<Animator>().enabled = false;
            Rima.GetComponent<PlayerMovement>().enabled = false;
            cam.GetComponent<Animation>().Play("BathamVsTrex");
            TRex.GetComponent<Animation>().Play("TrexFirstScene");
            Batham.GetComponent<Animation>().Play("BathamArrival");
            TreeBody.GetComponent<Animation>().Play("BreakableTree");
            GameObject.Find("StoneInstantiator").SetActive(false);
            Debug.Log("it's IN");
        }
    }
}
