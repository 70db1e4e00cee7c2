/*
 * Drives the title screen: it activates Google Play Games, applies the player's saved options, and
 * turns button presses into camera and button-canvas animations that end in loading a scene or
 * quitting. Saved state lives in GameControl.control, which is loaded in Start and written back
 * only when Back is pressed. Most handlers act only while the Do flag is set and then clear it,
 * and WaitDo sets it again 1.9 seconds later. The paths that start a load or quit never restart
 * WaitDo, so later presses stay ignored. Scene loads run in coroutines that report LoadProgress,
 * which Update uses to start a one-time fade to black.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Camera whose Animation clips stage each menu transition; Start also forces HDR on for it.
	/// </summary>
	public Camera TCam;
    private Animation TCamAnimCo;
    public GameObject ButtonCanvas;
    private Animator BCAnim;
    /// <summary>
    /// Set once ExitYes starts the volume fade, so a second fade is never started.
    /// </summary>
    public bool AuidoFadeDone;
    /// <summary>
    /// Lets FirstTouch run; WaitFirstTouch sets it after 30 seconds and FirstTouch clears it, so
    /// the prompt reacts at most once.
    /// </summary>
    private bool FirstTouchDo = false;
    public GameObject SoundClick;
    private AudioSource SoundClickAudio;
    enum Fade { In, Out };
    /// <summary>
    /// When true, Awake activates Play Games and the first-touch prompt is used; when false, the
    /// buttons fade in by themselves after 3 seconds.
    /// </summary>
    public bool MainMenuStarter = true;
    bool NewGameDone = false;
    /// <summary>
    /// Scene load progress as a percentage from 0 to 100, written each frame by LoadNewGame or
    /// ContinueGame.
    /// </summary>
    int LoadProgress = 0;
    /// <summary>
    /// Static, so the chosen options outlive this scene; the resolution handlers keep ResHigh,
    /// ResMedium and ResLow mutually exclusive.
    /// </summary>
    public static bool ResMedium = true;
    public static string ResSelected = "Medium";
    public static bool MCamMotionBlur = true;
    public static string MCamMotionBlurSelected = "On";
    public static string HDRSelected = "ON";
    public RenderTexture CamTargetTexture1, CamTargetTexture2;
    public static bool ResHigh;
    public static bool ResLow;
    public GameObject TickHigh, TickMedium, TickLow;
    public GameObject TickON, TickOFF;
    public GameObject TickEasy, TickNormal, TickHard;
    public GameObject TickHDRON, TickHDROFF;
    bool ContinueDone;
    public float DelayNewGame = 2.5f;
    public bool NewGameAd, ContinueAd;
    public bool Do = true;
    void Awake()
    {
        if (MainMenuStarter)
        {
            // Saved games, e-mail, a server auth code and an ID token are requested at sign-in;
            // the false argument asks for the auth code without forcing a refresh token.
            PlayGamesClientConfiguration config = new
                PlayGamesClientConfiguration.Builder()
                .EnableSavedGames()
                .RequestEmail()
                //Required to obtain an auth code.
                .RequestServerAuthCode(false)
                .RequestIdToken()
                .Build();
            // InitializeInstance has to come before Activate, which installs Play Games as
            // Social.Active; the cast in WaitSignIn depends on that.
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            // Activate the Google Play Games platform
            PlayGamesPlatform.Activate();
        }
    }
    public string Difficulty = "Normal";
    public string LevelName = string.Empty;
    // Use this for initialization
    void Start()
    {
        // Load comes first because every option and the saved LevelName below are read from
        // GameControl.control.
        GameControl.control.Load();
        MMB = slider.GetComponent<MainMenuBrightness>();
        SoundClickAudio = SoundClick.GetComponent<AudioSource>();
        // Without a first touch, WaitMainMenu fades the buttons in after 3 seconds and sets Do
        // again.
        if (!MainMenuStarter)
        {
            StartCoroutine(WaitMainMenu());
        }
        // Undoes any pause, mute or changed time scale left by the scene that loaded this menu.
        AudioListener.pause = false;
        AudioListener.volume = 1;
        Time.timeScale = 1;
        Do = true;

        TCamAnimCo = TCam.GetComponent<Animation>();
        BCAnim = ButtonCanvas.GetComponent<Animator>();
        StartCoroutine(WaitSignIn());
        if (MainMenuStarter)
        {
            StartCoroutine(WaitFirstTouch());
        }
        FirstTouchDo = false;
        TCam.hdr = true;
        // Saved options go through the same handlers the option buttons call, so the ticks and
        // static fields match the stored values; a string that matches no choice leaves the
        // defaults and the ticks unchanged.
        if(GameControl.control.ResSelected == "High")
        {
            ResolutionHigh();
        }
        if (GameControl.control.ResSelected == "Medium")
        {
            ResolutionMedium();
        }
        if (GameControl.control.ResSelected == "Low")
        {
            ResolutionLow();
        }
        if (GameControl.control.MotionBlurSelected == "On")
        {
            MCamMotionBlurOn();
        }
        if (GameControl.control.MotionBlurSelected == "Off")
        {
            MCamMotionBlurOff();
        }
        if (GameControl.control.HDRSelected == "ON")
        {
            HDRON();
        }
        if (GameControl.control.HDRSelected == "OFF")
        {
            HDROFF();
        }
        if (GameControl.control.Difficulty == "Easy")
        {
            DifficultyEasy();
        }
        if (GameControl.control.Difficulty == "Normal")
        {
            DifficultyNormal();
        }
        if (GameControl.control.Difficulty == "Hard")
        {
            DifficultyHard();
        }
        // Continue tests this copy, taken at start, while ContinueGame loads the scene named by
        // GameControl.control.LevelName.
        LevelName = GameControl.control.LevelName;
        MMB.Starter();
    }
    bool CamBlackFadeIn = true;
    // Update is called once per frame
    void Update()
    {
        if (NewGameDone)
        {
            NewGameDone = false;
        }
        if (ContinueDone)
        {
            ContinueDone = false;
        }
        // Runs once: async.progress 0.65 gives 65, which passes 60 and starts the black fade, and
        // CamBlackFadeIn then stays false.
        if (LoadProgress > 60 && CamBlackFadeIn)
        {
            CamBlackFadeIn = false;
            TCamAnimCo.Play("TCamBlackFadeIn");
        }
    }
    #region helpfunctions
    /// <summary>
    /// Starts a new game at once when no level is saved; otherwise it opens the overwrite question,
    /// answered by NewGameQYes or NewGameQNo. The question path runs whatever Do holds, clears it,
    /// and WaitDo sets it again.
    /// </summary>
    public void NewGameAsses()
    {
        if (GameControl.control.LevelName == string.Empty)
        {
            NewGame();
        }
        if (GameControl.control.LevelName != string.Empty)
        {
            SoundClickAudio.Play();
            Do = false;
            TCamAnimCo.CrossFade("TCamNewGameQuestion", 0.4f);
            BCAnim.Play("MainMenueButtonCanvasFadeOutNewGameQ");
            StartCoroutine("WaitDo");
        }
    }
    /// <summary>
    /// Starting health comes from the saved GameControl difficulty, not the local Difficulty field:
    /// Easy 80, Normal 60, Hard 40; any other value leaves RimaHealthValue as it was.
    /// </summary>
    public void NewGameQYes()
    {
        if (Do)
        {
            if (GameControl.control.Difficulty == "Easy")
            {
                GameControl.control.RimaHealthValue = 80;
            }
            if (GameControl.control.Difficulty == "Normal")
            {
                GameControl.control.RimaHealthValue = 60;
            }
            if (GameControl.control.Difficulty == "Hard")
            {
                GameControl.control.RimaHealthValue = 40;
            }
            TCamAnimCo.CrossFade("TCamNewGameQuestionYes", 0.4f);
            BCAnim.Play("MainMenueButtonCanvasFadeOutNewGameQYes");
            NewGameDone = true;
            SoundClickAudio.Play();
            StartCoroutine(NewGameLoadDelay());
        }
        // Do is cleared even when the press was ignored, and no WaitDo follows, so the menu stays
        // locked while the new game loads.
        Do = false;
    }
    public void NewGameQNo()
    {
        if (Do)
        {
            SoundClickAudio.Play();
            TCamAnimCo.CrossFade("TCamNewGameQuestionNo", 0.4f);
            BCAnim.Play("MainMenueButtonCanvasFadeOutNewGameQNo");
            StartCoroutine("WaitDo");
            Do = false;
        }
    }
    /// <summary>
    /// Same health mapping as NewGameQYes, reached directly when nothing is saved; IntroScene loads
    /// after the 10-second NewGameLoadDelay.
    /// </summary>
    public void NewGame()
    {
        if (Do)
        {
            if (GameControl.control.Difficulty == "Easy")
            {
                GameControl.control.RimaHealthValue = 80;
            }
            if (GameControl.control.Difficulty == "Normal")
            {
                GameControl.control.RimaHealthValue = 60;
            }
            if (GameControl.control.Difficulty == "Hard")
            {
                GameControl.control.RimaHealthValue = 40;
            }
            NewGameDone = true;
            SoundClickAudio.Play();
            TCamAnimCo.CrossFade("TCamNewGame", 0.4f);
            BCAnim.CrossFade("MainMenuNewGame", 0.2f);
            StartCoroutine(NewGameLoadDelay());
            Do = false;
        }
    }
    /// <summary>
    /// Loads the saved level after a 10-second delay; does nothing when Start found no saved
    /// LevelName.
    /// </summary>
    public void Continue()
    {
        if (Do && LevelName != string.Empty)
        {
            Do = false;
            SoundClickAudio.Play();
            TCamAnimCo.CrossFade("TCamNewGame", 0.4f);
            BCAnim.CrossFade("MainMenuNewGame", 0.2f);
            StartCoroutine(ContinueLoadDelay());
        }
    }
    #endregion
    /// <summary>
    /// Does nothing until WaitFirstTouch has run, then reveals the buttons once.
    /// </summary>
    public void FirstTouch()
    {
        if (FirstTouchDo)
        {
            SoundClickAudio.Play();
            TCamAnimCo.CrossFade("TCamTouchScreenToStart", 0.2f);
            BCAnim.Play("MainMenueButtonCanvasFadeIn");
            FirstTouchDo = false;
        }
    }
    public void Exit()
    {
        if (Do)
        {
            SoundClickAudio.Play();
            Do = false;
            TCamAnimCo.CrossFade("TCamExitQuestion", 0.4f);
            BCAnim.Play("MainMenueButtonCanvasFadeOutExitQ");
            StartCoroutine("WaitDo");
        }
    }
    /// <summary>
    /// WaitExit quits after 2 seconds, while the listener volume fades out over the same 2 seconds.
    /// </summary>
    public void ExitYes()
    {
        if (Do)
        {
            StartCoroutine(WaitExit());
            SoundClickAudio.Play();
            TCamAnimCo.CrossFade("TCamExitYes", 0.4f);
            BCAnim.Play("MainMenueButtonCanvasFadeOutExitQYes");
            if (!AuidoFadeDone)
            {
                StartCoroutine(FadeAudio(2.0f, Fade.Out));
                AuidoFadeDone = true;
            }

            Do = false;

        }
    }
    public void ExitNo()
    {
        if (Do)
        {
            SoundClickAudio.Play();
            TCamAnimCo.CrossFade("TCamExitNo", 0.4f);
            BCAnim.Play("MainMenueButtonCanvasFadeOutExitQNo");
            StartCoroutine("WaitDo");
            Do = false;
        }
    }
    public void Options()
    {
        if (Do)
        {
            SoundClickAudio.Play();
            TCamAnimCo.CrossFade("TCamOptions", 0.4f);
            BCAnim.Play("MainMenuBCOptions");
            StartCoroutine("WaitDo");
            Do = false;
        }
    }
    #region RenderTex
    /// <summary>
    /// These option handlers only set fields and tick marks; nothing is stored until Back copies
    /// the values into GameControl and saves.
    /// </summary>
    public void HDRON()
    {
        HDRSelected = "ON";
        TickHDRON.SetActive(true);
        TickHDROFF.SetActive(false);
    }
    public void HDROFF()
    {
        HDRSelected = "OFF";
        TickHDRON.SetActive(false);
        TickHDROFF.SetActive(true);
    }
    public void DifficultyEasy()
    {
        Difficulty = "Easy";
        TickEasy.SetActive(true);
        TickNormal.SetActive(false);
        TickHard.SetActive(false);
    }
    public void DifficultyNormal()
    {
        Difficulty = "Normal";
        TickEasy.SetActive(false);
        TickNormal.SetActive(true);
        TickHard.SetActive(false);
    }
    public void DifficultyHard()
    {
        Difficulty = "Hard";
        TickEasy.SetActive(false);
        TickNormal.SetActive(false);
        TickHard.SetActive(true);
    }
    public void ResolutionHigh()
    {
        ResSelected = "High";
        TickHigh.SetActive(true);
        TickMedium.SetActive(false);
        TickLow.SetActive(false);
        ResHigh = true;
        ResMedium = false;
        ResLow = false;
    }
    public void ResolutionMedium()
    {
        TickHigh.SetActive(false);
        TickMedium.SetActive(true);
        TickLow.SetActive(false);
        ResSelected = "Medium";
        ResHigh = false;
        ResMedium = true;
        ResLow = false;
    }
    public void ResolutionLow()
    {
        ResSelected = "Low";
        TickHigh.SetActive(false);
        TickMedium.SetActive(false);
        TickLow.SetActive(true);
        ResHigh = false;
        ResMedium = false;
        ResLow = true;
    }
    public void MCamMotionBlurOn()
    {
        TickON.SetActive(true);
        TickOFF.SetActive(false);
        MCamMotionBlur = true;
        MCamMotionBlurSelected = "On";
    }
    public void MCamMotionBlurOff()
    {
        TickON.SetActive(false);
        TickOFF.SetActive(true);
        MCamMotionBlur = false;
        MCamMotionBlurSelected = "Off";
    }
    #endregion
    /// <summary>
    /// The only place the settings, including the brightness slider value, are written to
    /// GameControl and saved.
    /// </summary>
    public void Back()
    {
        if (Do)
        {
            SoundClickAudio.Play();
            TCamAnimCo.CrossFade("TCamBack", 0.2f);
            BCAnim.Play("MainMenueButtonCanvasFadeOutBack");
            StartCoroutine("WaitDo");
            GameControl.control.SliderValue = slider.value;
            GameControl.control.ResSelected = ResSelected;
            GameControl.control.MotionBlurSelected = MCamMotionBlurSelected;
            GameControl.control.HDRSelected = HDRSelected;
            GameControl.control.Difficulty = Difficulty;
            GameControl.control.Save();
            Do = false;
        }
    }
    IEnumerator WaitMainMenu()
    {
        yield return new WaitForSeconds(3);
        BCAnim.Play("MainMenueButtonCanvasFadeIn");
        Do = true;
    }
    IEnumerator WaitDo()
    {
        yield return new WaitForSeconds(1.9f);
        Do = true;
    }
    IEnumerator WaitExit()
    {
        yield return new WaitForSeconds(2.0f);
        Application.Quit();
    }
    /// <summary>
    /// Lerps AudioListener.volume from start to end over about timer seconds: i grows by deltaTime
    /// / timer on each pass, so with timer 2 at 60 frames per second it gains about 0.0083 per
    /// frame and passes 1 after roughly 120 frames. Lerp clamps i, so the last pass sets exactly
    /// the end volume.
    /// </summary>
    IEnumerator FadeAudio(float timer, Fade fadeType)
    {

        float start = fadeType == Fade.In ? 0.0f : 1.0f;
        float end = fadeType == Fade.In ? 1.0f : 0.0f;
        float i = 0.0f;
        float step = 1.0f / timer;
        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            AudioListener.volume = Mathf.Lerp(start, end, i);
            // The wait is shorter than a frame, so the loop advances about once per frame.
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }
    IEnumerator WaitFirstTouch()
    {
        yield return new WaitForSeconds(30);
        FirstTouchDo = true;
    }
    /// <summary>
    /// Loads IntroScene asynchronously and copies its progress into LoadProgress each frame; if the
    /// scene cannot be loaded, UninstallText is shown instead.
    /// </summary>
    IEnumerator LoadNewGame()
    {
        if (Application.CanStreamedLevelBeLoaded("IntroScene"))
        {
            AsyncOperation async = SceneManager.LoadSceneAsync("IntroScene");
            while (!async.isDone)
            {
                LoadProgress = (int)(async.progress * 100);
                yield return null;
            }
        }
        if (!Application.CanStreamedLevelBeLoaded("IntroScene"))
        {
            UninstallText.SetActive(true);
        }
    }
    /// <summary>
    /// The 10-second wait lets the camera and canvas transitions play before loading starts.
    /// </summary>
    IEnumerator NewGameLoadDelay()
    {
        yield return new WaitForSeconds(10);
        StartCoroutine(LoadNewGame());
    }
    IEnumerator ContinueLoadDelay()
    {
        yield return new WaitForSeconds(10);
        StartCoroutine(ContinueGame());
    }
    /// <summary>
    /// Works like LoadNewGame, but for the scene named by the saved LevelName.
    /// </summary>
    IEnumerator ContinueGame()
    {
        if (Application.CanStreamedLevelBeLoaded(GameControl.control.LevelName))
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(GameControl.control.LevelName);
            while (!async.isDone)
            {
                LoadProgress = (int)(async.progress * 100);
                yield return null;
            }
        }
        if (!Application.CanStreamedLevelBeLoaded(GameControl.control.LevelName))
        {
            UninstallText.SetActive(true);
        }
    }
    /// <summary>
    /// Sign-in waits 23.1 seconds after Start; on success, Play Games popups are anchored to the
    /// bottom of the screen.
    /// </summary>
    IEnumerator WaitSignIn()
    {
        yield return new WaitForSeconds(23.1f);
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                ((PlayGamesPlatform)Social.Active).SetGravityForPopups(Gravity.BOTTOM);
            }
        });
    }
    #region brightness
    /// <summary>
    /// Start takes the MainMenuBrightness component from this slider, and Back saves its value.
    /// </summary>
    public Slider slider;
    MainMenuBrightness MMB;
    /// <summary>
    /// Shown when the scene to load is not available.
    /// </summary>
    public GameObject UninstallText;
    #endregion
}
