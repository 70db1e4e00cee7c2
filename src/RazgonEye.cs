/*
 * Runs a guard that watches for 3.5 seconds, then looks away for 6.5 seconds, and repeats; the
 * timers wait while the game is paused. While watching, a chromatic aberration amount rises toward
 * 12. The run ends when the object named Rima is inside this trigger and either RimaVisible or
 * moving an object. Ending the run disables input and hides the HUD, plays the busted and camera
 * clips for whichever place flag RazgonPlaceLook set, then Death closes the screen, fades audio
 * and shows a rewarded ad. After the ad the level named in GameControl reloads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class RazgonEye : MonoBehaviour
{
    public enum Fade
    {
        In, Out
    }

    public GameObject Razgon;
    public string LevelTobeLoaded = string.Empty;
    public bool AudioFadeIn = true;
    private RimaMovement rimaMovement;
    private PauseMenu pauseMenu;
    private Animation Anim;
    private Animation MCam;
    public bool Insight = true;

	public bool FirstPlace;
	public string MCamAnim1;
	public string BustedAnim1 = string.Empty;
	public bool SecondPlace;
	public string MCamAnim2;
	public string BustedAnim2 = string.Empty;
	public bool ThirdPlace;
	public string MCamAnim3;
	public string BustedAnim3 = string.Empty;

    public bool RimaVisible = true;
    public bool RimaIsIn;
    public GameObject SwipeFram;

	private Animator BBCanvas;
	private Animator HUDCanvas;
	private Animator pauseMenuAnimator;
	private Animator DeathC;
    private Animator SC;
    public SimpleChromaticAberration SightEffect;

    public bool AdDone;

    void Awake()
    {

		// These exact object names must exist in the scene; if Find returns null, the GetComponent
		// call throws.
		DeathC = GameObject.Find ("DeathCanvas").GetComponent<Animator> ();
        SC = GameObject.Find("ScreenCloseEffect").GetComponent<Animator>();
		BBCanvas = GameObject.Find ("ButtonCanvas").GetComponent<Animator>();
		HUDCanvas = GameObject.Find("HealthUI").GetComponent<Animator>();
		pauseMenuAnimator = GameObject.Find ("PuaseCanvas").GetComponent<Animator> ();

        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
        MCam = Camera.main.GetComponent<Animation>();
        rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
        Anim = Razgon.GetComponent<Animation>();

    }

    void Start()
    {
        // Insight starts true, so the first 3.5 seconds of the cycle are spent watching.
        StartCoroutine(WaitLooking());
    }
    void Update()
    {


        if (Insight)
        {  // Chromatic.

            // The rate is frame-dependent. At 60 fps a factor of about 0.033 closes roughly 3% of
            // the remaining gap each frame.
            SightEffect.amount = Mathf.Lerp(SightEffect.amount, 12f, Time.deltaTime * 2);


        }else if (!Insight)
        {  // Chromatic.


            SightEffect.amount = Mathf.Lerp(SightEffect.amount, 0f, Time.deltaTime * 1);

        }

        // Death.
        if (Insight == true && RimaVisible == true || Insight == true && rimaMovement.IsMovingTheObject == true)
        {
            // The test above reads as Insight and (RimaVisible or moving an object), because &&
            // binds tighter than ||. The hiding calls repeat every frame while this holds, but
            // each place flag is cleared after use, so Death starts only once per flag. With no
            // place flag set, the UI is hidden but no Death starts.
            if (RimaIsIn)
            {


				rimaMovement.Playable = false;
				BBCanvas.SetBool("Active", false);
				HUDCanvas.SetBool("Active", false);

				pauseMenu.Do = false;

				pauseMenuAnimator.Play ("PMPauseHide");

				if (FirstPlace) {

					Anim.CrossFade (BustedAnim1, 0.5f);
					MCam.CrossFade (MCamAnim1, 0.2f);

					StartCoroutine (Death ());

					FirstPlace = false;
				}

				if (SecondPlace)
                {

					Anim.CrossFade (BustedAnim2, 0.5f);
					MCam.CrossFade (MCamAnim2, 0.2f);

					StartCoroutine (Death ());

					SecondPlace = false;
                }

				if (ThirdPlace)
                {

					Anim.CrossFade (BustedAnim3, 0.5f);
					MCam.CrossFade (MCamAnim3, 0.2f);

					StartCoroutine (Death ());

					ThirdPlace = false;
				}
            }

        }

    }

	IEnumerator Death ()
	{
		// The 3 seconds start only after any pause has ended.
		while (pauseMenu.IsPuased) {
			yield return null;
		}

		yield return new WaitForSeconds (3);


		SC.enabled = true;
		DeathC.enabled = true;
		StartCoroutine (FadeAudio (1.5f, Fade.Out));
        StartCoroutine(ShowRewardedAd()); // Rewarded Ad.


	}


	

	/// <summary>
	/// Stopping by name works because the effect's hide is started by name in OnTriggerExit2D;
	/// re-entering cancels a pending hide.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.name == "Rima") {

            //  Chromatic.
            StopCoroutine("WaitSightEffect");

			RimaIsIn = true;
            SwipeFram.SetActive(true);
            SightEffect.enabled = true;

        }
	}

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name == "Rima")
        {
            //  Chromatic.

            RimaIsIn = false;
            SwipeFram.SetActive(false);
            // The effect stays on for 2 seconds after Rima leaves.
            StartCoroutine("WaitSightEffect");
        }
    }

    /// <summary>
    /// WaitLooking and WaitNotLooking start each other, so a single chain runs for as long as this
    /// object lives.
    /// </summary>
    IEnumerator WaitLooking () {

        while (pauseMenu.IsPuased) {
            yield return null;
        }

        yield return new WaitForSeconds (3.5f);
        Insight = false;

        StartCoroutine (WaitNotLooking ());
    }

    IEnumerator WaitNotLooking () {
        while (pauseMenu.IsPuased) {
            yield return null;
        }
        yield return new WaitForSeconds (6.5f);
        Insight = true;

        StartCoroutine (WaitLooking ());
    }

    IEnumerator WaitSightEffect()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }

        yield return new WaitForSeconds(2);

        SightEffect.enabled = false;
    }


	/// <summary>
	/// i grows by deltaTime/timer each pass; with timer 1.5 it reaches 1 after about 1.5 seconds of
	/// frames. Because AudioListener.volume is global, every sound fades, not just this object's.
	/// </summary>
	public IEnumerator FadeAudio(float timer, Fade fadeType)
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
		// Unscaled time, so changes to the time scale do not stretch this wait.
		yield return new WaitForSecondsRealtime (5);

		StartCoroutine (WaitDoLoad ());
    }

	IEnumerator WaitDoLoad()
	{
		// The scene comes from GameControl's LevelName and the coroutine yields until loading
		// finishes.
		AsyncOperation async = SceneManager.LoadSceneAsync(GameControl.control.LevelName);
		while (!async.isDone)
		{
			yield return null;
		}
	}



    // Rewarded Ad.
    IEnumerator ShowRewardedAd()
    {
		yield return new WaitForSecondsRealtime (2.8f);

        AdDone = false;

        // Every path ends in WaitLoadGame. If an ad is ready, the result callback reloads; if none
        // is ready and none is showing, the fallback below mutes and reloads directly.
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
    /// All three outcomes behave the same: audio is muted and the reload starts after 5 seconds.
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
}
