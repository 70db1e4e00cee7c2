/*
 * Ends mission four when an object named "CaveDoorButton 2" enters this trigger. In one call it
 * plays the fire element and camera clips and turns off this collider. It also freezes the player
 * "Rima" into a legacy idle clip, mutes GroundCheck and AnimeCam, and queues "Mission 5th" to load
 * after 28 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class TriggerEndofM4th : MonoBehaviour {
	
	private PlayerMovement playerMovement;
	public GameObject FireElement;
	public string CamAnim = string.Empty;
	public GameObject GroundCheck;
	public GameObject AnimeCam;
	public GameObject GoWithSoundToGetAnim;
	private Animator HUIAnim;
	private Animator ButtonAnim;
	public GameObject HealthUI;
	public GameObject ButtonCanvas;
	public string GoWithSoundAnim=string.Empty;
	// Use this for initialization
	void Start () {
		playerMovement = GameObject.Find ("Rima").GetComponent<PlayerMovement> ();
		// HealthUI and ButtonCanvas are not null-checked, so both must be assigned in the
		// Inspector.
		HUIAnim = HealthUI.GetComponent<Animator> ();
		ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		
		// The check is on the name of the object that entered, not on the player.
		if (col.gameObject.name == "CaveDoorButton 2")
		{
			
			// FireElement must have an Animation holding a clip named "FireElement". Its
			// AudioSource is optional.
			FireElement.GetComponent<Animation>().Play("FireElement");
			if (FireElement.GetComponent<AudioSource>() != null)
			FireElement.GetComponent<AudioSource>().Play();
			
			if (GoWithSoundToGetAnim != null)
			if (GoWithSoundToGetAnim.GetComponent<Animation>() != null)
			GoWithSoundToGetAnim.GetComponent<Animation>().Play(GoWithSoundAnim);
			Camera.main.GetComponent<Animation>().Play(CamAnim);
			GetComponent<BoxCollider2D>().enabled=false;
			if (GetComponent<AudioSource>() != null)
			GetComponent<AudioSource>().Play ();
			HUIAnim.ResetTrigger ("Active");
			ButtonAnim.ResetTrigger ("Active");
			GameObject.Find ("Rima").GetComponent<Animator> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<PlayerMovement> ().enabled = false;
			GameObject.Find ("Rima").GetComponent<Animation> ().enabled = true;
			// isKinematic is set to true here and back to false further down in the same call, so
			// the body is not kinematic when this method returns.
			GameObject.Find ("Rima").GetComponent<Rigidbody2D>().isKinematic = true;
			GameObject.Find ("Rima").GetComponent<Animation> ().Play ("RimaIdleLegacy");
			GroundCheck.GetComponent<AudioSource> ().enabled = false;
			
			AnimeCam.GetComponent<AudioSource> ().enabled = false;
			playerMovement.grounded = false;
			GameObject.Find ("Rima").GetComponent<Rigidbody2D>().isKinematic = false;
			// The scene name and the 28-second delay are fixed here, not taken from fields.
			LoadLevelDelayed.Load("Mission 5th",28.0f);
		}
		
		
	}
}
