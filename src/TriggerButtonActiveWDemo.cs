/*
 * Runs a scripted cutscene when an object with a chosen name enters this trigger. On contact it
 * takes control away from the player and hides the pause button. It then starts many coroutines,
 * and each one waits for its own inspector delay before it activates objects, plays legacy
 * animations and sounds on objects found by name, drives the camera holder, or switches the player
 * between Animator and legacy Animation. A mid-mission trigger hands control back after Delay and
 * destroys itself 20 seconds later. An end-of-mission trigger fades the audio out, offers a
 * rewarded ad, reports an achievement and then loads LevelName.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TriggerButtonActiveWDemo : MonoBehaviour 
{
	public GameObject NextToBeActived2;
	public GameObject NextToBeActivedWD;
	public float Delay5;
	public GameObject NextToBeDectivedWD;
	public float DelayDeActive;
	public GameObject NextToBeActivedWD1;
	public float Delay6;
	public GameObject NextToBeActivedWD2;
	public float Delay7;
	public GameObject NextToBeActived1;
	public float DelayCamAnim;
	private RimaMovement playerMovement;
	public GameObject HUDParticles;
	public float DelayHUDParticles;
	public float Delay1;
	public float Delay2;
	private Animator HUIAnim;
	private Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject ButtonCanvas;
	public GameObject GoToBeDeactivated;
	public bool AnimatorIdle;
	public bool AnimationCom;
	public float DelayRimaAnimation;
	public float Delay3;
	public bool Go2BoolSound;
	public bool GoTo3Audio;
	public float Delay4;
	public float DelayGo4;
	public bool GoTo4Audio;
	public float DelayGo5;
	public float DelayGo6;
	public float DelayGo7;
	public bool GoTo5Audio;
	private Animation CamAnimation;
	public bool TCam;
	public Camera TextCam;
	public float DelayTCam;
	public bool EndOfMission;
	public GameObject NextMissionCanvas;
	public float DelayEnd;
	public bool BeKinematic;
	private AudioSource ThisAudio;
	private AudioSource GoToBeFindAudio1;
	private AudioSource GoToBeFindAudio;
	private AudioSource GoToBeFindAudio2;
	private AudioSource GoToBeFindAudio3;
	private AudioSource GoToBeFindAudio4;
	private AudioSource GoToBeFindAudio5;
	private AudioSource GoToBeFindAudio6;
	private AudioSource GoToBeFindAudio7;
	private Animator RimaAnimator;
	private Animator pauseMenuAnimator;
	private Animation RimaAnimationCom;
	public bool MainCamAnimation = true;
	public string CamAnim = string.Empty;
	public string GoToBeFind = string.Empty;
	public string GoToBeFindAnim = string.Empty;
	public string GoToBeFind1 = string.Empty;
	public string GoToBeFindAnim1 = string.Empty;
	/// <summary>
	/// Only a collider whose GameObject name matches this string exactly starts the sequence.
	/// </summary>
	public string ColObject = "CaveDoorButton";
	/// <summary>
	/// Shared by Wait and CameraHolderController, so control and the camera holder are released at
	/// the same moment.
	/// </summary>
	public float Delay = 10;
	/// <summary>
	/// BCBoolfalse is overwritten at trigger time with whichever button-canvas bool is currently
	/// on. BCBooltrue is the bool switched back on when control returns.
	/// </summary>
	public string BCBoolfalse = "Active";
	public string BCBooltrue = "Active";
	public bool MoveDisable;
	public string RimaAnim = "RimaIdleLegacy";
	public string RimaAnimatorAnim = "RimaIdle";
	public string GoToBeFind2 = string.Empty;
	public string GoToBeFindAnim2 = string.Empty;
	public string GoToBeFind3 = string.Empty;
	public string GoToBeFindAnim3 = string.Empty;
	public string GoToBeFind4 = string.Empty;
	public string GoToBeFindAnim4 = string.Empty;
	public string GoToBeFind5 = string.Empty;
	public string GoToBeFindAnim5 = string.Empty;
	public string GoToBeFind6 = string.Empty;
	public string GoToBeFindAnim6 = string.Empty;
	public string GoToBeFind7 = string.Empty;
	public string GoToBeFindAnim7 = string.Empty;
	private BoxCollider2D boxCollider2D;
	private Animation TCamAnim;
	public string TCamAnimation = string.Empty;
	private Animation GoToBeFindAnimation;
	private Animation GoToBeFindAnimation1;
	private Animation GoToBeFindAnimation2;
	private Animation GoToBeFindAnimation3;
	private Animation GoToBeFindAnimation4;
	private Animation GoToBeFindAnimation5;
	private Animation GoToBeFindAnimation6;
	private Animation GoToBeFindAnimation7;
	public bool MiddleMission = true;
	public bool MoonAbility;
    private ProjectileFollow1 CameraHolder;
    public bool CameraHolderControl;
    public bool CameraHolderLoseFollow;
    public float DelayCHLF;
	public bool CameraHolderFOV;
    public bool CameraHolderDemoPosition = true;
    public bool RetainCamHFollow;
    public float DelayCHFBack;
    public string LevelName = string.Empty;
    private PauseMenu pauseMenu;
    public bool Huva;
    public bool GetShaky;
    public bool AdDone;
    /// <summary>
    /// Direction for FadeAudio: Out lerps the global listener volume from 1 to 0, In from 0 to 1.
    /// </summary>
    public enum Fade
    {
        In,
        Out
    }

    private void Awake() 
	{
        // These objects are looked up by exact name, so each one must exist in the scene when
        // Awake runs, or the GetComponent call on its result fails.
        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
        pauseMenuAnimator = GameObject.Find("PuaseCanvas").GetComponent<Animator>();
        CameraHolder = GameObject.Find("MainCameraHolder").GetComponent<ProjectileFollow1>();
        playerMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
		RimaAnimator = GameObject.Find("Rima").GetComponent<Animator>();
		RimaAnimationCom = GameObject.Find("Rima").GetComponent<Animation>(); 

		if (HealthUI != null) 
		{
			HUIAnim = HealthUI.GetComponent<Animator>();
		}
		if (ButtonCanvas != null) 
		{
			ButtonAnim = ButtonCanvas.GetComponent<Animator>();
		}
		CamAnimation = Camera.main.GetComponent<Animation>();
		if (TextCam != null) 
		{
			TCamAnim = TextCam.GetComponent<Animation>();
		}
		ThisAudio = this.gameObject.GetComponent<AudioSource>();
		boxCollider2D = this.gameObject.GetComponent<BoxCollider2D>();

		// Each optional target is cached only if an object with that name is found now. Later
		// coroutines play its animation and sound through these cached references.
		if (GameObject.Find (GoToBeFind) != null) 
		{
			GoToBeFindAnimation = GameObject.Find (GoToBeFind).GetComponent<Animation> ();
			if (GoToBeFindAudio == null) 
			{
				GoToBeFindAudio = GameObject.Find (GoToBeFind).GetComponent<AudioSource> ();
			}
		}
		if (GameObject.Find (GoToBeFind1) != null) 
		{
			GoToBeFindAnimation1 = GameObject.Find (GoToBeFind1).GetComponent<Animation> ();
			if (GoToBeFindAudio1 == null) 
			{
				GoToBeFindAudio1 = GameObject.Find (GoToBeFind1).GetComponent<AudioSource> ();
			}
		}
		if (GameObject.Find (GoToBeFind2) != null) 
		{
			GoToBeFindAnimation2 = GameObject.Find (GoToBeFind2).GetComponent<Animation> ();
			if (GoToBeFindAudio2 == null) 
			{
				GoToBeFindAudio2 = GameObject.Find (GoToBeFind2).GetComponent<AudioSource> ();
			}
		}
		if (GameObject.Find (GoToBeFind3) != null) 
		{
			GoToBeFindAnimation3 = GameObject.Find (GoToBeFind3).GetComponent<Animation> ();
			if (GoToBeFindAudio3 == null) 
			{
				GoToBeFindAudio3 = GameObject.Find (GoToBeFind3).GetComponent<AudioSource> ();
			}
		}
		if (GameObject.Find (GoToBeFind4) != null) 
		{
			GoToBeFindAnimation4 = GameObject.Find (GoToBeFind4).GetComponent<Animation> ();
			if (GoToBeFindAudio4 == null) 
			{
				GoToBeFindAudio4 = GameObject.Find (GoToBeFind4).GetComponent<AudioSource> ();
			}
		}
		if (GameObject.Find (GoToBeFind5) != null) 
		{
			GoToBeFindAnimation5 = GameObject.Find (GoToBeFind5).GetComponent<Animation> ();
			if (GoToBeFindAudio5 == null) 
			{
				GoToBeFindAudio5 = GameObject.Find (GoToBeFind5).GetComponent<AudioSource> ();
			}
		}
		if (GameObject.Find (GoToBeFind6) != null) 
		{
			GoToBeFindAnimation6 = GameObject.Find (GoToBeFind6).GetComponent<Animation> ();
			if (GoToBeFindAudio6 == null) 
			{
				GoToBeFindAudio6 = GameObject.Find (GoToBeFind6).GetComponent<AudioSource> ();
			}
		}
		if (GameObject.Find (GoToBeFind7) != null) 
		{
			GoToBeFindAnimation7 = GameObject.Find (GoToBeFind7).GetComponent<Animation> ();
			if (GoToBeFindAudio7 == null) 
			{
				GoToBeFindAudio7 = GameObject.Find (GoToBeFind7).GetComponent<AudioSource> ();
			}
		}
 	}

	/// <summary>
	/// Everything happens in a single call. Every timed effect is a separate coroutine that starts
	/// here at the same moment, so each Delay value is measured from contact, not from the previous
	/// step.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.name == ColObject) 
		{
            // Sets Shake explicitly either way, so each trigger overrides whatever the previous
            // trigger left.
            if(GetShaky)
            {
                CameraHolder.Shake = true;
            }
            if (!GetShaky)
            {
                CameraHolder.Shake = false;
            }
            // Blocks pausing and hides the pause button for the cutscene. Wait re-enables both,
            // but only for MiddleMission triggers.
            if (MiddleMission || EndOfMission)
            {
                pauseMenu.Do = false;
                pauseMenuAnimator.Play("PMPauseHide");
            }
            playerMovement.RimaDemoMove = false;
            if (CameraHolderControl)
            {
                StartCoroutine(CameraHolderController());
            }
            if(RetainCamHFollow)
            {
                StartCoroutine(WaitCamFollowBack());
            }
            if(CameraHolderLoseFollow)
            {
                StartCoroutine(WaitCHLF());
            }
            if (CameraHolderDemoPosition)
            {
                CameraHolder.Demo = true;
            }
            if (MoonAbility)
            {
                playerMovement.MoonGravityCap = true;
            }
            if (NextToBeActived2 != null) 
			{
				NextToBeActived2.SetActive(true);
			}
			StartCoroutine (WaitCamAnim());
			// Disabling this collider stops it from reporting further contacts, so the sequence
			// cannot restart while its coroutines run.
			boxCollider2D.enabled = false;
			playerMovement.Playable = false;
			if(GoToBeDeactivated != null)
			{
				GoToBeDeactivated.SetActive (false);
			}
			if (TCam == true) 
			{	
				if(TextCam != null)
				{
					StartCoroutine (WaitTCam());
				}
			}
			if (NextToBeActived1 != null) 
			{
				NextToBeActived1.SetActive(true);
			}
			if (ThisAudio != null) 
			{
				ThisAudio.enabled = true;
			}
			if (ThisAudio != null) 
			{
				if (!ThisAudio.isPlaying) 
				{
					ThisAudio.Play ();
				}
			}
			if (HUDParticles != null) 
			{
				HUDParticles.SetActive(false);
			}
			if (HUIAnim != null) 
			{
				HUIAnim.SetBool("Active", false);
			}
			// The checks run in order and the last true bool wins. For example, if ActiveAttackB
			// and Active are both on, BCBoolfalse ends as "Active". If none is on, the inspector
			// value stays.
			if (ButtonAnim != null) 
			{
				if(ButtonAnim.GetBool("ActiveLunarTutorial"))
				{
					BCBoolfalse = "ActiveLunarTutorial";
				}
				if(ButtonAnim.GetBool("ActiveAttackB"))
				{
					BCBoolfalse = "ActiveAttackB";
				}
				if(ButtonAnim.GetBool("Active"))
				{
					BCBoolfalse = "Active";
				}
				ButtonAnim.SetBool(BCBoolfalse, false);
			}
			if (AnimatorIdle) 
			{
				StartCoroutine (RimaAnimatorWait());
			}
			if (AnimationCom) 
			{
				StartCoroutine (RimaAnimationWait());
			}
			if (HUDParticles != null) 
			{
				HUDParticles.SetActive(false);
			}
			if (MiddleMission) 
			{
				StartCoroutine (Wait());
			}
			if (EndOfMission == true) 
			{
				StartCoroutine (AchivementUnlockWait());
				StartCoroutine (ShowRewardedAd());
				StartCoroutine (WaitAudio ());

			}
			// These run independently of each other. A delay of 0 still passes the pause check and
			// one WaitForSeconds before acting.
			StartCoroutine (Wait1());
			StartCoroutine (Wait2());
			StartCoroutine (Wait3());
			StartCoroutine (Wait4());
			StartCoroutine (Wait5());
			StartCoroutine (Wait6());
			StartCoroutine (Wait7());
			StartCoroutine (WaitGo6());
			StartCoroutine (WaitGo7());
			StartCoroutine (WaitGo4());
			StartCoroutine (WaitGo5());
			StartCoroutine (WaitDeActive ());
			StartCoroutine (WaitEdgeCol ());
			StartCoroutine (WaitHudP());
		}
	}

	/// <summary>
	/// Hands control back. The pause check happens only before the delay starts, so a pause during
	/// the delay does not push it back.
	/// </summary>
	IEnumerator Wait()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(Delay);
        if (CameraHolderDemoPosition)
        {
            CameraHolder.Demo = false;
        }
        pauseMenu.Do = true;
        // The playerMovement flag is set to the opposite of this trigger's Huva field.
        if (!Huva)
        {
            playerMovement.Huva = true;
        }

        if (Huva)
        {
            playerMovement.Huva = false;
        }
        pauseMenuAnimator.Play("PMPauseDisplay");
        playerMovement.Playable = true;
		if (HUIAnim != null) 
		{
			HUIAnim.SetBool("Active", true);
		}
		if (ButtonAnim != null) 
		{
			ButtonAnim.SetBool(BCBooltrue, true);
		}
		// Switches from legacy Animation back to the Animator and fades to the fixed "RimaIdle"
		// state, not to RimaAnimatorAnim.
		RimaAnimationCom.enabled = false;
		RimaAnimator.enabled = true;
		RimaAnimator.CrossFade ("RimaIdle", 0.05F);
		// Destroying the GameObject also stops its coroutines, so any timer that has not fired by
		// about Delay + 20 seconds after contact never runs.
		Destroy (this.gameObject, 20.0f);
	}

	/// <summary>
	/// Starts the fade 3 seconds before DelayEnd and makes it last 2 seconds. For example, with
	/// DelayEnd 10 the fade runs from 7 to about 9, and the ad coroutine acts at 10.
	/// </summary>
	IEnumerator WaitAudio ()
	{
        yield return new WaitForSeconds(DelayEnd - 3);
        StartCoroutine(FadeAudio(2, Fade.Out));
    }

    IEnumerator Wait1()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(Delay1);
        if (GameObject.Find (GoToBeFind) != null) 
		{
			if (GoToBeFindAnimation != null) 
			{
				GoToBeFindAnimation.CrossFade(GoToBeFindAnim, 0.5f);
			}
			if (GoToBeFindAudio != null) 
			{
				if (!GoToBeFindAudio.isPlaying) 
				{
					GoToBeFindAudio.Play ();
				}
			}
		}
	}
	IEnumerator Wait2()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(Delay2);
		// Unlike the other slots, this one checks the Animation cached in Awake rather than
		// looking the object up again.
		if (GoToBeFindAnimation1 != null) 
		{
			if (GoToBeFindAnimation1 != null) 
			{
				GoToBeFindAnimation1.CrossFade(GoToBeFindAnim1, 0.5f);
			}
			if (GoToBeFindAudio1 != null) 
			{
				if (!GoToBeFindAudio1.isPlaying) 
				{
					GoToBeFindAudio1.Play ();
				}
			}
		}
	}
	IEnumerator Wait3()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(Delay3);
		if (GameObject.Find (GoToBeFind2) != null) 
		{
			if (GoToBeFindAnimation2 != null) 
			{
				GoToBeFindAnimation2.CrossFade(GoToBeFindAnim2, 0.5f);
			}
			// When Go2BoolSound is true, this slot only animates and its sound is skipped. The
			// isPlaying check keeps a sound that is already running from restarting.
			if (!Go2BoolSound)
			{
				if (GoToBeFindAudio2 != null) 
				{
					if (!GoToBeFindAudio2.isPlaying) 
					{
						GoToBeFindAudio2.Play ();
					}
				}
			}
		}
	}
	IEnumerator Wait4()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(Delay4);
		if (GameObject.Find (GoToBeFind3) != null) 
		{
			if (GoToBeFindAnimation3 != null) 
			{
				GoToBeFindAnimation3.CrossFade(GoToBeFindAnim3, 0.5f);
			}
			if (GoToBeFindAudio3 != null) 
			{
				// No isPlaying check here, so a clip that is already playing starts again from the
				// beginning.
				if(GoTo3Audio == false)
				{
					GoToBeFindAudio3.Play ();
				}
			}
		}
	}
	IEnumerator Wait5()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(Delay5);
		if (NextToBeActivedWD != null) 
		{
			NextToBeActivedWD.SetActive(true);
		}
	}
	IEnumerator Wait6()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(Delay6);
		if (NextToBeActivedWD1 != null) 
		{
			NextToBeActivedWD1.SetActive(true);
		}
	}
		
	IEnumerator Wait7()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(Delay7);
		if (NextToBeActivedWD2 != null) 
		{
			NextToBeActivedWD2.SetActive(true);
		}

	}
	IEnumerator WaitHudP()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayHUDParticles);
		if (HUDParticles != null) 
		{
			HUDParticles.SetActive(true);
		}
	}
	IEnumerator WaitGo4()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayGo4);
		if (GameObject.Find (GoToBeFind4) != null) 
		{
			if (GoToBeFindAnimation4 != null) 
			{
				GoToBeFindAnimation4.CrossFade(GoToBeFindAnim4, 0.5f);
			}
			if(GoTo4Audio == false)
			{
				if (GoToBeFindAudio4 != null) 
				{
					GoToBeFindAudio4.Play ();
				}
			}
		}
	}
	IEnumerator WaitGo5()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayGo5);
		if (GameObject.Find (GoToBeFind5) != null) 
		{
			if (GoToBeFindAnimation5 != null) 
			{
				GoToBeFindAnimation5.CrossFade(GoToBeFindAnim5, 0.5f);
			}
			if(GoTo5Audio == false)
			{
				if (GoToBeFindAudio5 != null) 
				{
					GoToBeFindAudio5.Play ();
				}
			}
		}
	}
	IEnumerator WaitGo6()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayGo6);
		if (GameObject.Find (GoToBeFind6) != null) 
		{
			if (GoToBeFindAnimation6 != null) 
			{
				GoToBeFindAnimation6.CrossFade(GoToBeFindAnim6, 0.5f);
			}
			if(GoTo5Audio == false)
			{
				if (GoToBeFindAudio6 != null) 
				{
					GoToBeFindAudio6.Play ();
				}
			}
		}
	}
	IEnumerator WaitGo7()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayGo7);
		if (GameObject.Find (GoToBeFind7) != null) 
		{
			if (GoToBeFindAnimation7 != null) 
			{
				GoToBeFindAnimation7.CrossFade(GoToBeFindAnim7, 0.5f);
			}
			if(GoTo5Audio == false)
			{
				if (GoToBeFindAudio7 != null) 
				{
					GoToBeFindAudio7.Play ();
				}
			}
		}
	}

    /// <summary>
    /// Switches off the camera holder's component so the camera stops following.
    /// CameraHolderController or WaitCamFollowBack can turn it back on later.
    /// </summary>
    IEnumerator WaitCHLF ()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayCHLF);
        CameraHolder.enabled = false;
	}

    /// <summary>
    /// Turns off an optional edge collider on this object half a second after contact.
    /// </summary>
    IEnumerator WaitEdgeCol ()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
		if(this.gameObject.GetComponent<EdgeCollider2D>() != null)
		{
			this.gameObject.GetComponent<EdgeCollider2D>().enabled = false;
		}
	}
	IEnumerator WaitCamAnim()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayCamAnim);
		if (MainCamAnimation) 
		{
			CamAnimation.CrossFade (CamAnim, 0.4f);
		}
	}
	IEnumerator WaitDeActive()
	{
        while (pauseMenu.IsPuased)
        {
			yield return null;
		}
        yield return new WaitForSeconds(DelayDeActive);
		if (NextToBeDectivedWD != null) 
		{
			NextToBeDectivedWD.SetActive(false);
		}
	}
	/// <summary>
	/// Hands the player from legacy Animation to the Animator. The legacy clip is stopped first so
	/// it does not keep posing the model.
	/// </summary>
	IEnumerator RimaAnimatorWait()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayRimaAnimation);
        RimaAnimationCom.Stop();
		RimaAnimationCom.enabled = false;
		RimaAnimator.enabled = true;
		RimaAnimator.CrossFade (RimaAnimatorAnim, 0.1F);
	}
	/// <summary>
	/// The reverse handover: the Animator is turned off before the legacy clip plays, so only one
	/// system drives the model. MoveDisable can also turn off the movement component entirely.
	/// </summary>
	IEnumerator RimaAnimationWait()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayRimaAnimation);
		if (MoveDisable == true) 
		{
			playerMovement.enabled = false;
		}
		RimaAnimator.enabled = false;
		RimaAnimationCom.enabled = true;
		RimaAnimationCom.CrossFade (RimaAnim, 0.5F);
	}
	IEnumerator WaitTCam()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayTCam);
		TCamAnim.CrossFade (TCamAnimation, 1.0f);
	}
	/// <summary>
	/// Runs after the same Delay as Wait. It turns the FOV flag on and clears the Demo position,
	/// and it re-enables following only when the same trigger had turned it off through
	/// CameraHolderLoseFollow.
	/// </summary>
	IEnumerator CameraHolderController ()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(Delay);
        if (CameraHolderFOV)
        {
			CameraHolder.FOV = true;
        }
		if (CameraHolderDemoPosition)
        {
			CameraHolder.Demo = false;
        }
        if(CameraHolderLoseFollow)
        {
            CameraHolder.enabled = true;
        }
	}
	IEnumerator WaitCamFollowBack ()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(DelayCHFBack);
        CameraHolder.enabled = true;
    }
    /// <summary>
    /// Keeps the next-mission canvas up for 8 seconds of scaled time before loading. This is why
    /// every path restores Time.timeScale to 1 before starting it.
    /// </summary>
    IEnumerator WaitLoadGame ()
	{
		yield return new WaitForSeconds(8.0f);
		StartCoroutine (WaitDoLoad ());
	}
	/// <summary>
	/// Starts an asynchronous load of LevelName and yields one frame at a time until the load
	/// reports done.
	/// </summary>
	IEnumerator WaitDoLoad ()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(LevelName);

		while(!async.isDone)
		{
			yield return null;
		}
	}

    /// <summary>
    /// Changes AudioListener.volume, which affects every sound in the game, not just this object.
    /// With timer 2, step is 0.5, so i grows by 0.5 per second of frame time and reaches 1 after
    /// about 2 seconds. Lerp clamps, so the last pass sets the exact end value.
    /// </summary>
    public IEnumerator FadeAudio (float timer, Fade fadeType)
    {
        float start = fadeType == Fade.Out ? 1f : 0f;
        float end = fadeType == Fade.Out ? 0f : 1f;
        float i = 0.0f;
        float step = 1.0f / timer;

        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            AudioListener.volume = Mathf.Lerp(start, end, i);
            // Waits a fraction of a frame's time, which in practice resumes the loop about once
            // per frame.
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }

    /// <summary>
    /// Uses scaled time for DelayEnd. If an ad is ready it is shown and the game is frozen with
    /// timeScale 0, and HandleShowResult continues the flow. Otherwise the next mission is shown at
    /// once.
    /// </summary>
    private IEnumerator ShowRewardedAd ()
	{
        yield return new WaitForSeconds(DelayEnd);
        AdDone = false;
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(options);
            Time.timeScale = 0;
            AdDone = true;
        }
        // AdDone is true only when Show was called above, so this branch runs only when no ad was
        // started.
        if (Advertisement.isShowing == false && AdDone == false)
        {
            Time.timeScale =1;
            NextMissionCanvas.SetActive(true);
            StartCoroutine(WaitLoadGame ());
        }
    }

    /// <summary>
    /// Finished, Skipped and Failed all lead to the same result: time is unfrozen, the next-mission
    /// canvas is shown and the level load begins.
    /// </summary>
    private void HandleShowResult (ShowResult result)
	{
        switch (result) 
		{
		case ShowResult.Finished:
                Time.timeScale = 1;
                NextMissionCanvas.SetActive(true);
                StartCoroutine(WaitLoadGame ());
			break;

		case ShowResult.Skipped:
                Time.timeScale = 1;
                NextMissionCanvas.SetActive(true);
                StartCoroutine(WaitLoadGame ());
			break;

		case ShowResult.Failed:
                Time.timeScale = 1;
                NextMissionCanvas.SetActive(true);
                StartCoroutine(WaitLoadGame ());
			break;
		}
	}

	private void AchivementUnlock1()
	{
		// Reports 100 percent progress only for a signed-in local user. The callback ignores
		// whether the report worked.
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f, (bool success) => 
				{
				});
		}
	}
	private void AchivementUnlock2()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_2", 100.0f, (bool success) => 
				{
				});
		}
	}
	private void AchivementUnlock3()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_3", 100.0f, (bool success) => 
				{
				});
		}
	}
	private void AchivementUnlock4()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0f, (bool success) => 
				{
				});
		}
	}

	private void AchivementUnlock5()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0f, (bool success) => 
				{
				});
		}
	}

	/// <summary>
	/// Waits DelayEnd + 1 seconds of scaled time. If an ad froze time at DelayEnd, this waits until
	/// the ad ends and timeScale is back to 1.
	/// </summary>
	private IEnumerator AchivementUnlockWait ()
	{
		yield return new WaitForSeconds(DelayEnd + 1);
		// Compares the current level name from GameControl with specific level names. Each match
		// reports one achievement, and a level with no match reports nothing.
		if (GameControl.control.LevelName == "IntroScene.1")
		{
			AchivementUnlock1();
		}
		if (GameControl.control.LevelName == "Mission 2nd.4")
		{
			AchivementUnlock2();
		}
		if (GameControl.control.LevelName == "Mission 3rd.5")
        {
			AchivementUnlock3();
		}
		if (GameControl.control.LevelName == "Mission 4th.4")
        {
			AchivementUnlock4();
		}
		if (GameControl.control.LevelName == "Mission 5th.4")
        {
			AchivementUnlock5();
		}
	}
}
