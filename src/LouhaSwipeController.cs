/*
 * Runs a timed swipe quick-time sequence. Start launches ten prompt coroutines. When its delay
 * ends, each one plays a direction prompt on the text camera, opens that direction's window flag,
 * slows time to 0.1 and starts a failure timer. Update turns a swipe of the first touch, or an
 * arrow key, into a direction. If that direction's window is open, it cancels the failure timers,
 * restores normal time and records the direction as done. If a failure timer runs out first, the
 * scene freezes, the other prompts stop, audio fades and a rewarded ad is offered before the level
 * named by GameControl.control.LevelName loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class LouhaSwipeController : MonoBehaviour
{
	//Check if it is a swipe boss battle.
	public bool SwipeBattle = false;


	private float startTime;							// stores the time of the touch start
	private float endTime;								// stores the time of the touch release
	private Vector3 startPos;							// stores the position of the swipe start
	private Vector3 endPos;								// stores the position of the swipe end
	private float swipeDistance;						// store the distance the swipe covered
	private float swipeTime;							// stores the time the swipe lasted

	private PauseMenu pauseMenu;
	private Animator pauseMenuAnimator;

	/// <summary>
	/// This is compared against Time.time, which is scaled, so at a prompt's 0.1 time scale a swipe
	/// may last up to 5 real seconds.
	/// </summary>
	public float maxTime = 0.5f;						// max time between start and end for a valid swipe
	public float minSwipeDist = 50f;					// min distance between start and end to register a swipe.
	public bool UpSwipe = false;						//used by other scripts
	public bool DownSwipe = false;						//used by other scripts
	public bool RightSwipe = false;						//used by other scripts
	public bool LeftSwipe = false;						//used by other scripts

	//Control swipe timing....
	public bool UpSwipeTime = false;
	public bool DownSwipeTime = false;
	public bool RightSwipeTime = false;
	public bool LeftSwipeTime = false;

	/// <summary>
	/// Each accepted direction sets its own flag and clears the other three, so at most one of
	/// these is true.
	/// </summary>
	public bool LeftDone = false;
	public bool RightDone = false;
	public bool UpDone = false;
	public bool DownDone = false;

	private Animator DeathC;
	private Animator SC;

	/// <summary>
	/// Its pitch follows Time.timeScale every frame: 0.1 during a prompt and 0 after a failure.
	/// </summary>
	public AudioSource PitchAudio;
	public bool Done;

	public Camera TextCam;
	private Animation TextCamAnim;
	private Animation LouhaAnim;
	private Animation MainCamAnim;

	public string TextCamAnimation = "";

	public string LevelTobeLoaded = "";
	public bool AdDone;

	/// <summary>
	/// Every Find result is used without a null check, so objects with exactly these names must be
	/// in the scene.
	/// </summary>
	void Awake ()
	{
		DeathC = GameObject.Find ("DeathCanvas").GetComponent<Animator> ();
		SC = GameObject.Find ("ScreenCloseEffect").GetComponent<Animator> ();
		pauseMenu = GameObject.Find ("PuaseCanvas").GetComponent<PauseMenu> ();
		pauseMenuAnimator = GameObject.Find ("PuaseCanvas").GetComponent<Animator> ();

		TextCamAnim = TextCam.GetComponent<Animation> ();
		MainCamAnim = Camera.main.GetComponent<Animation> ();
		LouhaAnim = GetComponent<Animation> ();
	}

	/// <summary>
	/// All prompts start together, so each delay counts from scene start, not from the previous
	/// prompt. The delays are scaled, so an earlier prompt's slowdown stretches later ones in real
	/// time. Wait10, at 17.2 s, fires third.
	/// </summary>
	void Start ()
	{
		StartCoroutine ("Wait1");
		StartCoroutine ("Wait2");

		StartCoroutine ("Wait3");
		StartCoroutine ("Wait4");

		StartCoroutine ("Wait5");
		StartCoroutine ("Wait6");

		StartCoroutine ("Wait7");
		StartCoroutine ("Wait8");
		StartCoroutine ("Wait9");
		StartCoroutine ("Wait10");
	}

	void Update ()
	{
		if (Done == true) {
			// This uses unscaled delta because time scale is 0 after a failure. At 60 fps each
			// frame removes about 1.2% of the remaining volume, so the fade slows as it nears
			// zero.
			AudioListener.volume = Mathf.Lerp (AudioListener.volume, 0.0f, 0.7f * Time.unscaledDeltaTime);
		}

		PitchAudio.pitch = Time.timeScale;

		//mobile swipe
		if (Input.touchCount > 0 && SwipeBattle == true) {
			Touch touch = Input.GetTouch (0);					// Cache the first touch detected.
			if (touch.phase == TouchPhase.Began) {				// If it's the first time touching, record starting points.
				startTime = Time.time;
				startPos = touch.position;
			} else if (touch.phase == TouchPhase.Ended) {		// When you let go, record the ending points.
				endTime = Time.time;
				endPos = touch.position;
				// Example: a start of (100, 200) and an end of (300, 230) give a length of about
				// 202, which passes the default 50 minimum.
				swipeDistance = (endPos - startPos).magnitude;
				swipeTime = endTime - startTime;
				if (swipeTime < maxTime && swipeDistance > minSwipeDist) {	// Check if the swipe was quick enough and far enough.
					Vector2 distance = endPos - startPos;
					if (Mathf.Abs (distance.x) > Mathf.Abs (distance.y)) {		// Determine which axis had the greatest change.
						if (distance.x > 0) {									// Determine which direction.
							// A swipe only counts while its direction's window is open; other
							// swipes are dropped. In the example, |x| 200 beats |y| 30 and x is
							// positive, so it is a right swipe.
							if (RightSwipeTime) {
								RightSwipe = true;
							}
						}
						if (distance.x < 0) {
							if (LeftSwipeTime) {
								LeftSwipe = true;
							}
						}
					}
					// This is a separate test rather than an else, so when |x| equals |y| exactly,
					// no direction is set.
					if (Mathf.Abs (distance.x) < Mathf.Abs (distance.y)) {
						if (distance.y > 0) {
							if (UpSwipeTime) {
								UpSwipe = true;
							}
						}
						if (distance.y < 0) {
							if (DownSwipeTime) {
								DownSwipe = true;
							}
						}
					}
				}
			}
		}

		// Keyboard controls.

		if (LeftSwipe == true || Input.GetKeyDown (KeyCode.LeftArrow)) {
			// Arrow keys work even before SwipeBattle is on, but only while the matching window is
			// open. Stopping by name ends every running failure timer at once.
			if (LeftSwipeTime == true) {
				StopCoroutine ("WaitTimeScaleFail");
				LeftSwipe = false;
				LeftSwipeTime = false;
				Time.timeScale = 1f;
				TextCamAnim.Play ("SwipeFade");

				LeftDone = true;
				RightDone = false;
				UpDone = false;
				DownDone = false;
			}
		}
		if (RightSwipe == true || Input.GetKeyDown (KeyCode.RightArrow)) {
			if (RightSwipeTime == true) {
				StopCoroutine ("WaitTimeScaleFail");
				RightSwipe = false;
				RightSwipeTime = false;
				Time.timeScale = 1f;
				TextCamAnim.Play ("SwipeFade");

				RightDone = true;
				LeftDone = false;
				UpDone = false;
				DownDone = false;
			}
		}
		if (UpSwipe == true || Input.GetKeyDown (KeyCode.UpArrow)) {
			if (UpSwipeTime == true) {
				StopCoroutine ("WaitTimeScaleFail");
				UpSwipe = false;
				UpSwipeTime = false;
				Time.timeScale = 1f;
				TextCamAnim.Play ("SwipeFade");

				UpDone = true;
				DownDone = false;
				RightDone = false;
				LeftDone = false;
			}
		}
		if (DownSwipe == true || Input.GetKeyDown (KeyCode.DownArrow)) {
			if (DownSwipeTime == true) {
				StopCoroutine ("WaitTimeScaleFail");
				DownSwipe = false;
				DownSwipeTime = false;
				Time.timeScale = 1f;
				TextCamAnim.Play ("SwipeFade");

				DownDone = true;
				UpDone = false;
				LeftDone = false;
				RightDone = false;
			}
		}
	}

	/// <summary>
	/// The pause check runs only before the delay. The 0.28 s delay is scaled, so at 0.1 time scale
	/// it is about 2.8 real seconds, which is the player's window to answer. After it, time is
	/// frozen at 0, so the coroutines that follow must wait in real time.
	/// </summary>
	IEnumerator WaitTimeScaleFail ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (.28f);
		SC.enabled = true;
		Done = true;
		DeathC.enabled = true;
		StartCoroutine (ShowRewardedAd ());
		pauseMenu.Do = false;
		pauseMenuAnimator.Play ("PMPauseHide");
		Time.timeScale = 0f;

		// Wait1 is not stopped because it is the earliest prompt and has finished before any
		// failure timer exists. Clearing the window flags keeps later input from setting time
		// scale back to 1.
		StopCoroutine ("Wait2");
		StopCoroutine ("Wait3");
		StopCoroutine ("Wait4");
		StopCoroutine ("Wait5");
		StopCoroutine ("Wait6");
		StopCoroutine ("Wait7");
		StopCoroutine ("Wait8");
		StopCoroutine ("Wait9");
		StopCoroutine ("Wait10");
		UpSwipeTime = false;
		DownSwipeTime = false;
		RightSwipeTime = false;
		LeftSwipeTime = false;

		LouhaAnim.Stop ("LouhaFireScene");
		MainCamAnim.Stop ("CamMFireFightBegins");
	}

	/// <summary>
	/// The first prompt also turns on touch swipe handling, which stays on from then on.
	/// </summary>
	IEnumerator Wait1 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (10f);
		TextCamAnim.Play ("TCamSwipeRight");
		RightSwipeTime = true;
		SwipeBattle = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	IEnumerator Wait2 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (14.5f);
		TextCamAnim.Play ("TCamSwipeUp");
		UpSwipeTime = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	IEnumerator Wait3 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (19.75f);
		TextCamAnim.Play ("TCamSwipeUp");
		UpSwipeTime = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	IEnumerator Wait4 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (29.75f);
		TextCamAnim.Play ("TCamSwipeDown");
		DownSwipeTime = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	IEnumerator Wait5 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (31f);
		TextCamAnim.Play ("TCamSwipeLeft");
		LeftSwipeTime = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	IEnumerator Wait6 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (35f);
		TextCamAnim.Play ("TCamSwipeRight");
		RightSwipeTime = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	IEnumerator Wait9 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (39.5f);
		TextCamAnim.Play ("TCamSwipeUp");
		UpSwipeTime = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	IEnumerator Wait8 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (41.3f);
		TextCamAnim.Play ("TCamSwipeLeft");
		LeftSwipeTime = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	IEnumerator Wait7 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (42f);
		TextCamAnim.Play ("TCamSwipeDown");
		DownSwipeTime = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	IEnumerator Wait10 ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		yield return new WaitForSeconds (17.2f);
		TextCamAnim.Play ("TCamSwipeLeft");
		LeftSwipeTime = true;
		Time.timeScale = 0.1f;
		StartCoroutine ("WaitTimeScaleFail");
	}

	/// <summary>
	/// This wait is real-time because scaled waits never end while time scale is 0.
	/// </summary>
	IEnumerator WaitLoadGame ()
	{
		yield return new WaitForSecondsRealtime (5f);
		StartCoroutine (WaitDoLoad ());
	}

	IEnumerator WaitDoLoad ()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync (GameControl.control.LevelName);
		while (!async.isDone) {
			yield return null;
		}
	}

	/// <summary>
	/// This runs 3 real seconds after the failure. If no ad is ready, the second check silences
	/// audio and loads directly. Otherwise the load is left to HandleShowResult.
	/// </summary>
	IEnumerator ShowRewardedAd ()
	{
		yield return new WaitForSecondsRealtime (3f);
		AdDone = false;
		if (Advertisement.IsReady ()) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show (options);
			AdDone = true;
		}

		if (Advertisement.isShowing == false && AdDone == false) {
			AudioListener.volume = 0f;
			StartCoroutine (WaitLoadGame ());
		}
	}

	/// <summary>
	/// Every ad outcome does the same thing: audio is cut to 0 and the level loads 5 real seconds
	/// later.
	/// </summary>
	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			AudioListener.volume = 0f;
			StartCoroutine (WaitLoadGame ());
			break;
		case ShowResult.Skipped:
			AudioListener.volume = 0f;
			StartCoroutine (WaitLoadGame ());
			break;
		case ShowResult.Failed:
			AudioListener.volume = 0f;
			StartCoroutine (WaitLoadGame ());
			break;
		}
	}
}
