/*
 * Moves Rima through a wind tunnel. Entry requires that RimaMovement allows travel, that Rima
 * faces an allowed direction, and that Rima is alive. It then takes control away, plays the entry
 * animation and starts four timed coroutines. Update eases Rima toward FirstPoint, snaps Rima to
 * Distenation from 0.5 s, and applies a 30-unit horizontal velocity while moveForce is set. Wait1
 * gives control back with a jump at 0.55 s, Wait4 clears the push at 2 s, and Wait3 allows travel
 * again at 1.4 s. WaitAudio turns the audio source off a second after the clip ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindTunnel : MonoBehaviour
{
    public Transform Distenation;
    public Transform FirstPoint;
    bool Travel;
    public GameObject AirIn,AirOut;
    public Transform Rima;
    Animator RimaAC;
    RimaMovement rimaMovement;
    bool TravelStarts;
    /// <summary>
    /// Right starts true and Left starts false unless they are set in the Inspector.
    /// </summary>
    public bool Left,Right = true;

    bool moveForce;
    bool GroundEnter;

    RimaHealth rimahealth;
    PauseMenu pauseMenu;

    AudioSource ThisAudio;

  private void Awake()
    {
        ThisAudio = GetComponent<AudioSource>();
        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
        rimahealth = Rima.GetComponent<RimaHealth>();
        RimaAC = Rima.GetComponent<Animator>();
        rimaMovement = Rima.GetComponent<RimaMovement>();
    }

    // Update is called once per frame
    void Update ()
    {
        //Airbegin
        if(TravelStarts && rimahealth.isDead == false && !Travel)
        {
            // A Lerp factor of Time.deltaTime moves Rima a fraction of the remaining gap each
            // frame; at 60 fps that is about 1/60. Vertical velocity is held at zero while Rima is
            // pulled.
            Rima.position = Vector3.Lerp(Rima.position,FirstPoint.position,Time.deltaTime * 1.0f);
            rimaMovement.velocity.y = 0;
        }

        if(Travel && rimahealth.isDead == false)
        {
            // A factor of 1.0 places Rima exactly on Distenation every frame while Travel is set.
            Rima.position = Vector3.Lerp(Rima.position,Distenation.position,1.0f);
        }

        if(moveForce && rimahealth.isDead == false)
        {
            if(rimaMovement.facingRight)
            {
                rimaMovement.velocity.x = 30.0f;
            }
            if(rimaMovement.facingRight == false)
            {
                rimaMovement.velocity.x = -30.0f;
            }
        }

        // Stops the push when Rima is grounded or blocked, but only while GroundEnter is false;
        // Wait2 and Wait4 set it true.
        if(rimaMovement.Grounded || rimaMovement.Blocked)
        {
            if(GroundEnter == false)
            {
                moveForce = false;
                rimaMovement.velocity.x = 0;
                GroundEnter = true;
            }
        }
	}
    void OnTriggerEnter2D(Collider2D Col)
    {
        if(Col.gameObject.name == "Rima")
        {
            if(rimaMovement.RimaTravel)
            {
                // The && operators bind before ||, so entry needs facing right with Right set, or
                // facing left with Left set.
                if(rimaMovement.facingRight && Right || rimaMovement.facingRight == false && Left)
                {
                    if(rimahealth.isDead == false)
                    {
                        // Stops an earlier WaitAudio so it cannot disable the audio source while
                        // the new clip plays.
                        StopCoroutine("WaitAudio");

                        moveForce = false;
                        rimaMovement.velocity.x = 0; 
                        GroundEnter = true;
                        ThisAudio.enabled = true;
                        ThisAudio.Play();
                        moveForce = false;
                        GroundEnter = false;
                        rimaMovement.Playable = false;
                        TravelStarts = true;
                        rimaMovement.TurnAllow = false;
                        // Clearing RimaTravel blocks re-entry until Wait3 sets it again at 1.4 s.
                        rimaMovement.RimaTravel = false;
                        RimaAC.Play("RimaAirGoesIn");
                        AirIn.SetActive(true);
                        StartCoroutine(Wait1());
                        StartCoroutine(Wait2());
                        StartCoroutine(Wait3());  
                        StartCoroutine(Wait4());          
                        rimaMovement.DoubleJump = true;    
                        StartCoroutine("WaitAudio"); 
                    }                 
                }
            }
        }
    }
    IEnumerator Wait1()
    {
         while (pauseMenu.IsPuased)
            {
                yield return null;
            }

        yield return new WaitForSeconds(0.55f);
        AirIn.SetActive(false);
        TravelStarts = false;
        Travel = false;
        // Launches Rima upward at jumpHeight while the 30-unit horizontal push begins.
        rimaMovement.velocity.y = rimaMovement.jumpHeight;
        rimaMovement.Playable = true;
        rimaMovement.TurnAllow = true;
        moveForce = true;
    }
     IEnumerator Wait2()
    {
         while (pauseMenu.IsPuased)
            {
                yield return null;
            }

        yield return new WaitForSeconds(0.5f);
        AirOut.SetActive(true);
        Travel = true;
        moveForce = false;
        rimaMovement.velocity.x = 0;
        GroundEnter = true;
    }

     IEnumerator Wait4()
    {
         while (pauseMenu.IsPuased)
            {
                yield return null;
            }

        yield return new WaitForSeconds(2.0f);
        moveForce = false;
        rimaMovement.velocity.x = 0;
        GroundEnter = true;
    }

    IEnumerator Wait3()
    {
         while (pauseMenu.IsPuased)
            {
                yield return null;
            }

        yield return new WaitForSeconds(1.4f);
        AirOut.SetActive(false);
        rimaMovement.RimaTravel = true;
    }

    IEnumerator WaitAudio()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        // Waits for the clip to finish before counting the extra second.
        while (ThisAudio.isPlaying)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1.0f);
        ThisAudio.enabled = false;
    }

}
