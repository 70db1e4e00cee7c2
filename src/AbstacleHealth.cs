/*
 * Gives a breakable obstacle health that each "LightBullet" trigger lowers by DamageAmount, and
 * runs a one-time sequence when that health reaches zero. Update watches currentHealth and a set
 * of one-shot flags (Alive, Death, EnterToAnim, RimaStop, MCam, TCam), so each step runs once.
 * Those steps hand targeting back to RimaMovement, play death and camera animations, toggle linked
 * objects and can stop the hero. Timed coroutines then play two more animations with sounds, start
 * a camera glide toward CamTransPos after 1.2 s, and after Delay give back control and UI and end
 * the glide.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
///  Getting damage From The Army Light (MC)/
/// </summary>
public class AbstacleHealth : MonoBehaviour {

		// For Killing Enemy, First Shot Bullet Light.
		public GameObject HealthUI, ButtonCanvas;
		private RimaMovement rimaMovement;
		// If using animation for killing the enemy.
		public bool DeathAnim;
		/// <summary>
		/// With 100 health and 30 damage, hits leave 70, 40, 10 and then -20, so the fourth hit
		/// destroys it.
		/// </summary>
		public int currentHealth = 100;
		public int DamageAmount = 30;
		// The animation value in the inspector.
		public string GoDeathClip = string.Empty;
		private Animator HUIAnim, ButtonAnim;
		private bool Death;
		private bool Alive = true;

		// Stop rima when hit.
		public bool RimaStop;

	
		// Anim in Delay.
		public float Delay;

		public bool MCam, TCam;
		public Camera TextCam;
		public string MCamAnimation = string.Empty;
		public string TCamAnimation = string.Empty;

		// Go to when hit. G(A) is active and G is not active.
		public GameObject GoToActive1;
		public GameObject GoToDeactive2;
		public GameObject GoToDeactive3;

		// Play first anim.
		public GameObject Go1ToPlayAnim;
		// The animation value in the inspector.
		public string Go1Anim = string.Empty;
		// Delay for anim1.
		public float Go1AnimDelay;
		private Animation Go1ToPlayAnimation;
		private Animation Go2ToPlayAnimation;
		private Animation TCamAnim;
		private Animation CamAnimation;
		// If using animation for killing the enemy.
		private Animation GoDeathAnim;
		// Boss Audio.
		private AudioSource Go1ToPlayAnimAudio, Go2ToPlayAnimAudio;
		public bool Go1Audio;

		// Play Second Audio.
		public GameObject Go2ToPlayAnim;
		// The animation value in the inspector.
		public string Go2Anim = string.Empty;
		// Delay for anim2.
		public float Go2AnimDelay;
		public bool Go2Audio;

		// Main Camera Folow For Boss Area.
		public GameObject MainCamHolder;
		public Transform CamTransPos;
		public bool TransferCamera, CamtransActive;

		// If Disable the Collider While Dead.
		public bool GetBoxColOff;

		private ProjectileFollow1 projectileFollow1;
		private BoxCollider2D ThisBox;

		/// <summary>
		/// Guards the single start of the death coroutines and the linked-object toggles.
		/// </summary>
		private bool EnterToAnim = true;

		public bool RimaIn;

		private PauseMenu pauseMenu;

		void Awake(){
			pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
				if (gameObject.GetComponent<BoxCollider2D>() != null){
				ThisBox = gameObject.GetComponent<BoxCollider2D>();
			}
				if (MainCamHolder != null) {
						projectileFollow1 = MainCamHolder.GetComponent <ProjectileFollow1> ();
				}
				if (Go1ToPlayAnim != null) {
						if (Go1ToPlayAnim.GetComponent<Animation> () != null) {
								Go1ToPlayAnimation = Go1ToPlayAnim.GetComponent<Animation> ();
						}
						if (Go1ToPlayAnim.GetComponent<AudioSource> () != null) {
								Go1ToPlayAnimAudio = Go1ToPlayAnim.GetComponent <AudioSource> ();
						}

				}
				if (Go2ToPlayAnim != null) {
						if (Go2ToPlayAnim.GetComponent<Animation> () != null) {
								Go2ToPlayAnimation = Go2ToPlayAnim.GetComponent<Animation> ();
						}
						if (Go2ToPlayAnim.GetComponent<AudioSource> () != null) {
								Go2ToPlayAnimAudio = Go2ToPlayAnim.GetComponent <AudioSource> ();
						}
				}

				rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
				if (HealthUI != null) {
						HUIAnim = HealthUI.GetComponent<Animator> ();
				}
				if (ButtonCanvas != null) {
						ButtonAnim = ButtonCanvas.GetComponent<Animator> ();
				}
				// The main camera's Animation is cached even when MCam is off; the MCam step
				// relies on it.
				CamAnimation = Camera.main.GetComponent <Animation>();
				if (TextCam != null) {
						TCamAnim = TextCam.GetComponent<Animation> ();
				}
				if (gameObject.GetComponent<Animation> () != null) {
						GoDeathAnim = gameObject.GetComponent<Animation> ();
				}
		}


		/// <summary>
		/// Each block below is guarded by a flag it clears, so the death sequence advances once.
		/// Death is set lower down and read at the top on the next frame. There it sets
		/// RimaMovement.SearchForEnemy, and clears Shootable when RimaMovement reports no other
		/// enemy.
		/// </summary>
		void Update(){
				// Searching for another enemy (E).
				if (Death == true) {
						// Called (E).
						rimaMovement.SearchForEnemy = true;
						// Not Dead Anymore.
						Death = false;
						// Means Rima Don't Have Enemy Anymore.
						if (rimaMovement.AnotherEnemy == false) {
								// Rima Is Not Shootable No Aim, no shoot, but can still move.
								rimaMovement.Shootable = false;
						}
						// If rima still has an enemy.
						rimaMovement.AnotherEnemy = false;
				}
				// When Dead.
				// Current health is less than 0.
				if (currentHealth <= 0 && Alive == true) {
						// Not Alive.
						Alive = false;
						// Death.
						Death = true;

						// Moving camera.
						if (TransferCamera == true) {
								// The camera glide begins 1.2 s after death, through CamTransWait.
								StartCoroutine (CamTransWait ());
						}
				}

				// If Dying Is Animated.
				if (DeathAnim == true && currentHealth <= 0 && Death == true) {
						// Only Play This Once: the hand-off above clears Death on the next frame.
						// Play Death Animation.
						GoDeathAnim.Play (GoDeathClip);
						// Done only when GetBoxColOff is set; it ends contact with this collider
						// once the death animation starts.
						if (ThisBox != null && GetBoxColOff == true) {
								ThisBox.enabled = false;
						}
				}
				// Camera Transfer Script.
				if (CamtransActive == true && MainCamHolder != null) {
						projectileFollow1.enabled = false;
						// Lerping by 0.7 x deltaTime closes a fixed share of the remaining
						// distance each frame, about 1.2% at 60 fps, so the camera eases toward
						// the target. The follow script is switched off meanwhile so it does not
						// pull the holder back.
						MainCamHolder.transform.position = Vector3.Lerp (MainCamHolder.transform.position, CamTransPos.position, Time.deltaTime * 0.7f);
				}
				// While Dying, The Delay In Enemy Death.
				if (currentHealth <= 0 && EnterToAnim == true) {
						// Cleared at once so the three coroutines and the object toggles below
						// start a single time.
						EnterToAnim = false;
						StartCoroutine (Wait ());
						StartCoroutine (Wait1 ());
						StartCoroutine (Wait2 ());
						
						// While Dying - After Dying.
						if (GoToActive1 != null) {
								GoToActive1.SetActive (true);
						}
						if (GoToDeactive2 != null) {
								GoToDeactive2.SetActive (false);
						}
						if (GoToDeactive3 != null) {
								GoToDeactive3.SetActive (false);
						}
				}
				// After Dying.
				if (currentHealth <= 0 && Alive == false && RimaStop == true) {
						if (HUIAnim != null) {
								HUIAnim.SetBool ("Active", false);
						}
						if (ButtonAnim != null) {
								ButtonAnim.SetBool ("Active", false);
						}
						// When RimaStop is set, the hero and its UI are stopped in the same frame
						// as death; Wait restores both after Delay.
						rimaMovement.Playable = false;
						RimaStop = false;
				}
				// Playing camera after dying - Bigger.
				if (currentHealth <= 0 && Alive == false && MCam == true) {
						// MCam and TCam are cleared after their cross-fades, so each camera
						// animation plays once.
						CamAnimation.CrossFade (MCamAnimation, 0.4f);
						MCam = false;
				}
				if (currentHealth <= 0 && Alive == false && TCam == true) {
						TCamAnim.CrossFade (TCamAnimation, 0.4f);
						TCam = false;
				}
		}

		/// <summary>
		/// Hits after health reaches zero, or while this component is disabled, are ignored, so
		/// health stops changing once the obstacle is dead.
		/// </summary>
		void OnTriggerEnter2D(Collider2D Col){
				// MC Light Bullet.
				if (Col.gameObject.tag == "LightBullet" && currentHealth > 0 && enabled) {
						// Taking damage.
						currentHealth -= DamageAmount;
						// Rima Is Not Completely Got The Enemy (PB).
						rimaMovement.Completed = false;
				}
		}

		// Wait Until Enemy Dies.
		IEnumerator Wait(){
		// The pause state is checked only before the delay; once the timed wait has begun it is
		// not checked again.
		while(pauseMenu.IsPuased){
			yield return null;
		}
				yield return new WaitForSeconds (Delay);
				// Active Animatotion.
				if (HUIAnim != null) {
						HUIAnim.SetBool ("Active", true);
				}
				if (ButtonAnim != null) {
						ButtonAnim.SetBool ("Active", true);
				}
				// Gives control back, ends the camera glide and hands the camera holder back to
				// its follow script.
				rimaMovement.Playable = true;
				CamtransActive = false;
				if (MainCamHolder != null) {
						projectileFollow1.enabled = true;
				}
		}

		// Wait For Loned.
		IEnumerator Wait1(){
		while(pauseMenu.IsPuased){
			yield return null;
		}
				yield return new WaitForSeconds (Go1AnimDelay);
				// Each animation and sound plays only if its object was assigned and had that
				// component when Awake ran.
				if (Go1ToPlayAnim != null && Go1ToPlayAnimation != null) {
						Go1ToPlayAnimation.Play (Go1Anim);
				}
				if (Go1ToPlayAnim != null && Go1ToPlayAnimAudio != null && Go1Audio == true) {
						Go1ToPlayAnimAudio.Play ();
				}
		}

		// Wait two.
		IEnumerator Wait2(){
		while(pauseMenu.IsPuased){
			yield return null;
		}
				yield return new WaitForSeconds (Go2AnimDelay);
				if (Go2ToPlayAnim != null && Go2ToPlayAnimation != null) {
						Go2ToPlayAnimation.Play (Go2Anim);
				}
				if (Go2ToPlayAnim != null && Go2ToPlayAnimAudio != null && Go2Audio == true) {
						Go2ToPlayAnimAudio.Play ();
				}
		}

		// Wait before moving the camera.
		IEnumerator CamTransWait(){
		while(pauseMenu.IsPuased){
			yield return null;
		}
				// From here on, Update moves the camera holder each frame until Wait clears
				// CamtransActive; with a Delay of 1.2 s or less Wait has ended the glide already.
				yield return new WaitForSeconds (1.2f);
				if (Delay > 1.2f) {
						CamtransActive = true;
				}
		}
}
