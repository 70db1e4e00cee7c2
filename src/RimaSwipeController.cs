/*
 * Turns swipes, or arrow keys, into timed battle moves for Rima. SwipeManager raises a direction
 * flag and a matching time-window flag. When both are set during a swipe battle, Update consumes
 * them and drives RimaMovement and the Animator. It also restores normal time scale and music
 * pitch, plays the text-camera fade, and records which direction was done. The last Swipe-tagged
 * trigger entered supplies the name used to find its SwipeBattleController, and Rima's hurt state
 * gates every move through damageDown.
 */
using UnityEngine;
using System.Collections;

public class RimaSwipeController : MonoBehaviour {

    RimaMovement rimaMovement;
    RimaHealth rimaHealth;
    SwipeManager swipeManager;
    Animator RimaAc;


    public GameObject SwipeManagerHolder;


    /// <summary>
    /// Once set, this blocks every swipe move, and nothing in this class sets it back to false.
    /// </summary>
    public bool damageDown;





    /////////
    public bool LeftDone;
    /// <summary>
    /// Together with LeftDone, UpDone and DownDone, exactly one of these is true after an accepted
    /// move, because each branch sets its own flag and clears the other three.
    /// </summary>
    public bool RightDone;
    public bool UpDone;
    public bool DownDone;

    /// <summary>
    /// The vertical velocity handed to RimaMovement on an accepted up swipe.
    /// </summary>
    public float JumpVelocity = 55f;

    public Camera TextCam;
    Animation TextCamAnim;
    public string TextCamAnimation = "SwipeFade";
    public string TextCamAnimationTutorial = "SwipeFadeTutorial";
    
    public bool Tutorial;
    public bool HurtAllow;
    public bool OnHurt;

    public GameObject DeathTrigger;

    public AudioSource SwipeAudio;
    public AudioSource JumpAudio;

    public bool LookUp;

    /// <summary>
    /// The name of the last Swipe-tagged trigger entered, used to find its SwipeBattleController
    /// whenever a move resets the music pitch.
    /// </summary>
    private string SwipeColName = string.Empty;


    public bool TargetMusicDo = true;

    // Use this for initialization
	void Start () 
    {
        TextCamAnim = TextCam.GetComponent<Animation>();
		rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
        rimaHealth = GameObject.Find("Rima").GetComponent<RimaHealth>();
        swipeManager = SwipeManagerHolder.GetComponent<SwipeManager>();
        RimaAc = GameObject.Find("Rima").GetComponent<Animator>();
        RimaAc.enabled = true;
        // This overrides any inspector value with the AudioSource on RimaMovement's jump audio
        // object.
        JumpAudio = rimaMovement.JumpAudio.GetComponent<AudioSource>();
	}

	void OnTriggerEnter2D(Collider2D Col)
	{
		if (Col.gameObject.tag == "Swipe")
		{
            SwipeColName = Col.gameObject.name;

            if (SwipeAudio != null)
            {
                SwipeAudio.Play();
            }
            
		}
	}

