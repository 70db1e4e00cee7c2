/*
 * Runs a guard that catches with a delay. When RimaVisible is set and Rima is inside this trigger,
 * the suspect clip plays and a 4.5 second timer starts. Losing sight or leaving before the timer
 * ends stops it and returns the guard to idle. Once the timer finishes, TooLate latches and Death
 * runs once: input and the HUD are cut, and after 0.75 seconds the screen closes, audio fades and
 * a rewarded ad leads to a reload. Independently, RimaVisible shows a swipe frame with a detection
 * sound, which stays 1.2 seconds after sight is lost.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class RazgonEyeML : MonoBehaviour
{
    public enum Fade
    {
        In, Out
    }

    public GameObject Razgon;
    public OnEnterExitRimaVisibilty Visiblity;
    private RimaMovement rimaMovement;
    private PauseMenu pauseMenu;
    private Animation Anim;
    public bool RimaVisible = true;
    public bool Do = true;

	public bool RimaIsIn;
	public bool TooLate;
	public bool Suspection = true;
	public string SuspectAnim = string.Empty;

	public string IdleAnim = string.Empty;

	public string TooLateAnim = string.Empty;

	private Animator BBCanvas;
	private Animator HUDCanvas;
	private Animator pauseMenuAnimator;
	private Animator DeathC;
    private Animator SC;
    public GameObject SwipeFram;

    public AudioSource DetectionAudio;

    private bool SwipeOn;


    public bool AdDone;
    void Awake()
    {

		DeathC = GameObject.Find ("DeathCanvas").GetComponent<Animator> ();
        SC = GameObject.Find("ScreenCloseEffect").GetComponent<Animator>();
		BBCanvas = GameObject.Find ("ButtonCanvas").GetComponent<Animator>();
		HUDCanvas = GameObject.Find("HealthUI").GetComponent<Animator>();
		pauseMenuAnimator = GameObject.Find ("PuaseCanvas").GetComponent<Animator> ();

        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();

		rimaMovement = GameObject.Find ("Rima").GetComponent<RimaMovement>();
        Anim = Razgon.GetComponent<Animation>();

    }

   
    void Update()
    {

        
        // The check for an inactive frame, or one whose hide is pending, stops this from replaying
        // the sound every frame. Stopping the hide first keeps a pending hide from closing the
        // frame again.
        if (RimaVisible && (!SwipeFram.activeInHierarchy || !SwipeOn))
        {

            StopCoroutine("WaitSwipeFram");
            DetectionAudio.Play();
            SwipeOn = true;
            SwipeFram.SetActive(true);

        }
        // SwipeOn marks a frame opened here, so the hide is scheduled only once per showing.
        if (!RimaVisible && SwipeFram.activeInHierarchy && SwipeOn)
        {

            SwipeOn = false;
            StopCoroutine("WaitSwipeFram");
            StartCoroutine("WaitSwipeFram");
        }

        //Negative States.
        if (RimaVisible == false || RimaIsIn == false)
        {
            // After TooLate nothing resets the guard, so a catch is final.
            if (TooLate == false)
            {
                // Stopping by name matches the StartCoroutine("WaitDetected") below. Setting
                // Suspection re-arms detection, so the next sighting starts a fresh 4.5 seconds.
                StopCoroutine("WaitDetected");
                Suspection = true;

                    // Checking IsPlaying avoids restarting the crossfade every frame.
                    if (!Anim.IsPlaying(IdleAnim))
                    {
                        Anim.CrossFade(IdleAnim, 0.8f);

                    }

                
            }

        }

		//Too Late Win.
		if (TooLate == true) {


            // TooLate stays true, so Do is the one-shot guard that keeps Death from running every
            // frame.
            if (Do == true)
            {
                Death();
                Do = false;

            }

		}

        if (RimaVisible == true && RimaIsIn == true && TooLate == false)
        {
            // Example: sighted at t=0 and lost at t=3, the timer is stopped. Sighted again at t=5
            // and kept in view, TooLate is set at about t=9.5.
            if (Suspection == true)
            {

                Suspection = false;

				Anim.CrossFade (SuspectAnim, 0.6f);

				StartCoroutine ("WaitDetected");

            }
        }

    }

	/// <summary>
	/// Hides the controls at once; the audio fade and the ad wait for WaitDone.
	/// </summary>
	void Death(){

		Anim.CrossFade (TooLateAnim, 0.3f);

		rimaMovement.Playable = false;
		BBCanvas.SetBool("Active", false);
		HUDCanvas.SetBool("Active", false);

		pauseMenu.Do = false;

		pauseMenuAnimator.Play ("PMPauseHide");

		StartCoroutine ("WaitDone");

	}

    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.name == "Rima")
        {

            RimaIsIn = true;

        }
        
    }
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.name == "Rima")
		{
			RimaIsIn = false;
		}
	}

	IEnumerator WaitDetected () {
		while (pauseMenu.IsPuased) {
			yield return null;
		}

		yield return new WaitForSeconds (4.5f);
		TooLate = true;
	}

    IEnumerator WaitSwipeFram()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.2f);

        SwipeFram.SetActive(false);
        DetectionAudio.Stop();

    }


	/// <summary>
	/// Fades the global listener volume from 1 to 0 or from 0 to 1 over roughly timer seconds.
	/// </summary>
	IEnumerator FadeAudio(float timer, Fade fadeType)
	{
		float start = fadeType == Fade.Out ? 1.0f : 0.0f;
		float end = fadeType == Fade.Out ? 0.0f : 1.0f;
		float i = 0.0f;
		float step = 1.0f / timer;

		while (i <= 1.0f)
		{
			i += step * Time.deltaTime;
			AudioListener.volume = Mathf.Lerp(start, end, i);
			yield return new WaitForSeconds(step * Time.deltaTime);
		}
	}

	IEnumerator WaitLoadGame()
	{
		// Unscaled time, so the time scale does not stretch this 5 second wait.
		yield return new WaitForSecondsRealtime (5);

		StartCoroutine (WaitDoLoad ());
	}

	IEnumerator WaitDoLoad()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync(GameControl.control.LevelName);
		while (!async.isDone)
		{
			yield return null;
		}
	}


	// Rewarded Ad.
	IEnumerator ShowRewardedAd()
	{
		yield return new WaitForSecondsRealtime (3);

		AdDone = false;

		// If no ad is ready and none is showing, the fallback below mutes audio and reloads
		// directly; otherwise the callback does it.
		if (Advertisement.IsReady())
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };

			Advertisement.Show(options);

			AdDone = true;

		}

		if (!Advertisement.isShowing && AdDone == false)
		{
			AudioListener.volume = 0f;
			StartCoroutine(WaitLoadGame());

		}

	}

	/// <summary>
	/// Finished, Skipped and Failed all mute audio and reload after 5 seconds.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished: 
			StartCoroutine(WaitLoadGame());
			AudioListener.volume = 0f;

			break;
		case ShowResult.Skipped: 
			StartCoroutine(WaitLoadGame());
			AudioListener.volume = 0f;

			break;
		case ShowResult.Failed: 
			StartCoroutine(WaitLoadGame());
			AudioListener.volume = 0f;

			break;
		}
	}
    IEnumerator WaitDone()
    {

        // Real time: about 0.75 seconds after the catch, the fade, the screen close and the ad
        // timer start together.
        yield return new WaitForSecondsRealtime(0.75f);


      StartCoroutine(FadeAudio(1f, Fade.Out));
      SC.enabled = true;
      DeathC.enabled = true;
      StartCoroutine(ShowRewardedAd()); // Rewarded Ad.
    }

}
