/*
 * Turns on up to two objects after separate delays when ColObject enters the trigger. It can also
 * play sound and animation on the first of them, and an exit clip on leaving. Awake caches
 * components so the trigger and coroutine code only null-check the cached fields.
 */
using UnityEngine;
using System.Collections;

public class TriggerEnterSetActive : MonoBehaviour {

	public GameObject ToBeActive;
	public string ToBeActiveAnim = string.Empty;
	public string ToBeActiveAnimExit= string.Empty;
	public float DelayActive;
	public bool ActiveAudio = true;
	public GameObject ToBeActive1;
	public float DelayActive1;
	public bool ActiveAnim;
	public string ColObject = "Rima";
	private AudioSource ToBeActiveAudio;
	private Animation ToBeActiveAnimation;
	private	BoxCollider2D ThisBoxCol;
	public bool BeMulticol;
	private AudioSource ThisAudio;
	public bool OnExit;
	// Use this for initialization
	void Awake()
	{
		// ThisAudio and the ToBeActive components stay null when missing, which makes each related
		// play step optional.
		if(gameObject.GetComponent<AudioSource>() != null)
		{
			ThisAudio = gameObject.GetComponent<AudioSource>();
		}
		if(ToBeActive != null)
		{
			if(ToBeActive.GetComponent<Animation>() != null)
			{
				ToBeActiveAnimation = ToBeActive.GetComponent<Animation>();
			}
		}
		if(ToBeActive != null)
		{
			if(ToBeActive.GetComponent<AudioSource>() != null)
			{
				ToBeActiveAudio = ToBeActive.GetComponent<AudioSource>();
			}
		}
		ThisBoxCol = gameObject.GetComponent<BoxCollider2D> ();
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		
		if (col.gameObject.name == ColObject) {
			// Unless BeMulticol is set, the collider turns off after the first valid entry, so the
			// sequence runs once.
			if(!BeMulticol){ThisBoxCol.enabled=false;}
			if (ThisAudio != null)
				ThisAudio.Play ();
			// Each coroutine counts its own delay. With DelayActive 2 and DelayActive1 0,
			// ToBeActive1 appears at once and ToBeActive after 2 s.
			StartCoroutine (WaitActive());
			StartCoroutine (WaitActive1());
		}
		
	}
	void OnTriggerExit2D (Collider2D col) {
		
		// The exit clip plays only when OnExit and ActiveAnim are both true and ToBeActive had an
		// Animation at Awake.
		if (col.gameObject.name == ColObject && OnExit)
		{
			if(ToBeActiveAnimation != null)
			if(ActiveAnim)
			ToBeActiveAnimation.Play(ToBeActiveAnimExit);
			
		}
		
	}
	IEnumerator WaitActive()
	{
		yield return new WaitForSeconds (DelayActive);
		if(ToBeActive != null)
		ToBeActive.SetActive (true);
		
		// ActiveAudio and ActiveAnim let sound and animation be skipped even when the components
		// exist.
		if (ToBeActiveAudio != null)
			if(ActiveAudio)
			ToBeActiveAudio.Play();
		
		if (ToBeActiveAnimation != null)
			if(ActiveAnim)
			ToBeActiveAnimation.Play(ToBeActiveAnim);
	
		
		
	}
	IEnumerator WaitActive1()
	{
		yield return new WaitForSeconds (DelayActive1);
		
		if(ToBeActive1 != null)
			ToBeActive1.SetActive (true);
		
		
		
	}
}