    /// <summary>
    /// Enables DeathTrigger half a second after it starts.
    /// </summary>
    IEnumerator WaitDeathTrigger()
    {
        yield return new WaitForSeconds(0.5f);
        DeathTrigger.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () 
    {

        // While Rima is not hurt and HurtAllow is false, swipe moves are locked out for good and
        // horizontal input is zeroed every frame.
        if (rimaHealth.Hurt == false && HurtAllow == false)
        {
            damageDown = true;
            rimaMovement.hInput = 0f;
        }

        // This runs every frame, so a new WaitDeathTrigger starts on each frame the condition
        // holds.
        if (rimaHealth.Hurt == false && OnHurt == true)
        {
            if(DeathTrigger != null)
            {
                StartCoroutine(WaitDeathTrigger());
            }

        }

        // This runs before the swipe branches, which can still set hInput again later in the same
        // frame.
        if (rimaHealth.isDead == true)
        {
            rimaMovement.hInput = 0f;
        }
		
		// Each direction needs both its swipe flag, or its arrow key, and its time-window flag. An
		// arrow key pressed outside the window does nothing. A swipe made outside the window stays
		// raised until the window opens.
		if (swipeManager.SwipeBattle && damageDown == false)
		{
            if ((swipeManager.RightSwipe) || (Input.GetKeyDown(KeyCode.RightArrow)))
            {
                if (swipeManager.RightSwipeTime)
                {
                    swipeManager.RightSwipe = false;
                    if (rimaMovement.Grounded)
                    {
                        RimaAc.CrossFade("RimaRun", 0.05f);
                    }
                    rimaMovement.hInput = 1f;

                    swipeManager.RightSwipeTime = false;
                    // Every accepted move sets time back to normal speed.
                    Time.timeScale = 1f;

                    if (TargetMusicDo)
                    {
                        // Finds the SwipeBattleController on the last swipe trigger by name and
                        // resets its music pitch to 1. This is skipped when TargetMusicDo is
                        // false.
                        GameObject.Find(SwipeColName).GetComponent<SwipeBattleController>().TargetMusic.pitch = 1f;
                    }


                    if (Tutorial == false)
                    {
                        TextCamAnim.Play(TextCamAnimation);
                    }

                    // The tutorial fade plays only once. Clearing Tutorial right after means later
                    // right swipes take the normal-fade branch above.
                    if (Tutorial == true)
                    {
                        TextCamAnim.Play(TextCamAnimationTutorial); 
                        Tutorial = false;
                    }

                    // A right swipe made in the air also calls MoonGravityIn on RimaMovement.
                    if(rimaMovement.Grounded == false)
                    {
                        rimaMovement.MoonGravityIn();
                    }

                    LeftDone = false;
                    RightDone = true;
                    UpDone = false;
                    DownDone = false ;
                    
                   
                }

			}

            if ((swipeManager.LeftSwipe) || (Input.GetKeyDown(KeyCode.LeftArrow)))
            {
                if (swipeManager.LeftSwipeTime)
                {
                    swipeManager.LeftSwipe = false;
                    swipeManager.LeftSwipeTime = false;
                    // On the ground, a left swipe stops Rima and, if LookUp is set, blends into
                    // the look-up animation. In the air it calls Jump instead.
                    if (rimaMovement.Grounded)
                    {
                        
                        rimaMovement.hInput = 0f;
                        if (LookUp)
                        {
                            RimaAc.CrossFade("RimaLookUp", 0.2f);
                        }
                    
                    }

                    if(rimaMovement.Grounded == false)
                    {
                        rimaMovement.Jump();
                    }

                    if (TargetMusicDo)
                    {
                        GameObject.Find(SwipeColName).GetComponent<SwipeBattleController>().TargetMusic.pitch = 1f;
                    }
                    

                    Time.timeScale = 1f;
                    TextCamAnim.Play(TextCamAnimation);


                    LeftDone = true;
                    RightDone = false;
                    UpDone = false;
                    DownDone = false;


                }
            }


            // A down swipe stops horizontal movement and crouches whether Rima is grounded or not.
            if ((swipeManager.DownSwipe) || (Input.GetKeyDown(KeyCode.DownArrow)))
            {
                if (swipeManager.DownSwipeTime)
                {
                    swipeManager.DownSwipe = false;
                    rimaMovement.hInput = 0f;
                    RimaAc.CrossFade("RimaCrouch", 0.2f);
                    swipeManager.DownSwipeTime = false;

                    if (TargetMusicDo)
                    {
                        GameObject.Find(SwipeColName).GetComponent<SwipeBattleController>().TargetMusic.pitch = 1f;
                    }
                    
                    Time.timeScale = 1f;
                    TextCamAnim.Play(TextCamAnimation);


                    LeftDone = false;
                    RightDone = false;
                    UpDone = false;
                    DownDone = true;
                }
            }

            if ((swipeManager.UpSwipe) || (Input.GetKeyDown(KeyCode.UpArrow)))
            {
                if (swipeManager.UpSwipeTime)
                {
                    swipeManager.UpSwipe = false;
                    swipeManager.UpSwipeTime = false;
                    if (TargetMusicDo)
                    {
                        GameObject.Find(SwipeColName).GetComponent<SwipeBattleController>().TargetMusic.pitch = 1f;
                    }
                    

                    Time.timeScale = 1f;
                    TextCamAnim.Play(TextCamAnimation);

                    // Applies one frame of movement right away. With the default 55 and a
                    // deltaTime of 0.02, the controller is moved 1.1 units up this frame.
                    rimaMovement.velocity.y = JumpVelocity;
                    rimaMovement.controller.Move(rimaMovement.velocity * Time.deltaTime);

                    LeftDone = false;
                    RightDone = false;
                    UpDone = true;
                    DownDone = false;

                    // A ground jump plays the jump animation and sound. An air jump with
                    // DoubleJumpCap set plays the double-jump effects instead. The velocity above
                    // is applied in every case.
                    if (rimaMovement.Grounded == true)
                    {
                        RimaAc.Play("RimaJump");
                        JumpAudio.Play();
                    }

                    if (rimaMovement.Grounded == false && rimaMovement.DoubleJumpCap == true)
                    {
                        // Switching each object off and on makes its components go through
                        // enabling again, which restarts anything that begins when enabled.
                        rimaMovement.DoubleJumpShap.SetActive(false);
                        rimaMovement.DoubleJumpShap.SetActive(true);
                        rimaMovement.DoubleJumpSound.SetActive(false);
                        rimaMovement.DoubleJumpSound.SetActive(true);
                        RimaAc.Play("RimaDuboleJump");

                    }
                
                }
            }


            
    }
 	}
}
