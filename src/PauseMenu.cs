/*
 * Runs a pause menu whose buttons drive Animator states, freeze and restore time and audio, and
 * hide and restore the scene's HUD canvases. Every button handler first checks Do, which acts as
 * an input lock. Do starts false and turns true after PauseDisplayDelay; most handlers then clear
 * it and reopen it one real second later through WaitDo. Pausing saves Time.timeScale and the
 * hidden-canvas flags so that ResumeGame can restore exactly what was changed. Delays use real
 * time because Time.timeScale is zero while the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public float CurrentTimeScale;
    private Animator PMAnim;
    private Animator BCCanvas;
    private Animator HUICanvas;
    private Animator IniButtonCanvas;
    public bool Do;
    public float PauseDisplayDelay;
    public GameObject SoundClick;
    private AudioSource SoundClickAudio;
    public GameObject ButtonCanvas;
    public GameObject HeathUI;
    public bool IsPuased;
    private RimaMovement rimaMovement;
    public string ButtonCanvasBool = "Active";
    public string HeathUIBool = "Active";
    public bool BCanvasState;
    public bool HCanvasState;
    public bool IniButtonbool;
    public bool IniButtonbool1;
    public GameObject IniButtonOb;
    public GameObject IniButtonOb1;
    public bool WaterScene;
    public Animator BCWater;
    private Camera Cam;
    public bool BCDo;
    public bool RimaPlayable = true;


    void Awake()
    {
        // Requires an object named InitiationCanvas in the scene; if none exists, Find returns
        // null and this line throws.
        IniButtonCanvas = GameObject.Find("InitiationCanvas").GetComponent<Animator>();
        Cam = Camera.main.GetComponent<Camera>();
        if (GameObject.Find("Rima") != null)
        {
            rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
        }
        // Audio and time are reset on load, so a scene reached from a paused state starts
        // unpaused.
        AudioListener.pause = false;
        Time.timeScale = 1;
        if (ButtonCanvas != null)
        {
            BCCanvas = ButtonCanvas.GetComponent<Animator>();
        }
        if (HeathUI != null)
        {
            HUICanvas = HeathUI.GetComponent<Animator>();
        }
        // Both sources ignore the listener pause, so the click sound still plays while
        // AudioListener.pause is true.
        GetComponent<AudioSource>().ignoreListenerPause = true;
        SoundClickAudio = SoundClick.GetComponent<AudioSource>();
        SoundClickAudio.ignoreListenerPause = true;
        PMAnim = GetComponent<Animator>();
        // Until PauseDisplay finishes, Do stays false and every button is ignored.
        StartCoroutine(PauseDisplay());
    }

    public void PuaseGame()
    {
        if (Do == true)
        {
            IsPuased = true;

            if (ButtonCanvas != null)
            {
                // Visible initiation buttons are faded out and remembered in IniButtonbool and
                // IniButtonbool1, so ResumeGame fades back only those.
                if (IniButtonOb.activeInHierarchy == true)
                {
                    IniButtonbool = true;
                    IniButtonCanvas.Play("InitiationButtonFadeOut");
                }
                if (IniButtonOb1.activeInHierarchy == true)
                {
                    IniButtonbool1 = true;
                    IniButtonCanvas.Play("InitiationButton1FadeOut");
                }
                if (ButtonCanvas.activeInHierarchy == true && BCanvasState == false)
                {
                    // A canvas already in an Out-tagged state is left alone. Active is checked
                    // after ActiveLunarTutorial, so if both are set the Active bool is the one
                    // cleared. BCanvasState stops a pause before ResumeGame from repeating this.
                    if (BCCanvas.GetCurrentAnimatorStateInfo(0).IsTag("Out") != true)
                    {
                        if (BCCanvas.GetBool("ActiveLunarTutorial") == true)
                        {
                            ButtonCanvasBool = "ActiveLunarTutorial";
                        }
                        if (BCCanvas.GetBool("Active") == true)
                        {
                            ButtonCanvasBool = "Active";
                        }
                        BCCanvas.SetBool(ButtonCanvasBool, false);
                        BCanvasState = true;
                    }
                }
            }
            if (WaterScene == true)
            {
                BCWater.SetBool("Active", false);
            }
            if (HeathUI != null && HCanvasState == false)
            {
                if (HUICanvas.GetCurrentAnimatorStateInfo(0).IsTag("Out") != true)
                {
                    HUICanvas.SetBool(HeathUIBool, false);
                    HCanvasState = true;
                }
            }
            SoundClickAudio.Play();
            // The previous scale is saved before freezing, so WaitResumeGame restores it; a slowed
            // 0.5, for example, comes back as 0.5 rather than 1.
            CurrentTimeScale = Time.timeScale;
            Time.timeScale = 0;
            // The camera stops rendering only when GetClosestTarget returns null for Enemy and
            // Shootable is false; WaitResumeGame enables it again in every case.
            if (rimaMovement != null && rimaMovement.GetClosestTarget("Enemy") == null && 
                !rimaMovement.Shootable)
            {
                Cam.enabled = false;
            }
            AudioListener.pause = true;
            PMAnim.Play("PuseMenuIn");
            Do = false;
            StartCoroutine(WaitDo());
            // RimaPlayable records that this menu turned Playable off, so ResumeGame re-enables it
            // only in that case and leaves other states as they were.
            if (rimaMovement != null && rimaMovement.Playable == true)
            {
                rimaMovement.Playable = false;
                RimaPlayable = false;
            }
        }
    }

    public void ResumeGame()
    {
        if (Do == true)
        {
            if (IniButtonbool == true)
            {
                IniButtonbool = false;
                IniButtonCanvas.Play("InitiationButtonFadeIn");
            }
            if (IniButtonbool1 == true)
            {
                IniButtonbool1 = false;
                IniButtonCanvas.Play("InitiationButton1FadeIn");
            }

            if (ButtonCanvas != null && BCanvasState == true)
            {
                BCCanvas.SetBool(ButtonCanvasBool, true);
                BCanvasState = false;
            }
            if (WaterScene == true)
            {
                BCWater.SetBool("Active", true);
            }
            if (HeathUI != null && HCanvasState == true)
            {
                HUICanvas.SetBool(HeathUIBool, true);
                HCanvasState = false;
            }
            SoundClickAudio.Play();
            // Time, audio, the camera and IsPuased come back only after 0.65 real seconds, while
            // the PuseMenuOut crossfade plays over the frozen scene.
            StartCoroutine(WaitResumeGame());
            PMAnim.CrossFade("PuseMenuOut", 0.1f);
            Do = false;
            if (rimaMovement != null && RimaPlayable == false)
            {
                rimaMovement.Playable = true;
                RimaPlayable = true;
            }
        }
    }

    //go to main menu
    public void BTMMQ()
    {
        if (Do == true)
        {
            SoundClickAudio.Play();
            PMAnim.CrossFade("PuseMenuBTMMQ", 0.1f);
            Do = false;
            StartCoroutine(WaitDo());
        }
    }

    public void BTMMYes()
    {
        if (Do == true)
        {
            SoundClickAudio.Play();
            // Do stays false here, which locks the menu for the ten real seconds before MainMenu
            // starts loading.
            StartCoroutine(WaitLoading());
            Cam.enabled = false;
            PMAnim.CrossFade("PuseMenuBTMM1", 0.1f);
            Do = false;
        }
    }

    public void BTMMNo()
    {
        if(Do == true)
        {
            SoundClickAudio.Play();
            PMAnim.CrossFade("PuseMenuBTMMNo", 0.1f);
            Do = false;
            StartCoroutine(WaitDo());
        }
    }
    //exit the game
    public void Exit()
    {
        if(Do == true)
        {
            SoundClickAudio.Play();
            PMAnim.CrossFade("PuseMenuExitQ", 0.1f);
            Do = false;
            StartCoroutine(WaitDo());
        }
    }

    public void ExitYes()
    {
        if(Do == true)
        {
            SoundClickAudio.Play();
            PMAnim.CrossFade("PuseMenuExitYes", 0.1f);
            Do = false;
            // Quit runs two real seconds later so the exit animation can play; Application.Quit
            // does nothing when running in the editor.
            StartCoroutine(WaitExitYes());
        }
    }

    public void ExitNo()
    {
        if(Do == true)
        {
            SoundClickAudio.Play();
            PMAnim.CrossFade("PuseMenuExitNo", 0.1f);
            Do = false;
            StartCoroutine(WaitDo());
        }
    }

    IEnumerator WaitExitYes()
    {
        yield return new WaitForSecondsRealtime(2f);
        Application.Quit();
    }

    IEnumerator WaitDo()
    {
        // Real time is required here: with timeScale at 0, a scaled WaitForSeconds would never
        // finish and Do would stay false.
        yield return new WaitForSecondsRealtime(1f);
        Do = true;
    }

    IEnumerator WaitResumeGame()
    {
        yield return new WaitForSecondsRealtime(0.65f);
        Cam.enabled = true;
        IsPuased = false;
        Time.timeScale = CurrentTimeScale;
        AudioListener.pause = false;
        Do = true;
    }

    IEnumerator LoadMainMenu()
    {
        // The loop only waits for the load to finish; progress is never read.
        AsyncOperation async = SceneManager.LoadSceneAsync("MainMenu");

        while (!async.isDone)
        {
            yield return null;
        }
    }
    IEnumerator WaitLoading()
    {
        yield return new WaitForSecondsRealtime(10f);
        StartCoroutine(LoadMainMenu());
    }

    IEnumerator PauseDisplay()
    {
        // This delay uses scaled time, so PauseDisplayDelay counts in game time; Awake has just
        // set timeScale to 1.
        yield return new WaitForSeconds(PauseDisplayDelay);
        PMAnim.Play("PMPauseDisplay");
        Do = true;
    }
}
