/*
 * Shows the initiation button UI while "Rima" stands in the trigger and hides it on exit. It also
 * sets RimaMovement.TriggerIni and copies Anim and Go into the button's InitiationButton. Camera
 * fade-in and fade-out are coordinated through CamPlayed. Awake must find every referenced
 * component.
 */
using UnityEngine;

public class TriggerGetTouchDoStuffEnabled : MonoBehaviour
{
	public GameObject InitiationCanvas;
	public GameObject IniButton;
	private Animator anim;
	public Camera cam;
	private Animation CamAnim;
	public string CamAnimationFadeIn = "PressIntiationButtonFadIn";
	public string CamAnimationFadeOut = "PressIntiationButtonFadOut";
	public string Anim = string.Empty;
	public string Go = string.Empty;
	
	private AudioSource ThisAudio;
	private RimaMovement rimaMovement;
	// Use this for initialization
	void Awake()
	{
		anim = InitiationCanvas.GetComponent<Animator> ();
		CamAnim = cam.GetComponent<Animation>();
		ThisAudio = gameObject.GetComponent<AudioSource> ();
		rimaMovement = GameObject.Find ("Rima").GetComponent<RimaMovement> ();
	}
	/// <summary>
	/// True only when this entry started the camera fade-in, so exit queues a fade-out only for a
	/// fade-in that was actually played.
	/// </summary>
	bool CamPlayed;
	void OnTriggerEnter2D (Collider2D col) 
	{
		
		if (col.gameObject.name == "Rima") {
			rimaMovement.TriggerIni=true;
			CamPlayed=false;
			ThisAudio.Play ();
			anim.Play ("InitiationButtonFadeIn");
			IniButton.GetComponent<InitiationButton> ().Anim = Anim;
						// If the camera is already animating, no fade-in is started and CamPlayed
						// stays false.
						if (!CamAnim.isPlaying) {
				CamPlayed=true;
								CamAnim.CrossFade (CamAnimationFadeIn, 0.3f);
						}
			IniButton.GetComponent<InitiationButton> ().GO = Go;
		}
		
	}
	void OnTriggerExit2D (Collider2D col) 
	{
		
		if (col.gameObject.name == "Rima") {
			// PlayQueued starts the fade-out after the current camera clips end instead of cutting
			// them off.
			if(!(CamAnim.isPlaying) || CamAnim.IsPlaying(CamAnimationFadeIn)){
				if(CamPlayed){
					CamAnim.PlayQueued (CamAnimationFadeOut);}
			}
			rimaMovement.TriggerIni=false;
		anim.Play ("InitiationButtonFadeOut");
		}
		
	}
	
}
