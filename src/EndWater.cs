/*
 * Ends an underwater section when the object named RimaWater enters this trigger. It hides the
 * pause menu and clears its WaterScene and Do flags, stops the underwater camera follow and the
 * button UI, and takes control from RimaWaterMovement by fixing its inputs. It also crossfades
 * Rima's and TCam's animations. It then starts five timers, all counted from that moment: a main
 * camera crossfade, activating and deactivating optional objects, destroying Rima, and playing an
 * optional clip.
 */
using UnityEngine;
using System.Collections;

public class EndWater : MonoBehaviour {
    private RimaWaterMovement rimaWaterMovement;
    public GameObject Rima;
    public GameObject ButtonCanvas;
    private Animator ButtonAnim;
    private Animator RimaAnim;
    private Animator PuaseMAnim;
    private Animation MainCameraAnim;
    private Animation TCamAnim;
    private Animation ToPlayAnimCo;
    private CamerFolloweUnderWater CamFollow;
    public GameObject MainCamHolder;
    public GameObject TCam;
    public GameObject GoToDeactive;
    public float DelayDeactive;
    public GameObject GoToActive;
    public float DelayActive;
    public GameObject ToPlayAnim;
    public float DelayToPlayAnim;
    public GameObject PuaseMenuOb;
    private PauseMenu PMScript;
    public string TCamAnimation = string.Empty;
    public string MainCamAnimation = string.Empty;
    /// <summary>
    /// With the default values Rima is destroyed at 6 seconds, well before the main camera
    /// animation at 20.
    /// </summary>
    public float DelayMainCamAnim = 20; public float DelayRimaDestroy = 6; 
    public string Anim = string.Empty;

    void Start () {
        PuaseMAnim = PuaseMenuOb.GetComponent<Animator>();
        PMScript = PuaseMenuOb.GetComponent<PauseMenu>();
        // ButtonCanvas and ToPlayAnim are optional: their components are fetched only when
        // assigned, and later uses check for null the same way.
        if (ButtonCanvas != null) {
            ButtonAnim = ButtonCanvas.GetComponent<Animator>();
        }
        rimaWaterMovement = Rima.GetComponent<RimaWaterMovement>();
        RimaAnim = Rima.GetComponent<Animator>();
        CamFollow = MainCamHolder.GetComponent<CamerFolloweUnderWater>();
        MainCameraAnim = Camera.main.GetComponent<Animation>();
        TCamAnim = TCam.GetComponent<Animation>();
        if (ToPlayAnim != null) {
            ToPlayAnimCo = ToPlayAnim.GetComponent<Animation>();
        }
    }

    void OnTriggerEnter2D (Collider2D col) {
        if (col.gameObject.name == "RimaWater") {
            PuaseMAnim.Play("PMPauseHide");
            PMScript.WaterScene = false;
            PMScript.Do = false;
            RimaAnim.CrossFade("RimaWaterEnd", 0.2f);
            CamFollow.enabled = false;
            if (ButtonAnim != null) {
                ButtonAnim.SetBool("Active", false); 
            }
            // Disabling the trigger lets the ending run only once.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            rimaWaterMovement.Playable = false;
            // As a trigger, Rima's box no longer collides physically while the fixed inputs below
            // move her with Playable turned off.
            Rima.GetComponent<BoxCollider2D>().isTrigger = true;
            rimaWaterMovement.VInput = 1;
            rimaWaterMovement.hInput = 0;
            TCamAnim.CrossFade(TCamAnimation, 0.2f);
            // The coroutines run side by side on this component, so each delay counts from this
            // entry, and deactivating or destroying this object before a delay ends would stop the
            // timers still pending.
            StartCoroutine(WaitMCam());
            StartCoroutine(WaitActive());
            StartCoroutine(WaitDeActive());
            StartCoroutine(WaitDestroy());
            StartCoroutine(WaitToPlayAnim());
        }
    }
    private IEnumerator WaitMCam() {
        yield return new WaitForSeconds (DelayMainCamAnim);
        MainCameraAnim.CrossFade(MainCamAnimation, 0.2f);
    }
    private IEnumerator WaitDestroy() {
        yield return new WaitForSeconds (DelayRimaDestroy);
        Destroy(Rima);
    }
    private IEnumerator WaitDeActive() {
        yield return new WaitForSeconds (DelayDeactive);
        if (GoToDeactive != null) {
            GoToDeactive.SetActive(false);
        }
    }
    private IEnumerator WaitActive() {
        yield return new WaitForSeconds (DelayActive);
        if (GoToActive != null) {
            GoToActive.SetActive(true);
        }
    }
    private IEnumerator WaitToPlayAnim() {
        yield return new WaitForSeconds (DelayToPlayAnim);
        if (ToPlayAnim != null) {
            ToPlayAnimCo.Play(Anim);
        }
    }
}
