/*
 * Ends the first mission when Rima enters the trigger. The trigger object removes itself, HUD and
 * button triggers are reset, and Rima is switched from her Animator and PlayerMovement to the
 * legacy "RimaSleeps" clip. Then the camera and sounds are changed and LoadLevelDelayed.Load is
 * asked for "Mission 2nd".
 */
using UnityEngine;

public class EndOfMission1st : MonoBehaviour {
    public GameObject Rima;
    public GameObject AnimeCam;
    public GameObject GroundCheck;
    private Animator HUIAnim;
    private Animator ButtonAnim;
    public GameObject HealthUI;
    public GameObject ButtonCanvas;

    void Start () {
        HUIAnim = HealthUI.GetComponent<Animator>();
        ButtonAnim = ButtonCanvas.GetComponent<Animator>();
    }

    void OnTriggerEnter2D (Collider2D col) {
        if (col.gameObject.name == "Rima") {
            // Destroy takes effect after this frame, so the remaining lines of the method still
            // run.
            Destroy(gameObject);
            GameObject.Find("Root6").GetComponent<AudioSource>().Play();
            HUIAnim.ResetTrigger("Active");
            ButtonAnim.ResetTrigger("Active");
            Rima.GetComponent<Animation>().enabled = true;
            AnimeCam.GetComponent<AudioSource>().enabled = false;
            GroundCheck.GetComponent<AudioSource>().enabled = false;
            GameObject.Find("Directional light").GetComponent<Animation>().enabled = false;
            Rima.GetComponent<Animation>().Play("RimaSleeps");
            // Animator and PlayerMovement are switched off so they cannot override the scripted
            // sleep clip.
            Rima.GetComponent<Animator>().enabled = false;
            Rima.GetComponent<PlayerMovement>().enabled = false;
            Camera.main.GetComponent<Animation>().Play("EndofMission1");
            LoadLevelDelayed.Load ("Mission 2nd", 41.08f);
            Debug.Log("it's IN");
        }
    }
}
