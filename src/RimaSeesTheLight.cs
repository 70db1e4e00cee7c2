/*
 * A one-shot cutscene trigger. When the object named Rima enters, it removes itself and hands Rima
 * from the Animator and PlayerMovement to a legacy Animation clip. It also plays the matching
 * camera and light animations, swaps the ambient sound for the light's sound, and schedules
 * Mission 1st to load after 41 seconds.
 */
using UnityEngine;

public class RimaSeesTheLight : MonoBehaviour {

    public GameObject Rima;
    public Camera cam;
    public GameObject Light;
    public GameObject HealthUI;
    public GameObject ButtonCanvas;
    public GameObject AnimeCam;

    public GameObject GroundCheck;

    Animator HUIAnim;
    Animator ButtonAnim;

    // Use this for initialization
    void Start()
    {
        HUIAnim = HealthUI.GetComponent<Animator>();
        ButtonAnim = ButtonCanvas.GetComponent<Animator>();
    }

	void OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.name == "Rima")
        {
            // Destroy takes effect at the end of the frame, so the rest of this handler still
            // runs. It keeps the cutscene from starting twice.
            Destroy(gameObject);
            GroundCheck.GetComponent<AudioSource>().enabled = false;
            Rima.GetComponent<Animation>().Play("RimaSeesTheLight");
            Rima.GetComponent<Animation>().enabled = true;
            Rima.GetComponent<Animator>().enabled = false;
            Rima.GetComponent<PlayerMovement>().enabled = false;
            cam.GetComponent<Animation>().Play("CamRimaSeesTheLight");
            Light.GetComponent<Animation>().Play("AndTheLight...");
            HUIAnim.ResetTrigger("Active");
            ButtonAnim.ResetTrigger("Active");
            AnimeCam.GetComponent<AudioSource>().enabled = false;
            Light.GetComponent<AudioSource>().Play();
           

            LoadLevelDelayed.Load("Mission 1st", 41f);

            Debug.Log("it's IN");
        }
    }
    
}
