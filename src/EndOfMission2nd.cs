/*
 * Ends the second mission with a sequence set in the inspector. When Rima enters, the trigger
 * disables itself, plays its own sound if it has one, fires the HUD canvas "HoleTrigger", and
 * plays CamAnim on the main camera and a clip on each of two objects found by name. It then
 * freezes Rima, hands her over to legacy animation and calls LoadLevelDelayed.Load with
 * LevelNumber and LoadLevelDelay.
 */
using UnityEngine;

public class EndOfMission2nd : MonoBehaviour {
    public GameObject Rima;
    public GameObject AnimeCam;
    public GameObject GroundCheck;
    private Animator HUIAnim;
    private Animator ButtonAnim;
    public GameObject HUDCanvas;
    private Animator CanvasAnime;
    /// <summary>
    /// GO1ToGetAnim and GO2ToGetAnim are GameObject names looked up with GameObject.Find, and
    /// GO1Anim and GO2Anim are the Animation clip names played on them.
    /// </summary>
    public string GO1ToGetAnim = "TriggerTrueModeWithBird";
    public string GO2ToGetAnim = "TriggerStartDo";
    public string GO1Anim = "SoundVolFadeOut";
    public string GO2Anim = "SoundVolFadeOut";
    public string CamAnim = "SoundVolFadeOut";
    public string LevelNumber = "Mission 3rd"; 
    public float LoadLevelDelay = 3; 

    void Start () {
        CanvasAnime = HUDCanvas.GetComponent<Animator>();
    }
    void OnTriggerEnter2D (Collider2D col) {
        if (col.gameObject.name == "Rima") {
            // Disabling the box first lets the sequence run only once.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            if(gameObject.GetComponent<AudioSource>() != null){
                gameObject.GetComponent<AudioSource>().Play();
            }
            CanvasAnime.SetTrigger("HoleTrigger");
            Camera.main.GetComponent<Animation>().Play(CamAnim);
            if(GO1ToGetAnim != null){
                GameObject.Find(GO1ToGetAnim).GetComponent<Animation>().Play(GO1Anim);
            }
            if(GO2ToGetAnim != null){
                GameObject.Find(GO2ToGetAnim).GetComponent<Animation>().Play(GO2Anim);
            }
            // While kinematic, Rima's body no longer responds to gravity or forces as the scripted
            // clips play.
            Rima.GetComponent<Rigidbody2D>().isKinematic = true;
            Rima.GetComponent<Animation>().enabled = true;
            AnimeCam.GetComponent<AudioSource>().enabled = false;
            GroundCheck.GetComponent<AudioSource>().enabled = false;
            Rima.GetComponent<Animator>().enabled = false;
            Rima.GetComponent<PlayerMovement>().enabled = false;
            LoadLevelDelayed.Load (LevelNumber, LoadLevelDelay);
            Debug.Log("it's IN");
        }
    }
}
