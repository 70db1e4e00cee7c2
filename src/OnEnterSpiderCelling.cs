/*
 * Drives a ceiling spider's trigger zone. When a collider whose GameObject name equals ColObject
 * enters, it enables the SpiderCellingShoot component, marks the spider detected, starts its
 * opening and first-shot coroutines and flags RimaMovement as having a target. On exit it reverses
 * those flags and plays the exit animation after a delay. The Do flag gates all enter and exit
 * work: OnBecameVisible sets it and OnBecameInvisible clears it, so the zone reacts only while its
 * renderer is on screen. In tutorial mode the first entry also takes control away, drives camera
 * and button animations, and gives control back after DelayedTrtorial seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnEnterSpiderCelling : MonoBehaviour
{
    public GameObject SpiderCelling;
    SpiderCellingShoot SPSH;
    BoxCollider2D Rima;
    BoxCollider2D SpiderBox;
    public GameObject SpiderModel;
    Animator SpiderAnim;
    RimaMovement rimaMovement;
    /// <summary>
    /// Compared with the entering collider's GameObject name, not its tag.
    /// </summary>
    public string ColObject = "Rima";
    public bool Tutorial;
    public string CamAnim = string.Empty;
    public Camera Cam;
    Animation CamAnimCo;
    Animation MCamAnim;
    public float DelayedTrtorial;
    Animator BCAnim;
    AudioSource ThisAudio;
    public GameObject LimitterOb;
    PauseMenu pauseMenu;
    /// <summary>
    /// Set only by OnBecameVisible, and only while the spider is alive and either Rima is playable
    /// or DoAnyway is set.
    /// </summary>
    bool Do;
    public bool DoAnyway;

    void Awake()
    {
        // Awake finds each of these objects by name, so each one must exist in the scene when this
        // component loads.
        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
        MCamAnim = Camera.main.GetComponent<Animation>();
      if(gameObject.GetComponent<AudioSource>() != null)
      {
        ThisAudio = gameObject.GetComponent<AudioSource>();
      }
      if(Tutorial == true && Cam != null)
      {
        // CamAnimCo is fetched only in tutorial mode, which is the only branch that plays on it.
        CamAnimCo = Cam.GetComponent<Animation>();
      }
        SPSH = SpiderCelling.GetComponent<SpiderCellingShoot>();
        Rima = GameObject.Find("Rima").GetComponent<BoxCollider2D>();
        SpiderBox = SpiderCelling.GetComponent<BoxCollider2D>(); 
        rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
        SpiderAnim = SpiderModel.GetComponent<Animator>();   
        BCAnim = GameObject.Find("ButtonCanvas").GetComponent<Animator>();   
    }

    void OnTriggerEnter2D(Collider2D Col)
    {       
        if(Col.gameObject.name == ColObject)
        {
            if(SpiderCelling != null)
            {
                if(SPSH.currentHealth > 0)
                {
                    if(Do == true)
                    {
                SPSH.enabled = true;
                rimaMovement.SpiderCellingTriggerIn = true;
                // Cancels an exit animation still pending from a recent exit, so the spider stays
                // open if Rima comes back within a second.
                StopCoroutine("WaitExit");
                // Lets Rima pass through the spider's box collider instead of being blocked by it.
                Physics2D.IgnoreCollision(Rima,SpiderBox);
                // Detected stays true until exit, so the opening sequence runs once per entry.
                if(SPSH.Detected == false)
                {
                    if(rimaMovement.Playable == true)
                    {
                        SPSH.StartCoroutine("WaitOpensUp");
                    if(Tutorial == false)
                    {
                        SPSH.StartCoroutine("Wait1");
                    }
                    if(Tutorial == true)
                    {
                        MCamAnim.CrossFade("CamHuvaTalkZoom",0.5f);
                        if(LimitterOb != null)
                        {
                            LimitterOb.SetActive(true);
                        }
                        ThisAudio.Play();
                        BCAnim.Play("ButtonCanvasAttackButtonTutorial");
                        // Two timers run here. WaitTutorial gives control back after
                        // DelayedTrtorial seconds, and WaitTutorial1 starts the spider's Wait1 two
                        // seconds earlier. With a value of 5, Wait1 starts at 3 s and adds its own
                        // 2.5 s, so the first shot is armed at about 5.5 s and control returns at
                        // 5 s.
                        StartCoroutine("WaitTutorial");
                        StartCoroutine("WaitTutorial1");
                        CamAnimCo.Play(CamAnim);
                        rimaMovement.Playable = false;          
                        // Clearing Tutorial makes this sequence run once; later entries take the
                        // normal Wait1 path.
                        Tutorial = false;
                    }
                    SPSH.Detected = true;
                    // Cross-fades to the opening state unless animator layer 0 is already in the
                    // idle state.
                    if(SpiderAnim.GetCurrentAnimatorStateInfo(0).IsName("SpiderCellingIdle") == false)
                    {
                    SpiderAnim.CrossFade("SpiderCellingOpensUP",0.2f);
                    } 
                    }              
                }
                rimaMovement.SearchForEnemy = true;

                // If Shootable is already true because of another enemy, AnotherEnemy records
                // that, so this spider's exit does not clear Shootable.
                if(rimaMovement.Shootable == true)
                {
                    rimaMovement.AnotherEnemy = true;
                }
                if(DoAnyway == true)
                {
                    rimaMovement.Huva = false;
                }
                rimaMovement.Shootable = true;
                rimaMovement.Completed = false;   
                    }
                }
            }
        }   
    }

    void OnTriggerExit2D(Collider2D Col)
    {
     if(Col.gameObject.name == ColObject)
     {
         if(SPSH.currentHealth > 0)
         {
            if(Do == true)
            {
                if(DoAnyway == true)
                {
                    rimaMovement.Huva = true;
                }

            rimaMovement.SpiderCellingTriggerIn = false;
            rimaMovement.SearchForEnemy = true;

            // Clears Shootable only when no second enemy was recorded, then resets AnotherEnemy
            // for the next pairing.
            if(rimaMovement.AnotherEnemy == false)
            {
                rimaMovement.Shootable = false;
            }
            rimaMovement.AnotherEnemy = false;
            }
          }
      }

        if(Col.gameObject.name == ColObject)
        {
            if(SpiderCelling != null)
            {       
                if(Do == true)
                {
                // Disabling SPSH stops its Update, so it fires no further shots until the next
                // entry enables it.
                SPSH.enabled = false;
                }
            }
        }

        if(Col.gameObject.name == ColObject)
        {
            if(SpiderCelling != null)
            {
                if(SPSH.currentHealth > 0)
                {
                    if(Do == true)
                    {
                // WaitExit plays the exit animation a second later unless a new entry stops it
                // first.
                StartCoroutine("WaitExit");  
                SPSH.Attack = false; 
                SPSH.ShootAudio.SetActive(false);
                SPSH.EnterAudio.SetActive(false);
                SPSH.Detected = false;
                // Stops the pending first-shot timer so that Attack is not set after leaving.
                // Detected false also keeps SPSH.Wait from re-arming Attack.
                SPSH.StopCoroutine("Wait1");
                SPSH.Attack = false;
                rimaMovement.SpiderCellingTriggerIn = false;
                    }
                }
            }
        }
    }

    IEnumerator WaitExit()
    {
        // Pauses are checked only before the one-second delay starts, not during it.
        while (pauseMenu.IsPuased)
            {
                yield return null;
            }
        yield return new WaitForSeconds(1.0f);
        SpiderAnim.CrossFade("SpiderCellingExit",0.2f);
    }

    void OnBecameVisible()
    {
        if(SPSH.currentHealth > 0)
        {
            if(rimaMovement.Playable == true || DoAnyway == true)
            {
        Do = true;
        // Shows the spider and restarts its animator; OnBecameInvisible hides them again.
        SpiderCelling.SetActive(true);
        SpiderAnim.enabled = true;
        SpiderAnim.CrossFade("SpiderCellingOff",0.2f);
            }
         }
    }

    void OnBecameInvisible()
    {
        if(Do == true)
        {
            Do = false;
        }

        if(SpiderCelling != null)
        {
        SpiderAnim.enabled = false;
        SpiderCelling.SetActive(false);
        }

        // Once the spider is dead, this trigger object is destroyed as soon as it goes out of
        // view.
        if(SPSH.currentHealth <= 0)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator WaitTutorial()
    {
         while (pauseMenu.IsPuased)
            {
                yield return null;
            }

        yield return new WaitForSeconds(DelayedTrtorial);
        rimaMovement.Playable = true; 
    }

      IEnumerator WaitTutorial1()
    {
         while (pauseMenu.IsPuased)
            {
                yield return null;
            }

        // Runs two seconds shorter than WaitTutorial, so the spider begins its attack timer before
        // the player gets control back.
        yield return new WaitForSeconds(DelayedTrtorial - 2.0f);
        SPSH.StartCoroutine("Wait1");
    }
}
