/*
 * Starts a one-time cutscene when the object named Rima enters this trigger. It plays a tree sound
 * and mutes two audio sources, then hands Rima and the camera over to legacy Animation clips.
 * Finally it removes the trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RimaFallsOffTheHill : MonoBehaviour
{
    public GameObject Rima;
    public Camera cam;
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
            // Destroy takes effect at the end of the frame, so the rest of this block still runs;
            // removing the trigger keeps the cutscene from starting twice.
            Destroy(gameObject);

            HUIAnim.ResetTrigger("Active");
            GameObject.Find("TreeRFOTH").GetComponent<AudioSource>().Play();
            ButtonAnim.ResetTrigger("Active");
            Rima.GetComponent<Animation>().enabled = true;
            AnimeCam.GetComponent<AudioSource>().enabled = false;
            GroundCheck.GetComponent<AudioSource>().enabled = false;
            Rima.GetComponent<Animation>().Play("RimaFallsOffTheHill");
            // With the Animator and PlayerMovement off, only the legacy clip moves Rima.
            Rima.GetComponent<Animator>().enabled = false;
            Rima.GetComponent<PlayerMovement>().enabled = false;
            cam.GetComponent<Animation>().Play("CameraRimaFeltDown");
            Debug.Log("it's IN");
        }
    }
}
