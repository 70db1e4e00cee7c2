/*
 * A configurable one-shot cutscene zone. When the object named ColObject enters, the box collider
 * is disabled and each enabled action starts as its own coroutine. The actions are up to three
 * Animator cross-fades, a demo walk, a facing flip, a teleport and activating two objects. Each
 * coroutine first waits while PauseMenu reports paused, then waits its own delay in scaled time,
 * so actions run independently in order of their delays. MoonTime and Jump act on RimaMovement
 * immediately.
 */
using UnityEngine;
using System.Collections;

public class RimaTriggerController : MonoBehaviour {

    BoxCollider2D ThisBox;

    RimaMovement rimaMovement;

    public string ColObject = "Rima";
    public bool Rima1stAnim = true;
    public string RimaAnim1 = string.Empty;
    public float RimaAnim1Delay;

    public bool Rima2ndAnim;
    public string RimaAnim2 = string.Empty;
    public float RimaAnim2Delay;

    public bool Rima3ndAnim;
    public string RimaAnim3 = string.Empty;
    public float RimaAnim3Delay;

    public bool RimaMoves;
    public float DelayRimaMoves;


    Animator RimaAnimator; 


    public bool DoFlip;
    public bool RimaFacingRight;

    public bool Jump;

    public GameObject GoToActive;
    public bool GoActivePlay;
    Animation GoActiveAnimation;
    public string GoActiveAnim = string.Empty;
    public float DelayGoActive;

    public GameObject GoToActive1;
    public float DelayGoActive1;

    PauseMenu pauseMenu;

    public bool RimaTransfer;
    public GameObject Rima;
    public float DelayRimaTransfer;
    public Vector3 NewPos;

    public bool MoonTime;
    

	// Use this for initialization
	void Awake () {
        ThisBox = GetComponent<BoxCollider2D>();

        // The PauseMenu is found through an object named PuaseCanvas, and every coroutine below
        // reads its paused flag.
        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
        rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
        RimaAnimator = GameObject.Find("Rima").GetComponent<Animator>();
        // GoToActive has to be assigned whenever GoActivePlay is set, because its Animation is
        // fetched here.
        if (GoActivePlay)
        {
            GoActiveAnimation = GoToActive.GetComponent<Animation>();
        }

	}

    void OnTriggerEnter2D(Collider2D Col)
    {
        if (Col.gameObject.name == ColObject)
        {
            // Disabling the box makes the zone fire only once.
            ThisBox.enabled = false;
            // Both activation coroutines always start, and each one checks its own target before
            // acting.
            StartCoroutine(WaitActive());
            StartCoroutine(WaitActive1());

            if (MoonTime == true)
            {
                rimaMovement.MoonGravityIn();
            }

            if(Rima1stAnim == true)
            {
                StartCoroutine(WaitAnim1());
            }

            if (Rima2ndAnim == true)
            {
                StartCoroutine(WaitAnim2());
            }

            if (Rima3ndAnim == true)
            {
                StartCoroutine(WaitAnim3());
            }
            
            if(DoFlip == true)
            {
                StartCoroutine(WaitRimaFlip());
            }

            if(RimaMoves == true)
            {
                StartCoroutine(WaitRimaMoves());
            }

            if (RimaTransfer == true)
            {
                StartCoroutine(WaitTransfer());
            }

            // Sets the vertical velocity to RimaMovement's jumpVelocity and moves its controller
            // by one frame of that velocity, so the jump begins this frame.
            if (Jump == true)
            {
                rimaMovement.velocity.y = rimaMovement.jumpVelocity;
                RimaAnimator.Play("RimaJump");
                rimaMovement.controller.Move(rimaMovement.velocity * Time.deltaTime);
            }
        }
    }

    IEnumerator WaitAnim1()
    {
        // The pause check comes only before the delay, so a pause during the delay is not waited
        // out here.
        while (pauseMenu.IsPuased == true)
        {
            yield return null;
        }

        yield return new WaitForSeconds(RimaAnim1Delay);

        // Enabling the Animator first lets the cross-fade run even if the Animator had been
        // disabled.
        RimaAnimator.enabled = true;
        RimaAnimator.CrossFade(RimaAnim1, 0.3f);
    }

    IEnumerator WaitAnim2()
    {
        while (pauseMenu.IsPuased == true)
        {
            yield return null;
        }
        yield return new WaitForSeconds(RimaAnim2Delay);

        RimaAnimator.enabled = true;
        RimaAnimator.CrossFade(RimaAnim2, 0.3f);
    }

    IEnumerator WaitAnim3()
    {
        while (pauseMenu.IsPuased == true)
        {
            yield return null;
        }

        yield return new WaitForSeconds(RimaAnim3Delay);

        RimaAnimator.enabled = true;
        RimaAnimator.CrossFade(RimaAnim3, 0.3f);
    }

    IEnumerator WaitRimaMoves()
    {
        while (pauseMenu.IsPuased == true)
        {
            yield return null;
        }

        yield return new WaitForSeconds(DelayRimaMoves);

        // Starts the demo walk the way Rima already faces, with hInput set to 1 when she faces
        // right and -1 otherwise.
        rimaMovement.RimaDemoMove = true;


        if (rimaMovement.facingRight == true)
        {
            rimaMovement.hInput = 1f;
        }

        if (rimaMovement.facingRight == false)
        {
            rimaMovement.hInput = -1f;
        } 
    }
    
    IEnumerator WaitActive()
    {
        while (pauseMenu.IsPuased == true)
        {
            yield return null;
        }

        yield return new WaitForSeconds(DelayGoActive);

        // A null target only skips activation. The animation below still plays when GoActivePlay
        // is set.
        if (GoToActive != null)
        {
            GoToActive.SetActive(true);
        }

        
        if (GoActivePlay)
        {
            GoActiveAnimation.Play(GoActiveAnim);
        }
    }

    IEnumerator WaitActive1()
    {
        while (pauseMenu.IsPuased == true)
        {
            yield return null;
        }

        yield return new WaitForSeconds(DelayGoActive1);

        if (GoToActive1 != null)
        {
            GoToActive1.SetActive(true);
        }
    }

    IEnumerator WaitRimaFlip()
    {
        while (pauseMenu.IsPuased == true)
        {
            yield return null;
        }

        // The flip uses the walk delay minus 0.005 s. With DelayRimaMoves at 2, it fires at 1.995
        // s, just before WaitRimaMoves picks hInput from the facing direction; started first, it
        // also runs first when both waits end in the same frame.
        yield return new WaitForSeconds(DelayRimaMoves - 0.005f);

        // Flip is called only when the current facing differs from RimaFacingRight, so the zone
        // never turns Rima away from the wanted side.
        if (RimaFacingRight == true)
        {
            if (rimaMovement.facingRight == false)
            {
                rimaMovement.Flip();
            }
        }

        if (RimaFacingRight == false)
        {
            if (rimaMovement.facingRight == true)
            {
                rimaMovement.Flip();
            }
        }
    }

    IEnumerator WaitTransfer()
    {
        while (pauseMenu.IsPuased == true)
        {
            yield return null;
        }

        yield return new WaitForSeconds(DelayRimaTransfer);

        // Moves only this script's Rima reference, and NewPos is taken as a world position.
        if (Rima != null)
        {
            Rima.transform.position = NewPos;
        }
    }

}
