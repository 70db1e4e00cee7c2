/*
 * A swipe trigger of the raptor chase. Its BoxCollider2D is switched on by DinoMoveSwipeBattle when
 * the raptor is about to strike. When Rima enters, time and the target music slow down, the
 * prompt plays on the text camera and the window of this trigger's direction opens on the
 * SwipeManager. RimaSwipeController closes the window on a good swipe and restores time and music;
 * if the swipe does not come, WaitTimeScale closes the window and restores them itself, and the
 * raptor's attack goes through. DinoTriggerDetectionSwipe stops WaitTimeScale by name when Rima
 * leaves the raptor's area.
 */
using UnityEngine;
using System.Collections;

public class SwipeBattleController : MonoBehaviour
{
	public string ColObject = "Rima";

	public GameObject SwipeManagerHolder;
	private SwipeManager swipeManager;
	private BoxCollider2D boxCollider2D;

	//The window this trigger opens.
	public bool UpSwipeTime;
	public bool DownSwipeTime;
	public bool RightSwipeTime;
	public bool LeftSwipeTime;

	public AudioSource TargetMusic;
	public float TimeScaleAmount = 0.1f;
	public float WaitTime = 0.28f;

	public Camera TextCam;
	public string TextCamAnimation = string.Empty;

	void Awake ()
	{
		swipeManager = SwipeManagerHolder.GetComponent<SwipeManager> ();
		boxCollider2D = GetComponent<BoxCollider2D> ();
	}

	void OnTriggerEnter2D (Collider2D Col)
	{
		if (Col.gameObject.name == ColObject) {
			if (TextCam != null) {
				TextCam.GetComponent<Animation> ().Play (TextCamAnimation);
			}
			swipeManager.SwipeBattle = true;
			swipeManager.UpSwipeTime = UpSwipeTime;
			swipeManager.DownSwipeTime = DownSwipeTime;
			swipeManager.RightSwipeTime = RightSwipeTime;
			swipeManager.LeftSwipeTime = LeftSwipeTime;

			Time.timeScale = TimeScaleAmount;
			if (TargetMusic != null) {
				TargetMusic.pitch = TimeScaleAmount;
			}
			StopCoroutine ("WaitTimeScale");
			StartCoroutine ("WaitTimeScale");
		}
	}

	IEnumerator WaitTimeScale ()
	{
		yield return new WaitForSeconds (WaitTime);
		swipeManager.UpSwipeTime = false;
		swipeManager.DownSwipeTime = false;
		swipeManager.RightSwipeTime = false;
		swipeManager.LeftSwipeTime = false;
		// One window for each strike: DinoMoveSwipeBattle switches the collider on again.
		boxCollider2D.enabled = false;
		Time.timeScale = 1f;
		if (TargetMusic != null) {
			TargetMusic.pitch = 1f;
		}
	}
}
