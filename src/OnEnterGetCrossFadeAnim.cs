/*
 * This script runs a scripted sequence when an object named ColObject or ColObject2 enters. It
 * switches off its own trigger, can freeze Rima, crossfades up to three legacy animations on
 * objects found by name, animates or moves the camera and can kill Rima after a delay. Start
 * resolves references by name, so each G slot's object must be active and findable at start for
 * its Animation and AudioSource to be cached. Once TransferCamera has set CamtransActive, Update
 * glides the camera holder toward CamTransPos.
 */
using System.Collections;
using UnityEngine;

public class OnEnterGetCrossFadeAnim : MonoBehaviour {

	Animator HUIAnim;
	Animator ButtonAnim;

	public GameObject HealthUI;
	public GameObject ButtonCanvas;

	public string ColObject = "Rima";
	public string ColObject2 = string.Empty;


	//for G1
	public bool G1Audio;
	AudioSource G1AudioSourceCo;
	public string G1ToGetAnim = string.Empty;
	public GameObject GoToDeactive;
	public GameObject GoToDestroy;
	public string G1Anim = string.Empty;
	Animation G1AnimCo;
	public float G1AnimDelay;

	//for G2
	public bool G2Audio;
	AudioSource G2AudioSourceCo;
	public string G2ToGetAnim = string.Empty;
	public string G2Anim = string.Empty;
	Animation G2AnimCo;
	public float G3AnimDelay;

	//for G3
	public bool G3Audio;
	AudioSource G3AudioSourceCo;
	public string G3ToGetAnim = string.Empty;
	public string G3Anim = string.Empty;
	Animation G3AnimCo;

	//RimaDies
	public bool RimaDies;
	RimaMovement rimaMovement;
	RimaHealth rimaHealth;
	public float RimaDeathDelay = 2f;

	//CamAnim
	Animation CamAnimCo;
	public string CamAnim = string.Empty;
	public GameObject MainCamHolder;
	public Transform CamTransPos;//Transform
	public bool TransferCamera;
	public bool CamtransActive;
	public bool CamBool;
	public float CamAnimDelay;
	//GetofRimaTransport
	public bool GetColOff;
	public float GetColOffDelay;

	//thisaudio
	AudioSource ThisAudio;
	public bool ThisAudioBool;
	//GetOffBoxCol
	BoxCollider2D boxCollider2D;

	//RimaPlayable
	public bool RimaPlayable;
	// Use this for initialization
	void Start () {
		boxCollider2D = this.gameObject.GetComponent<BoxCollider2D> ();
		if (RimaDies == true) {
			rimaMovement = GameObject.Find ("Rima").GetComponent<RimaMovement> ();
			rimaHealth = GameObject.Find ("Rima").GetComponent<RimaHealth> ();
			HUIAnim = HealthUI.GetComponent<Animator> ();
			ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
			// ThisAudio is only fetched inside the RimaDies branch, so ThisAudioBool has an effect
			// only when RimaDies is also set.
			if (this.gameObject.GetComponent<AudioSource> () != null) {
				ThisAudio = this.gameObject.GetComponent<AudioSource> ();
			}
		}
		if (RimaPlayable == true) {
			rimaMovement = GameObject.Find ("Rima").GetComponent<RimaMovement> ();
		}
		// This runs from Start, not on entry: after GetColOffDelay the trigger collider is
		// switched off even if nothing has entered.
		if (GetColOff == true) {
			StartCoroutine (WaitGetColOff ());
		}
		CamAnimCo = Camera.main.GetComponent<Animation> ();
		if (GameObject.Find(G1ToGetAnim) != null) {
			G1AnimCo = GameObject.Find (G1ToGetAnim).GetComponent<Animation> ();
			if (G1Audio == true) {
				G1AudioSourceCo = GameObject.Find (G1ToGetAnim).GetComponent<AudioSource> ();
			} 
		}
		if (GameObject.Find(G2ToGetAnim) != null) {
			G2AnimCo = GameObject.Find (G2ToGetAnim).GetComponent<Animation> ();
			if (G2Audio == true) {
				G2AudioSourceCo = GameObject.Find (G2ToGetAnim).GetComponent<AudioSource> ();
			} 
		}
		if (GameObject.Find(G3ToGetAnim) != null) {
			G3AnimCo = GameObject.Find (G3ToGetAnim).GetComponent<Animation> ();
			if (G3Audio == true) {
				G3AudioSourceCo = GameObject.Find (G3ToGetAnim).GetComponent<AudioSource> ();
			} 
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (CamtransActive == true) {
			// Each frame the lerp closes a fixed fraction of the remaining gap, deltaTime times
			// 0.9. At 60 fps that is about 1.5 percent per frame, so the holder eases toward
			// CamTransPos and slows as it nears.
			MainCamHolder.transform.position = Vector3.Lerp (MainCamHolder.transform.position, CamTransPos.position, Time.deltaTime * 0.9f);
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.name == ColObject || col.gameObject.name == ColObject2) {
			boxCollider2D.enabled = false;
			if (RimaPlayable == true) {
				rimaMovement.Playable = false;
			}
			if (ThisAudio != null && ThisAudioBool == true) {
				ThisAudio.Play ();
			}
			if (GoToDeactive != null) {
				GoToDeactive.SetActive (false);
			}

			if (GoToDestroy != null) {
				Destroy (GoToDestroy);
			}
			if(CamBool == true){
				StartCoroutine (CamWait ());
			}
			if (TransferCamera == true) {
				// ProjectileFollow1 on the holder is turned off before CamtransActive hands the
				// holder's position over to Update.
				MainCamHolder.GetComponent<ProjectileFollow1> ().enabled = false;
				CamtransActive = true;
			}
			// Find is repeated on entry, but the clip plays on the Animation cached in Start. The
			// slots fire in the order G1, G3, G2, each crossfading over one second.
			if (GameObject.Find(G1ToGetAnim) != null) {
				G1AnimCo.CrossFade (G1Anim, 1f);
			}
			if (GameObject.Find(G1ToGetAnim) != null && G1Audio == true) {
				G1AudioSourceCo.Play ();
			}
			if (GameObject.Find(G3ToGetAnim) != null) {
				G3AnimCo.CrossFade (G3Anim, 1f);
			}
			if (GameObject.Find(G3ToGetAnim) != null && G3Audio == true) {
				G3AudioSourceCo.Play ();
			}
			if (GameObject.Find(G2ToGetAnim) != null) {
				G2AnimCo.CrossFade (G2Anim, 1f);
			}
			if (GameObject.Find(G2ToGetAnim) != null && G2Audio == true) {
				G2AudioSourceCo.Play ();
			}
			if (RimaDies == true) {
				StartCoroutine (WaitRimaDies ());
			}
		}
	}
	//RimaDies
	IEnumerator WaitRimaDies(){
		yield return new WaitForSeconds (RimaDeathDelay);
		HUIAnim.ResetTrigger ("Active");
		ButtonAnim.ResetTrigger ("Active");
		rimaMovement.Playable = false;
		// After RimaDeathDelay, the Active triggers on the HUD and button Animators are reset,
		// control is taken away and health is forced to -5.
		rimaHealth.currentHealth = -5f;
	}
	//GetOfCol
	IEnumerator WaitGetColOff(){
		yield return new WaitForSeconds (GetColOffDelay);
		boxCollider2D.enabled = false;
	}
	IEnumerator CamWait(){
		yield return new WaitForSeconds (CamAnimDelay);
		CamAnimCo.CrossFade (CamAnim, 0.5f);
	}
}
