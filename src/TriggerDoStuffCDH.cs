/*
 * Runs a timed scripted sequence when a GameObject whose name equals GameObjectTarget enters this
 * object's trigger. Awake caches components from inspector-assigned objects and from scene objects
 * found by name. OnTriggerEnter then does the immediate work and starts a set of coroutines, each
 * waiting its own delay before switching objects on or off, playing animations or audio, or moving
 * the camera. Each scene coroutine first spins while pauseMenu.IsPuased is true, so its delay
 * starts only once the game is unpaused. With Completed set, player input and the pause menu are
 * held back until Wait1 restores them; with EndOfMission set, a separate chain fades audio, tries
 * a rewarded ad, reports achievements and loads LevelName.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class TriggerDoStuffCDH : MonoBehaviour {

	//this is for when the rima enters the box collider the thing it is attached to will activiate animation and set the next gameobject to be actiavated

    public string GameObjectTarget;
    /// <summary>
    /// anim, anim1 and animStop are clip names used on GameObjectToPlayAnim, GameObjectToPlayAnim1
    /// and GameObjectToStopAnim respectively.
    /// </summary>
    public string anim;
    public string anim1;
    public string animStop;
    /// <summary>
    /// Clip on the main camera's Animation, cross-faded by WaitCam after CamAnimDelay seconds when
    /// Cam is true.
    /// </summary>
    public string CamAnim = string.Empty;
    public float CamAnimDelay;
    public UnityEngine.GameObject GameObjectToPlayAnim;
    public UnityEngine.GameObject GameObjectToPlayAnim1;
    public UnityEngine.GameObject GameObjectToStopAnim;
    public string ThisAnim = string.Empty;
    public string NextToBeActivated1Anim = string.Empty;
    /// <summary>
    /// Its BoxCollider, AudioSource and Animation are cached in Awake; Wait enables the collider
    /// before activating the object.
    /// </summary>
    public UnityEngine.GameObject NextToBeActivated;
    /// <summary>
    /// Gates playback of the AudioSource cached from NextToBeActivated inside Wait.
    /// </summary>
    public bool NTBASound;
    public UnityEngine.GameObject NextToBeActivated1;
    public UnityEngine.GameObject NextToBeActivated2;
    public UnityEngine.GameObject NextToBeActivatedWithDelay;
    public UnityEngine.GameObject NextToDeActivatedWithDelay;
    public UnityEngine.GameObject NextToBeActivatedWithDelay1;
    private AudioSource GameObjectToPlayAnimAudio;
    private AudioSource GameObjectToPlayAnimAudio1;
    private AudioSource GameObjectToStopAnimAudio;
    private AudioSource ThisAudio;
    private AudioSource NTBAAudio;
    private AudioSource NextToBeActivatedWithDelayAudio;
    private AudioSource NextToBeActivatedWithDelayAudio1;
    public UnityEngine.GameObject GoToBeDeactivated;
    public UnityEngine.GameObject GoToBeDeactivated1;
    public UnityEngine.GameObject GoToBeDeactivated2;
    /// <summary>
    /// When true, Awake also caches the player and the HUD and button animators, and each entry
    /// locks player input until Wait1 unlocks it after Delay1 seconds.
    /// </summary>
    public bool Completed;
    public bool Cam;
    public float Delay1;
    public UnityEngine.GameObject HUDParticles;
    public float DelayHUDParticles;
    public UnityEngine.GameObject NTBActivatedDelay;
    public float Delay = 1f;
    /// <summary>
    /// Each delay drives one coroutine: DGOActive drives WaitGo, DGODeActive drives WaitGoDeAcTive,
    /// DGOActive1 drives WaitGo1 and DGOActive3 drives WaitNTBActivated.
    /// </summary>
    public float DGOActive = 1f;
    public float DGOActive3;
    public float DGODeActive = 1f;
    public float DGOActive1 = 1f;
    public float DGOToPlayAnim;
    public float DGO1ToPlayAnim;
    public float DGOToStopAnim;
    private Animator HUIAnim;
    private Animator ButtonAnim;
    private Animator InitiationCanvasAnim;
    private Animator GoToGetAnimatorCo;
    private Animator pauseMenuAnimator;
    private Animator RimaAnim;
    public UnityEngine.GameObject HealthUI;
    public UnityEngine.GameObject ButtonCanvas;
    private RimaMovement playerMovement;
    /// <summary>
    /// When false, entry also plays the camera and initiation-button fade-outs and disables this
    /// BoxCollider, so the trigger fires once. When true, the collider stays on and every entry by
    /// the target reruns the whole sequence.
    /// </summary>
    public bool BCol;
    /// <summary>
    /// Animator bool on ButtonCanvas that is cleared on completion. OnTriggerEnter overwrites it
    /// with whichever of three known bools is set, so the stored value is used only when none of
    /// them is true.
    /// </summary>
    public string BCBoolFalse = "Active";
    public string CamAnimationFadeOut = "PressIntiationButtonFadOut";
    public bool SoundForGoToPlayAnim;
    public bool SoundForGoToPlayAnim1;
    public Camera cam;
    private Animation Cam1Anim;
    private Animation CamAnimation;
    private Animation ThisAnimCo;
    private Animation NTBAAnimCo;
    private Animation GameObjectToPlayAnimCo;
    private Animation GameObjectToPlayAnimCo1;
    public bool Cam2ndAnim;
    public float Cam2ndAnimDelay;
    public string Cam2ndAnimation = string.Empty;
    public bool CamFade;
    public string CamBlacFadeAnim = "CamBlackFadeAnim";
    private ProjectileFollow1 CameraHolder;
    public bool RimaAnimator;
    public float RimaAnimDelay;
    public string RimaAnimName = string.Empty;
    public bool RimaBulbJumpCap;
    public bool RimaPowerJumpCap;
    public string CamAnimQue = string.Empty;
    public UnityEngine.GameObject GoToGetAnimator;
    public float DelayGoToGetAnimator;
    private BoxCollider ThisBox;
    private BoxCollider NextToBeActivatedBox;
    public string CamBlackFadeOutAnim = "CamBlackFadeOutAnim";
    /// <summary>
    /// With the default 25, WaitFadeOut plays the black fade-out 27.7 seconds after an unpaused
    /// entry.
    /// </summary>
    public float DelayFadeOut = 25f;
    /// <summary>
    /// Lets WaitCam set CameraHolder.Demo to true and Wait1 set it back to false.
    /// </summary>
    public bool CameraHolderDemoPosition = true;
    public bool MainCameraHolderFollow = true;
    public string LevelName = string.Empty;
    public bool FlipRight;
    public bool FlipLeft;
    public float DelayRimaFlip;
    private RimaMovement rimaMovement;
    private PauseMenu pauseMenu;
    public bool GetShaky;
    private ProjectileFollow1 projectileFollow;
    public bool EndOfMission;
    public UnityEngine.GameObject NextMissionCanvas;
    /// <summary>
    /// Base of the end-of-mission timeline: audio fades at DelayEnd, the ad is tried at DelayEnd +
    /// 3 and achievements at DelayEnd + 4. With DelayEnd 5 these fall 5, 8 and 9 seconds after
    /// entry.
    /// </summary>
    public float DelayEnd;
    /// <summary>
    /// Set true once an ad has been shown, so ShowRewardedAd leaves the continuation to
    /// HandleShowResult.
    /// </summary>
    public bool AdDone;

    private void Awake()
    {
        // Every instance builds and installs the Play Games client configuration in its own Awake,
        // requesting email, a server auth code and an ID token.
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration
        .Builder()
        .RequestEmail()
        .RequestServerAuthCode(false)
        .RequestIdToken()
        .Build();
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);

        // The GameObject.Find lookups in this method need objects named MainCameraHolder, Rima,
        // PuaseCanvas and InitiationCanvas in the scene. GetComponent is called directly on each
        // result, so a missing one throws a NullReferenceException here.
        projectileFollow = GameObject.Find("MainCameraHolder").GetComponent<ProjectileFollow1>();
        rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();

        // Optional slots are checked before GetComponent, so an unassigned slot leaves its cache
        // null, and the coroutines test that cache again before use.
        if (NextToBeActivated && NextToBeActivated.GetComponent<BoxCollider>())
        {
            NextToBeActivatedBox = NextToBeActivated.GetComponent<BoxCollider>();
        }

        if (NextToBeActivatedWithDelay && NextToBeActivatedWithDelay.GetComponent<AudioSource>())
        {
            NextToBeActivatedWithDelayAudio = NextToBeActivatedWithDelay.GetComponent<AudioSource>();
        }

        if (NextToBeActivatedWithDelay1 && NextToBeActivatedWithDelay1.GetComponent<AudioSource>())
        {
            NextToBeActivatedWithDelayAudio1 = NextToBeActivatedWithDelay1.GetComponent<AudioSource>();
        }

        if (GameObjectToPlayAnim)
        {
            GameObjectToPlayAnimCo = GameObjectToPlayAnim.GetComponent<Animation>();
        }

        if (GameObjectToPlayAnim1)
        {
            GameObjectToPlayAnimCo1 = GameObjectToPlayAnim1.GetComponent<Animation>();
        }

        if (NextToBeActivated && NextToBeActivated.GetComponent<AudioSource>())
        {
            NTBAAudio = NextToBeActivated.GetComponent<AudioSource>();
        }

        if (NextToBeActivated && NextToBeActivated.GetComponent<Animation>())
        {
            NTBAAnimCo = NextToBeActivated.GetComponent<Animation>();
        }

        if (gameObject.GetComponent<AudioSource>())
        {
            ThisAudio = GetComponent<AudioSource>();
        }

        if (gameObject.GetComponent<Animation>())
        {
            ThisAnimCo = GetComponent<Animation>();
        }

        // Not null-checked; OnTriggerEnter disables it when BCol is false, so that path needs a
        // BoxCollider on this object.
        ThisBox = GetComponent<BoxCollider>();

        pauseMenuAnimator = GameObject.Find("PuaseCanvas").GetComponent<Animator>();
        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();

        if (GoToGetAnimator)
        {
            GoToGetAnimatorCo = GoToGetAnimator.GetComponent<Animator>();
        }

        InitiationCanvasAnim = GameObject.Find("InitiationCanvas").GetComponent<Animator>();
        RimaAnim = GameObject.Find("Rima").GetComponent<Animator>();

        CameraHolder = GameObject.Find("MainCameraHolder").GetComponent<ProjectileFollow1>();


        if (GameObjectToPlayAnim)
        {
            GameObjectToPlayAnimAudio = GameObjectToPlayAnim.GetComponent<AudioSource>();
        }

        if (GameObjectToPlayAnim1)
        {
            GameObjectToPlayAnimAudio1 = GameObjectToPlayAnim1.GetComponent<AudioSource>();
        }

        if (GameObjectToStopAnim)
        {
            GameObjectToStopAnimAudio = GameObjectToStopAnim.GetComponent<AudioSource>();
        }

        // cam must be assigned. Its Animation is read without a check and is used for the fade-out
        // when BCol is false and by WaitCam2ndAnim.
        Cam1Anim = cam.GetComponent<Animation>();
        // Player movement and the HUD and button animators are cached only for Completed triggers,
        // matching the only paths that read them: the Completed block and Wait1.
        if (Completed)
        {
            playerMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();

            if (HealthUI)
            {
                HUIAnim = HealthUI.GetComponent<Animator>();
            }

            if (ButtonCanvas)
            {
                ButtonAnim = ButtonCanvas.GetComponent<Animator>();
            }
        }

        // Needs a camera tagged MainCamera; CamFade, WaitCam, WaitFade and WaitFadeOut play clips
        // on its Animation.
        CamAnimation = Camera.main.GetComponent<Animation>();
    }

    /// <summary>
    /// Immediate effects happen inside this call, while delayed ones go to coroutines started in
    /// the same frame, so every delay counts from this entry rather than from the others.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.name == GameObjectTarget)
        {

            // These end-of-mission coroutines do not wait on the pause flag; each runs on a fixed
            // offset from DelayEnd.
            if (EndOfMission == true)
            {
                StartCoroutine(AchivementUnlockWait());
                StartCoroutine(ShowRewardedAd());
                
                StartCoroutine(WaitAudio());
            }

            if (GetShaky == true)
            {
                projectileFollow.Shake = true;
            }

            if (BCol == false)
            {
                Cam1Anim.Play(CamAnimationFadeOut);
                InitiationCanvasAnim.Play("InitiationButtonFadeOut");
            }

            if (MainCameraHolderFollow == false)
            {
                StartCoroutine(WaitMainCameraHolderFollow());
            }

            if (GoToGetAnimator)
            {
                StartCoroutine(WaitGoGetAnimator());
            }

            // Started unconditionally; each coroutine null-checks its own target after its delay,
            // so an unassigned slot makes it end with no effect.
            StartCoroutine(Wait());

            StartCoroutine(WaitGo());

            StartCoroutine(WaitGoDeAcTive());

            StartCoroutine(WaitGo1());

            StartCoroutine(WaitGoToPlayAnim());

            StartCoroutine(WaitGoToPlayAnim1());

            StartCoroutine(WaitGoToStopAnim());

            StartCoroutine(WaitNTBActivated());

            StartCoroutine(WaitHudP());

            StartCoroutine(WaitRimaFlip());

            if (RimaAnimator == true)
            {
                StartCoroutine(WaitRimaAnim());
            }

            // Hidden now and shown again by WaitHudP after DelayHUDParticles.
            if (HUDParticles)
            {
                HUDParticles.SetActive(false);
            }

            if (Cam2ndAnim == true)
            {
                StartCoroutine(WaitCam2ndAnim());
            }

            if (ThisAnimCo)
            {
                ThisAnimCo.Play(ThisAnim);
            }

            if (ThisAudio && ThisAudio.enabled == true)
            {
                ThisAudio.Play();
            }

            // Disabling the collider stops further OnTriggerEnter calls; the coroutines already
            // started keep running.
            if (BCol == false)
            {
                ThisBox.enabled = false;
            }

            if (GoToBeDeactivated)
            {
                GoToBeDeactivated.SetActive(false);
            }

            if (GoToBeDeactivated1)
            {
                GoToBeDeactivated1.SetActive(false);
            }

            if (GoToBeDeactivated2)
            {
                GoToBeDeactivated2.SetActive(false);
            }

            if (Cam == true)
            {
                StartCoroutine(WaitCam());
            }

            
            // Black fade now, the CamAnimQue clip 2.5 seconds later, then the fade-out after
            // DelayFadeOut + 2.7 seconds.
            if (CamFade == true)
            {
                CamAnimation.Play(CamBlacFadeAnim);
                StartCoroutine(WaitFade());
                StartCoroutine(WaitFadeOut());
            }

            // Freezes the player and hides the pause menu for the scripted moment; Wait1 reverses
            // each of these steps after Delay1.
            if (Completed == true)
            {
                pauseMenu.Do = false;
                pauseMenuAnimator.Play("PMPauseHide");

               
                if (HUIAnim)
                {
                    HUIAnim.ResetTrigger("Active");
                }

                // When several bools are true the later check wins, so Active beats ActiveAttackB,
                // which beats ActiveLunarTutorial. The chosen bool is then set to false.
                if (ButtonAnim)
                {
                    if (ButtonAnim.GetBool("ActiveLunarTutorial"))
                    {
                        BCBoolFalse = "ActiveLunarTutorial";
                    }

                    if (ButtonAnim.GetBool("ActiveAttackB"))
                    {
                        BCBoolFalse = "ActiveAttackB";
                    }

                    if (ButtonAnim.GetBool("Active"))
                    {
                        BCBoolFalse = "Active";
                    }

                    ButtonAnim.SetBool(BCBoolFalse, false);
                }
               
                playerMovement.Playable = false;

                StartCoroutine(Wait1());
            }
        }
    }

    /// <summary>
    /// Activates the NextToBeActivated group after Delay. As in every coroutine here, the pause
    /// check runs only before the delay, so pausing once the wait has begun does not restart it.
    /// </summary>
    IEnumerator Wait()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(Delay);
        // The collider is enabled before activation so the next trigger is live as soon as its
        // object appears.
        if (NextToBeActivated && NextToBeActivatedBox)
        {
            NextToBeActivatedBox.enabled = true;
        }

        if (NextToBeActivated)
        {
            NextToBeActivated.SetActive(true);
        }

        if (NextToBeActivated2)
        {
            NextToBeActivated2.SetActive(true);
        }

        // The audio and animation played in this branch are those cached from NextToBeActivated,
        // not NextToBeActivated1, and they run only when NextToBeActivated1 is assigned.
        if (NextToBeActivated1)
        {
            NextToBeActivated1.SetActive(true);

            if (NTBAAudio && NTBASound == true)
            {
                NTBAAudio.Play();
            }

            if (NTBAAnimCo)
            {
                NTBAAnimCo.Play(NextToBeActivated1Anim);
            }
        }

    }

    /// <summary>
    /// Restores the pause menu, idle pose, HUD and button triggers and player input. It optionally
    /// grants jump abilities, then schedules this trigger's destruction.
    /// </summary>
    IEnumerator Wait1()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(Delay1);
        pauseMenu.Do = true;
        pauseMenuAnimator.Play("PMPauseDisplay");
        RimaAnim.CrossFade("RimaIdle", 0.1f);

        if (RimaBulbJumpCap == true)
        {
            playerMovement.BulbBoostCap = true;
        }

        if (RimaPowerJumpCap == true)
        {
            playerMovement.PowerJumpCap = true;
        }

        if (HUIAnim)
        {
            HUIAnim.SetTrigger("Active");
        }

        if (ButtonAnim)
        {
            ButtonAnim.SetTrigger("Active");
        }

        playerMovement.Playable = true;

        if (CameraHolderDemoPosition == true)
        {
            CameraHolder.Demo = false;
        }

        // Scheduled at least 20 seconds out and no earlier than DelayFadeOut + 2.7, so pause time
        // aside, WaitFadeOut still gets to run. With DelayFadeOut 25 the object is destroyed 27.7
        // seconds after this point.
        Destroy(gameObject, Mathf.Max(20, DelayFadeOut + 2.7f));

    }

    IEnumerator WaitGo()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DGOActive);
        if (NextToBeActivatedWithDelay)
        {
            NextToBeActivatedWithDelay.SetActive(true);

            if (NextToBeActivatedWithDelayAudio)
            {
                NextToBeActivatedWithDelayAudio.Play();
            }
        }

    }

    IEnumerator WaitGoDeAcTive()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DGODeActive);
        if (NextToDeActivatedWithDelay)
        {
            NextToDeActivatedWithDelay.SetActive(false);
        }

    }

    IEnumerator WaitGo1()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DGOActive1);
        if (NextToBeActivatedWithDelay1)
        {
            NextToBeActivatedWithDelay1.SetActive(true);

            if (NextToBeActivatedWithDelayAudio1 && NextToBeActivatedWithDelayAudio1.enabled == true)
            {
                NextToBeActivatedWithDelayAudio1.Play();
            }
        }
    }

    IEnumerator WaitGoToPlayAnim()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DGOToPlayAnim);
        if (GameObjectToPlayAnim)
        {
            if (GameObjectToPlayAnimCo)
            {
                GameObjectToPlayAnimCo.Play(anim);
            }

            // Plays only when SoundForGoToPlayAnim is false and the AudioSource is enabled.
            if (GameObjectToPlayAnimAudio && !SoundForGoToPlayAnim && GameObjectToPlayAnimAudio.enabled == true)
            {
                GameObjectToPlayAnimAudio.Play();
            }
        }

    }

    IEnumerator WaitGoToPlayAnim1()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DGO1ToPlayAnim);
        if (GameObjectToPlayAnim1)
        {
            if (GameObjectToPlayAnimCo1)
            {
                GameObjectToPlayAnimCo1.Play(anim1);
            }

            // Unlike WaitGoToPlayAnim, this does not test whether the AudioSource is enabled;
            // SoundForGoToPlayAnim1 being true suppresses the sound.
            if (GameObjectToPlayAnimAudio1 && !SoundForGoToPlayAnim1)
            {
                GameObjectToPlayAnimAudio1.Play();
            }
        }

    }

    IEnumerator WaitGoToStopAnim()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DGOToStopAnim);
        if (GameObjectToStopAnim)
        {
            // Stop(animStop) stops only the named clip on that object's Animation.
            if (GameObjectToStopAnim.GetComponent<Animation>())
            {
                GameObjectToStopAnim.GetComponent<Animation>().Stop(animStop);
            }

            if (GameObjectToStopAnimAudio)
            {
                GameObjectToStopAnimAudio.Stop();
            }

        }

    }

    IEnumerator WaitHudP()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DelayHUDParticles);
        if (HUDParticles)
        {
            HUDParticles.SetActive(true);
        }

    }

    IEnumerator WaitNTBActivated()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DGOActive3);
        if (NTBActivatedDelay)
        {
            NTBActivatedDelay.SetActive(true);
        }

    }

    IEnumerator WaitFade()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(2.5f);
        // Fixed 2.5-second offset after the black fade started in OnTriggerEnter.
        CamAnimation.CrossFade(CamAnimQue, 0.2f);
    }

    IEnumerator WaitFadeOut()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DelayFadeOut + 2.7f);
        CamAnimation.Play(CamBlackFadeOutAnim);
    }

    IEnumerator WaitCam2ndAnim()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(Cam2ndAnimDelay);

        Cam1Anim.CrossFade(Cam2ndAnimation, 0.2f);

    }

    IEnumerator WaitRimaAnim()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(RimaAnimDelay);

        RimaAnim.CrossFade(RimaAnimName, 0.1f);

    }

    IEnumerator WaitGoGetAnimator()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DelayGoToGetAnimator);
        // Started only when GoToGetAnimator is assigned, but the cached Animator is not checked,
        // so that object needs an Animator component.
        GoToGetAnimatorCo.enabled = true;
    }

    IEnumerator WaitMainCameraHolderFollow()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        // Fixed three seconds, after which the camera holder's ProjectileFollow1 component is
        // disabled.
        yield return new WaitForSeconds(3);
        CameraHolder.enabled = false;
    }

    IEnumerator WaitCam()
    {
        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(CamAnimDelay);
        // Cross-fades over one second. CameraHolder.Demo then stays true until something clears
        // it; in this class only Wait1 does, and only for Completed triggers.
        CamAnimation.CrossFade(CamAnim, 1);

        if (CameraHolderDemoPosition == true)
        {
            CameraHolder.Demo = true;
        }

    }

    IEnumerator WaitRimaFlip()
    {

        while (pauseMenu.IsPuased == true)
            yield return null;
        yield return new WaitForSeconds(DelayRimaFlip);
        // Each flag flips only when Rima faces the other way, so a trigger whose wanted direction
        // already matches does nothing.
        if (FlipRight == true && rimaMovement.facingRight == false)
        {
            rimaMovement.Flip();
        }

        if (FlipLeft == true && rimaMovement.facingRight == true)
        {
            rimaMovement.Flip();
        }


    }

    /// <summary>
    /// Two-second fade of the global listener volume to zero, starting DelayEnd seconds after
    /// entry.
    /// </summary>
    IEnumerator WaitAudio()
    {
        yield return new WaitForSeconds(DelayEnd);
        StartCoroutine(FadeAudio(2, Fade.Out));
    }

    /// <summary>
    /// The 8-second wait runs on scaled time, so it relies on the ad path having restored
    /// Time.timeScale to 1 before starting it.
    /// </summary>
    IEnumerator WaitLoadGame()
    {
        yield return new WaitForSeconds(8);
        StartCoroutine(WaitDoLoad());
    }

    IEnumerator WaitDoLoad()
    {
        // The loop only keeps the coroutine alive until loading finishes; nothing runs afterwards.
        AsyncOperation async = SceneManager.LoadSceneAsync(LevelName);
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// i grows by deltaTime / timer each step, and the volume is Lerp-ed from start to end. With
    /// timer 2 at 60 frames per second, i gains about 0.0083 per step and passes 1 after roughly
    /// 120 steps. Lerp clamps the final overshoot to the end value.
    /// </summary>
    public IEnumerator FadeAudio(float timer, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0 : 1;
        float end = fadeType == Fade.In ? 1f : 0;

        float i = 0;
        float step = 1f / timer;

        while (i <= 1)
        {
            i += step * Time.deltaTime;
            AudioListener.volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }

    public enum Fade { In, Out }

    /// <summary>
    /// Time.timeScale is set to 0 while the ad shows and restored in HandleShowResult. If no ad is
    /// ready, the next branch continues straight to the next-mission canvas and the scene load.
    /// </summary>
    IEnumerator ShowRewardedAd()
    {
        yield return new WaitForSeconds(DelayEnd + 3f);

        AdDone = false;

        if (Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(options);
            Time.timeScale = 0f;
            AdDone = true;
        }

        // Taken only when this call showed no ad and none is showing; the shown-ad case is left to
        // HandleShowResult.
        if (!Advertisement.isShowing && AdDone == false)
        {
            Time.timeScale = 1f;
            NextMissionCanvas.SetActive(true);
            StartCoroutine(WaitLoadGame());
        }

    }

    /// <summary>
    /// Finished, skipped and failed ads lead to the same outcome: normal time scale, the
    /// next-mission canvas and the delayed scene load.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Time.timeScale = 1f;
                NextMissionCanvas.SetActive(true);
                StartCoroutine(WaitLoadGame());
                break;
            case ShowResult.Skipped:
                Time.timeScale = 1f;
                NextMissionCanvas.SetActive(true);
                StartCoroutine(WaitLoadGame());
                break;
            case ShowResult.Failed:

                Time.timeScale = 1f;
                NextMissionCanvas.SetActive(true);
                StartCoroutine(WaitLoadGame());
                break;
        }
    }

    /// <summary>
    /// Each AchivementUnlock method reports progress 100 for one fixed ID, only when the local user
    /// is authenticated, and ignores the success flag passed to its callback.
    /// </summary>
    private void AchivementUnlock1()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_1", 100.0f, (bool success) => {
            });
        }
    }

    private void AchivementUnlock2()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_2", 100.0f, (bool success) => {
            });
        }
    }

    private void AchivementUnlock3()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_3", 100.0f, (bool success) => {
            });
        }
    }

    private void AchivementUnlock4()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_4", 100.0f, (bool success) => {
            });
        }
    }

    private void AchivementUnlock5()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_5", 100.0f, (bool success) => {
            });
        }
    }

    /// <summary>
    /// Compares the level name held by GameControl.control, not this component's LevelName, with
    /// five distinct fixed names. At most one can match, so at most one achievement is reported per
    /// call.
    /// </summary>
    IEnumerator AchivementUnlockWait()
    {
        yield return new WaitForSeconds(DelayEnd + 4f);

        if(GameControl.control.LevelName == "IntroScene.1")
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
