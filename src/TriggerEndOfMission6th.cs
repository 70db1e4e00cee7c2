/*
 * Runs a mission-ending cutscene once an object named ColObject enters the trigger.
 * OnTriggerEnter2D moves the camera, turns off this trigger's collider and hands the player "Rima"
 * from Animator control to a legacy Animation clip. It also starts four coroutines, each waiting
 * on its own delay to play a sound or clip. Finally it passes LevelName and DelayForMission to
 * LoadLevelDelayed.Load. Start must run first, because playerMovement and CamAnimation are cached
 * there.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class TriggerEndOfMission6th : MonoBehaviour
{
	public string CamAnim = string.Empty;
	public string ColObject = "Rima";
	public string RimaAnim = string.Empty;
	public string ThisAnim = string.Empty;
	public string GoWithSoundOrAnimAnim = string.Empty;
	public float Delay = 10.0f;
    public float DelayForMission = 27f;
	public float DelayThisAudio;
    public string LevelName = string.Empty;
    public string AnimGo1ToGetAnimSoundVolOut = string.Empty;
    public float Delay2 = 25f;
    public string AnimGo2ToGetAnimSoundVolOut = string.Empty;
    public float Delay3 = 25f;
	public bool ThisAnimBool;
	public bool Health = true;
    public GameObject GroundCheck;
    public GameObject AnimeCam;
	public GameObject HUDParticles;
	public GameObject GoToSetActive;
	public GameObject GODeactive;
	private PlayerMovement playerMovement;
	private Animator HUIAnim;
	private Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject GoWithSoundOrAnim;
	public GameObject ButtonCanvas;
	public GameObject Go1ToGetAnimSoundVolOut;
    public GameObject Go2ToGetAnimSoundVolOut;
	private Animation CamAnimation;
	
	void Start()
	{
		// Looks up the literal name "Rima" rather than ColObject, so a GameObject with that name
		// must exist when Start runs.
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		if (HealthUI != null)
		HUIAnim = HealthUI.GetComponent<Animator> ();
		if (ButtonCanvas != null)
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
		CamAnimation = Camera.main.GetComponent<Animation>();
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.name == ColObject)
			   {
				// Crossfades over one second from whatever the main camera's Animation is playing
				// into CamAnim.
				CamAnimation.CrossFade (CamAnim, 1.0f);
				// Turning off the collider stops later contacts from restarting the cutscene, the
				// coroutines and the level load.
				GetComponent<BoxCollider2D>().enabled=false;
				// This if has no braces, so Health only gates the HUDParticles line below it, and
				// the following lines run either way.
				if (Health)
				if(HUDParticles != null){HUDParticles.SetActive (false);}
				if(GoToSetActive != null){GoToSetActive.SetActive (true);}
				if (GetComponent<Animation>()!= null && ThisAnimBool)
			           {
					GetComponent<Animation>().Play(ThisAnim);
						}
				if (GODeactive != null) {GODeactive.SetActive (false);}
				// The four coroutines start together and do not wait on one another. For example,
				// with Delay 10 and Delay2 25, Wait plays at 10 s and Wait2 at 25 s, while the
				// scene load is set for DelayForMission, 27 s by default.
				StartCoroutine (Wait1 ());
				StartCoroutine (Wait ());
				StartCoroutine (Wait2 ());
				StartCoroutine (Wait3 ());
				if (HUIAnim != null)
				HUIAnim.ResetTrigger ("Active");
				if (ButtonAnim != null)
				ButtonAnim.ResetTrigger ("Active");
				// The Animator is turned off and the legacy Animation turned on, so RimaAnim can
				// play without the state machine overriding it.
				GameObject.Find ("Rima").GetComponent<Animator> ().enabled = false;
				playerMovement.enabled = false;
				GameObject.Find ("Rima").GetComponent<Animation> ().enabled = true;
				GameObject.Find ("Rima").GetComponent<Animation> ().Play (RimaAnim);
				// GroundCheck and AnimeCam are used without a null check and must each carry an
				// AudioSource.
				GroundCheck.GetComponent<AudioSource> ().enabled = false;
				AnimeCam.GetComponent<AudioSource> ().enabled = false;
				playerMovement.grounded = false;
                LoadLevelDelayed.Load (LevelName, DelayForMission);
				}
		
		
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds (Delay);
		// Both plays sit inside this null check, and each one runs only if its own component
		// exists.
		if(GoWithSoundOrAnim != null){
		if (GoWithSoundOrAnim.GetComponent<AudioSource>() != null)
						
				GoWithSoundOrAnim.GetComponent<AudioSource>().Play ();
				if (GoWithSoundOrAnim.GetComponent<Animation>()!= null)
						
				GoWithSoundOrAnim.GetComponent<Animation>().Play (GoWithSoundOrAnimAnim);}
	}
	IEnumerator Wait1()
	{
		yield return new WaitForSeconds (DelayThisAudio);
		if (gameObject.GetComponent<AudioSource>() != null)
			
			gameObject.GetComponent<AudioSource>().Play ();
	}
    /// <summary>
    /// Wait2 and Wait3 work the same way, each with its own object, clip name and delay.
    /// </summary>
    IEnumerator Wait2()
    {
        yield return new WaitForSeconds(Delay2);
        if(Go1ToGetAnimSoundVolOut != null)
        if (Go1ToGetAnimSoundVolOut.GetComponent<Animation>() != null)
            
            Go1ToGetAnimSoundVolOut.GetComponent<Animation>().Play(AnimGo1ToGetAnimSoundVolOut);
    }
    IEnumerator Wait3()
    {
        yield return new WaitForSeconds(Delay3);
        if(Go2ToGetAnimSoundVolOut != null)
        if (Go2ToGetAnimSoundVolOut.GetComponent<Animation>() != null)

            Go2ToGetAnimSoundVolOut.GetComponent<Animation>().Play(AnimGo2ToGetAnimSoundVolOut);
    }
    }
