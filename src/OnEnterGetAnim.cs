/*
 * When an object named ColObject enters this trigger, this script runs a scripted event. It
 * toggles colliders, plays this object's sound and animation, activates or deactivates target
 * objects and crossfades reverb clips on the camera holder. Awake caches the components of the
 * inspector targets, so those targets must be assigned before the scene starts. Delayed work runs
 * in up to four coroutines. Each one first waits while pauseMenu.IsPuased is true and then waits
 * its own delay, so the legacy animations, the Animator crossfade and the TriggerManager call can
 * fire at different times after entry.
 */
using System.Collections;
using UnityEngine;

public class OnEnterGetAnim : MonoBehaviour {
	public string Anim = string.Empty;
	public bool CrossFade;
	public GameObject ToPlayAnim;

	public bool DontPlayAudio;

	//For second animation
	public string Anim2 = string.Empty;
	public GameObject ToPlayAnim2;

	public bool DontPlayAudio1;

	//For animator
	public string Animator = string.Empty;
	public GameObject ToPlayAnimator;
	public float DelayAnimator;

	// Activating
	public GameObject GoToActive;
	public bool BCol;
	public bool GetBcolActive;
	BoxCollider2D ActiveBox;
	BoxCollider2D ActiveBox1;
	BoxCollider2D ActiveBox2;
	BoxCollider2D ThisBox;

	public GameObject GoToActive1;
	public GameObject GoToActive2;

	// Destroying
	public GameObject GoToDeactive;
	public GameObject GoToDeactive1;
	public bool DestoryIt;
	public float Delay;
	public float DelayAnim2;


	public bool DontPlayThisAnim = true;
	public string ThisAnim = string.Empty;
	public bool SoundForActive;
	public bool SoundForActive1;
	public bool SoundForActive2;
	public bool ShakeEnable;
	public float DelayShakeOff;

	public GameObject TriggerManagerGo;
	TriggerManager triggerManager;

	public string ColObject = "Rima";

	Animation ToPlayAnimCom;
	Animation ToPlayAnimCom2;
	Animation MCHReverb;
	Animation ThisAnimCo;
	Animator ToPlayAnimatorCo;
	AudioSource ToPlayAudioCom;
	AudioSource ToPlayAudioCom2;
	AudioSource ThisAudio;
	AudioSource GoActiveAudio;
	AudioSource GoActiveAudio1;
	AudioSource GoActiveAudio2;

	public bool TriggerManagerActive;
	public bool MCHReverbIn;
	public bool MCHReverbOut;

