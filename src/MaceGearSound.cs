/*
 * Fades an audio source in while an object named "Rima" is inside this trigger and out when it
 * leaves. Leaving also schedules the source to be disabled unless "Rima" enters again before then.
 * Only one fade runs at a time, and each new fade starts from the current volume.
 */
using UnityEngine;
using System.Collections;

public class MaceGearSound : MonoBehaviour
{
	private AudioSource ThisAudio;
	private PauseMenu pauseMenu;
	private Coroutine fadeRoutine;

	public GameObject OtherObject;
	public bool EnDis = true;
	public float MaxVol = 0.4f;
	public float Deuration = 1f;

	void Awake ()
	{
		pauseMenu = GameObject.Find ("PuaseCanvas").GetComponent<PauseMenu> ();
		// The source is taken from this object only when OtherObject is unset, and from
		// OtherObject only when this object has none. If both or neither are present, ThisAudio
		// stays null and the triggers do nothing.
		if (GetComponent<AudioSource> () && OtherObject == null) {
			ThisAudio = GetComponent<AudioSource> ();
		}
		if (GetComponent<AudioSource> () == null && OtherObject != null) {
			ThisAudio = OtherObject.GetComponent<AudioSource> ();
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.name == "Rima") {
			StopCoroutine ("Wait");
			if (EnDis == true && ThisAudio != null) {
				ThisAudio.enabled = true;
			}
			if (ThisAudio != null) {
				if (fadeRoutine != null) {
					StopCoroutine (fadeRoutine);
				}
				fadeRoutine = StartCoroutine (FadeAudio (Deuration, Fade.In));
			}
		}
	}

	void OnTriggerExit2D (Collider2D col)
	{
		if (col.gameObject.name == "Rima") {
			if (EnDis == true && ThisAudio != null) {
				StartCoroutine ("Wait");
			}
			if (ThisAudio != null) {
				if (fadeRoutine != null) {
					StopCoroutine (fadeRoutine);
				}
				fadeRoutine = StartCoroutine (FadeAudio (Deuration, Fade.Out));
			}
		}
	}

	IEnumerator Wait ()
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}

		// The disable waits Deuration + 1 scaled seconds, so it lands after the fade-out of
		// Deuration seconds has ended.
		yield return new WaitForSeconds (Deuration + 1f);
		ThisAudio.enabled = false;
	}

	public enum Fade
	{
		In,
		Out
	}

	public IEnumerator FadeAudio (float timer, Fade fadeType)
	{
		while (pauseMenu.IsPuased == true) {
			yield return null;
		}
		float start = ThisAudio.volume;
		float end = fadeType == Fade.In ? MaxVol : 0.0f;
		float i = 0.0f;
		float step = 1.0f / timer;

		// The step is 1 / timer, so with Deuration 1 the volume reaches its target after about one
		// second of scaled time. Lerp clamps, so the last step cannot overshoot.
		while (i <= 1.0f) {
			i += step * Time.deltaTime;
			ThisAudio.volume = Mathf.Lerp (start, end, i);
			yield return new WaitForSeconds (step * Time.deltaTime);
		}
	}
}
