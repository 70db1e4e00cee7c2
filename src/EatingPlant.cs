/*
 * Plays the Attack1 or Attack2 animation, chosen by DoubleAttack, while the object named ColObject
 * is inside the trigger. Once that object leaves, the AudioSource is disabled after its sound
 * stops plus one second.
 */
using UnityEngine;
using System.Collections;

public class EatingPlant : MonoBehaviour {
	public string ColObject = "Rima";
	private Animator anim;
	public bool DoubleAttack = true;
	AudioSource ThisAudio;
	PauseMenu pauseMenu;

	void Awake(){
		pauseMenu = GameObject.Find ("PuaseCanvas").GetComponent<PauseMenu> ();
		anim = GetComponent<Animator>  ();
		ThisAudio = GetComponent<AudioSource> ();
	}
	
	void OnTriggerEnter2D(Collider2D Col){
		if (Col.gameObject.name == ColObject) {
			if (DoubleAttack) {
				anim.SetBool ("Attack1", true);
			}
			if (!DoubleAttack) {
				anim.SetBool ("Attack2", true);
			}
			// Stopping WaitAudio on re-entry keeps a pending disable from cutting off the audio.
			StopCoroutine ("WaitAudio");
		}
	}

	void OnTriggerExit2D(Collider2D Col){
		if (Col.gameObject.name == ColObject) {
			if (DoubleAttack) {
				anim.SetBool ("Attack1", false);
			}
			if (!DoubleAttack) {
				anim.SetBool ("Attack2", false);
			}
			StartCoroutine ("WaitAudio");



		}

	}
	IEnumerator WaitAudio(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		while(ThisAudio.isPlaying){
			yield return null;
		}
		yield return new WaitForSeconds (1f);
		ThisAudio.enabled = false;

	}

		




}