	PauseMenu pauseMenu;
	// Use this for initialization
	void Awake () {
		// Found by name in Awake. Every coroutine polls its IsPuased flag, so an object named
		// PuaseCanvas carrying a PauseMenu must exist.
		pauseMenu = GameObject.Find ("PuaseCanvas").GetComponent<PauseMenu> ();
		if (GoToActive) {
			if (GoToActive.GetComponent<AudioSource> () != null) {
				GoActiveAudio = GoToActive.GetComponent<AudioSource> ();
			} 
		}
		if (GoToActive1) {
			if (GoToActive1.GetComponent<AudioSource> () != null) {
				GoActiveAudio1 = GoToActive1.GetComponent<AudioSource> ();
			} 
		}
		if (GoToActive2) {
			if (GoToActive2.GetComponent<AudioSource> () != null) {
				GoActiveAudio2 = GoToActive2.GetComponent<AudioSource> ();
			} 
		}
		ThisAnimCo = GetComponent<Animation> ();
		ThisBox = GetComponent<BoxCollider2D> ();
		ThisAudio = GetComponent<AudioSource> ();
		// Reverb changes are animation clips on the camera holder. OnTriggerEnter2D crossfades
		// into them over 0.5 when MCHReverbIn or MCHReverbOut is set.
		MCHReverb = GameObject.Find ("MainCameraHolder").GetComponent<Animation> ();
		if (GoToActive != null && GoToActive.GetComponent<BoxCollider2D>() != null) {
			ActiveBox = GoToActive.GetComponent<BoxCollider2D>();
		}
		if (GoToActive1 != null && GoToActive1.GetComponent<BoxCollider2D>() != null) {
			ActiveBox1 = GoToActive1.GetComponent<BoxCollider2D>();
		}
		if (GoToActive2 != null && GoToActive2.GetComponent<BoxCollider2D>() != null) {
			ActiveBox2 = GoToActive2.GetComponent<BoxCollider2D>();
		}
		if (ToPlayAnim != null) {
			ToPlayAnimCom = ToPlayAnim.GetComponent<Animation> ();
			if (ToPlayAnim.GetComponent<AudioSource> () != null) {
				ToPlayAudioCom = ToPlayAnim.GetComponent<AudioSource> ();
			}
		}
		if (ToPlayAnim2 != null) {
			ToPlayAnimCom2 = ToPlayAnim2.GetComponent<Animation> ();
			if (ToPlayAnim2.GetComponent<AudioSource> () != null) {
				ToPlayAudioCom2 = ToPlayAnim2.GetComponent<AudioSource> ();
			}
		}
		if (ToPlayAnimator != null) {
			ToPlayAnimatorCo = ToPlayAnimator.GetComponent<Animator> ();
		}
		if (TriggerManagerGo != null) {
			triggerManager = TriggerManagerGo.GetComponent<TriggerManager> ();
		}
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.name == ColObject) {
			// Unless BCol is set, the trigger switches off its own collider so the event fires
			// once. With BCol set it stays live, and every matching entry restarts all the
			// coroutines.
			if (BCol == false) {
				ThisBox.enabled = false;
			}
			if (GetBcolActive == true) {
				if (GoToActive != null) {
					if (ActiveBox != null) {
						ActiveBox.enabled = true;
					} 
				}
				if (GoToActive1 != null) {
					if (ActiveBox1 != null) {
						ActiveBox1.enabled = true;
					} 
				}
				if (GoToActive2 != null) {
					if (ActiveBox2 != null) {
						ActiveBox2.enabled = true;
					} 
				}
			}

			if (MCHReverbIn == true) {
				MCHReverb.CrossFade ("MCHCaveReverb", 0.5f);
			}
			if (MCHReverbOut) {
				MCHReverb.CrossFade ("MCHCaveReverbOut", 0.5f);
			}
			// All three timed coroutines start on every matching entry. Each one checks its own
			// target for null, so an unassigned slot does nothing after its delay.
			StartCoroutine (Wait ());
			StartCoroutine (Wait1 ());
			StartCoroutine (Wait2 ());
			if (ThisAudio != null) {
				ThisAudio.Play ();
			}
			// DontPlayThisAnim defaults to true, so this object's own clip ThisAnim plays only
			// when the flag is cleared in the inspector.
			if (ThisAnimCo != null && DontPlayThisAnim == false) {
				ThisAnimCo.Play (ThisAnim);
			}
			if (GoToActive != null) {
				GoToActive.SetActive (true);
				// The SoundForActive flags work in reverse: the activated object's AudioSource
				// plays only when its flag is false.
				if (GoActiveAudio != null && SoundForActive == false) {
					GoActiveAudio.Play ();
				}
				if (ActiveBox != null && BCol == true) {
					ActiveBox.enabled = true;
				}
			}
			if (GoToActive1 != null) {
				GoToActive1.SetActive (true);
				if (GoActiveAudio1 != null && SoundForActive1 == false) {
					GoActiveAudio1.Play ();
				}
			}
			if (GoToActive2 != null) {
				GoToActive2.SetActive (true);
				if (GoActiveAudio2 != null && SoundForActive2 == false) {
					GoActiveAudio2.Play ();
				}
			}
			if (GoToDeactive != null) {
				GoToDeactive.SetActive (false);
				// Unity defers Destroy to the end of the frame, so the object is deactivated at
				// once and removed afterwards.
				if (DestoryIt == true) {
					Destroy (GoToDeactive);
				}
			}
			if (GoToDeactive1 != null) {
				GoToDeactive1.SetActive (false);
				if (DestoryIt == true) {
					Destroy (GoToDeactive1);
				}
			}
			if (TriggerManagerActive == true) {
				StartCoroutine (TriggerManagerWait ());
			}
		}
	}

	//For Anim and Audio
	IEnumerator Wait(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		// The pause loop runs before the delay. With Delay 2, an entry made while paused waits
		// until unpause and then 2 more seconds.
		yield return new WaitForSeconds (Delay);
		if (ToPlayAnim != null) {
			if (CrossFade == false) {
				ToPlayAnimCom.Play (Anim);
			}
			if (CrossFade == true) {
				ToPlayAnimCom.CrossFade (Anim, 0.7f);
			}

			if (ToPlayAudioCom != null && DontPlayAudio == false) {
				ToPlayAudioCom.Play ();
			}
		}
	}

	//For anim 2
	IEnumerator Wait1(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (DelayAnim2);
		if (ToPlayAnim2 != null) {
			ToPlayAnimCom2.Play (Anim2);

			if (ToPlayAudioCom2 != null && DontPlayAudio1 == false) {
				ToPlayAudioCom2.Play ();
			}
		}
	}
	//For animator
	IEnumerator Wait2(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (DelayAnimator);
		if (ToPlayAnimator != null) {
			// The Animator is enabled first, so a target whose Animator starts disabled can still
			// crossfade into the named state over 0.1.
			ToPlayAnimatorCo.enabled = true;
			ToPlayAnimatorCo.CrossFade (Animator, 0.1f);
		}
	}
	IEnumerator TriggerManagerWait(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		// After unpause there is a fixed half-second wait before Initiation is called on the
		// TriggerManager cached in Awake.
		yield return new WaitForSeconds (0.5f);
		triggerManager.Initiation ();
	}
}
