/*
 * Lets the hero, found by the scene name "Rima", push or pull a rock or crate. Entering its
 * trigger while grounded and facing the allowed way shows a tap-and-hold prompt, starts a camera
 * hint and a sound, and sets RimaMovement.Pulling. Leaving the trigger, or a call to CenterDone
 * when the object reaches the hero, clears Pulling, fades the prompts and starts WaitOut, which
 * lets the trigger fire again 0.8 s later. The Inside and TCamFadeOut flags pair each fade-in with
 * a single fade-out. Landing on ground can straighten the object and briefly lock its spin.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Rock and crate script.
/// </summary>
public class PullScript : MonoBehaviour 
{		
		private RimaMovement rimaMovement;
		/// <summary>
		/// Push allows starting while facing right and Pull while facing left; clearing Active
		/// makes the trigger ignore the hero.
		/// </summary>
		public bool Push, Pull, Active = true;
		private Animator ButtonHoldCanvas;
		public Camera TCam;
		private Animation TCamAnimCo;
		/// <summary>
		/// True while the camera hint started here still needs fading out; while it is set, no new
		/// push or pull can begin.
		/// </summary>
		private bool TCamFadeOut;
		/// <summary>
		/// Set when a push or pull starts and cleared by WaitOut 0.8 s after it ends, so walking
		/// straight back in does not restart it.
		/// </summary>
		private bool Inside;
		private PolygonCollider2D PolyCol;
		
		public bool HasSurface;
		public GameObject SurfaceEdge;
		
		private AudioSource ThisAudio;
		
		// Grab and Throw.
		public bool HasCenter;
		/// <summary>
		/// Once true, the trigger no longer starts a push or pull; in this script only CenterDone
		/// sets it.
		/// </summary>
		public bool CenterIn;
		public GameObject Center;
		public bool SetRotation;
		
		private Rigidbody2D Body;
		/// <summary>
		/// Gravity scale as it was at Awake, restored when the object lands.
		/// </summary>
		private float FGravity;

		private PauseMenu pauseMenu;

		void Awake(){
			// Objects are looked up by scene name, so these lookups depend on objects named
			// "PuaseCanvas", "Rima" and "InitiationCanvas" existing.
			pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();

				Body = GetComponent<Rigidbody2D> ();
				FGravity = Body.gravityScale;

			if (GetComponent<AudioSource> () != null) {
				ThisAudio = GetComponent <AudioSource>();
			}
				// Ignoring collision.
				if (HasSurface) {
						// Ignoring collison.
						Physics2D.IgnoreCollision(GameObject.Find("Rima").GetComponent<BoxCollider2D>(), SurfaceEdge.GetComponent<PolygonCollider2D>());
				}
				TCamAnimCo = TCam.GetComponent <Animation> ();
				ButtonHoldCanvas = GameObject.Find("InitiationCanvas").GetComponent <Animator>();
				rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
				// This object's polygon collider never collides with the hero's box collider,
				// which leaves the trigger as the way the two interact.
				Physics2D.IgnoreCollision(GameObject.Find("Rima").GetComponent<BoxCollider2D>(),GetComponent<PolygonCollider2D>());
		}


		// When Player Get Inside The Initiator Trigger.
		void OnTriggerEnter2D (Collider2D col){
				// Which One Is Not For Pulling And Pusshing(P).					
				if (col.gameObject.name == "Rima" && CenterIn == false && Active == true) {
						// Pullin.
						if ((rimaMovement.facingRight == false) && (Pull == true) && TCamFadeOut == false && rimaMovement.Pullable == false && Inside == false && rimaMovement.Grounded == true) {
								// If Player Is Grounded And The Trigger Is Active.
								Inside = true;
								// Triggering The Initiator Button (MC).
								ButtonHoldCanvas.Play ("InitiationButton1FadeIn");
								// Triggering The Camera For Telling The Player To Tap and Hold.
								if (TCamAnimCo.isPlaying == false) {
										// Triggering The Camera.
										TCamAnimCo.PlayQueued ("TCamTapAndHoldFadeIn");
										// An Animation Is Attached To The TCam, And It Should Be Fadedout Later.
										// So This Is For Doing That.
										TCamFadeOut = true;
								}
								// Telling RimaMovement That Push/Pull Pushed is Equal To True As Well.
								rimaMovement.Pulling = true;
								// TCamTapHold, Which Could Be True Or False By Pressing On Screen, is Now False.
								rimaMovement.TCamTapHold = false;
								// If Audio Exist.
								if (ThisAudio != null) {
										// Turning The Audio On.
										ThisAudio.enabled = true;
										// Playing.
										ThisAudio.Play();
								}
						}
						// Pushin.
						if ((rimaMovement.facingRight == true) && (Push == true) && TCamFadeOut == false && rimaMovement.Pullable == false && Inside == false && rimaMovement.Grounded == true) {
								// The Same As Above, Except This Is For Pushing.
								Inside = true;
								ButtonHoldCanvas.Play ("InitiationButton1FadeIn");
								// The hint is queued, and TCamFadeOut set, only when the camera
								// animation is idle, so a hint already playing is not faded out by
								// this object.
								if (TCamAnimCo.isPlaying == false) {
										TCamAnimCo.PlayQueued ("TCamTapAndHoldFadeIn");
										TCamFadeOut = true;
								}
								rimaMovement.Pulling = true;
								rimaMovement.TCamTapHold = false;
								if (ThisAudio != null) {
										ThisAudio.enabled = true;
										ThisAudio.Play();
								}
						}
				}
		}

		// The Rock Has Reached The Player.
		public void CenterDone(){
				// True.
				CenterIn = true;
				// False Because It Has Reached It's Center And It's Going To Be Lifted & Carried.
				rimaMovement.Pulling = false;
				// TCamTapHold is false if we won't hold button anymore.
				if (rimaMovement.TCamTapHold == false && TCamFadeOut == true) {
						// We Wouldn't Touch The Initiator Button And Just Let It Do It's Work.
						TCamAnimCo.CrossFade ("TCamTapAndHoldFadeOut", 0.2f);
						TCamFadeOut = false;
				}
				// Helps To Fade InitiatorButton.
				if (Inside == true) {
						// Runs only if this object raised the prompt, whatever the state of the
						// camera hint.
						ButtonHoldCanvas.CrossFade ("InitiationButton1FadeOut", 0.2f);
				}
						// If Due to Some Other Issuses, The Animation Doesn't Play Once.
						TCamFadeOut = false;
						// We Stop The Coroutine.
						StopCoroutine ("WaitOut");
						// Out.
						StartCoroutine ("WaitOut");
						// If Audio Exist.
						if (ThisAudio != null) {
								// It's Off.
								ThisAudio.enabled = false;
						}

		}

		void OnCollisionEnter2D(Collision2D Col){
				if(Col.gameObject.layer == LayerMask.NameToLayer("Ground") && SetRotation == true){
						// Zeroes the z component of the rotation to stand the object upright;
						// SetRotation is cleared here, so this runs once until something sets it
						// again.
						transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, 0, transform.rotation.w);
							// A huge angular drag stops any spin left from the landing;
							// WaiteAnglurDrag resets it to 0 five seconds later.
							Body.angularDrag = 1000000;
							Body.gravityScale = FGravity;
					SetRotation = false;
					StartCoroutine("WaiteAnglurDrag");
				}
			
		}

		// OutTrigger.
		void OnTriggerExit2D (Collider2D col){
			if (col.gameObject.name == "Rima"){
				// Any exit by the hero clears IsMovingTheObject, even when the rest of the exit
				// handling below is skipped.
				rimaMovement.IsMovingTheObject = false;
			}
				// When someone exits.
				if (col.gameObject.name == "Rima") {
						// If anything hasn't done!
						if (rimaMovement.HoldButton == false || rimaMovement.Grounded == true) {
								// Stop pulling or pushing.
								rimaMovement.Pulling = false;
								// TCamTapHold is false if we won't hold button, fade out part of tap and hold camera.
								if (rimaMovement.TCamTapHold == false && TCamFadeOut == true) {
										// Fade out it.
										TCamAnimCo.CrossFade ("TCamTapAndHoldFadeOut", 0.2f);
										TCamFadeOut = false;
								}
								// If inside, fade else button out.
								if (Inside == true) {
										ButtonHoldCanvas.CrossFade ("InitiationButton1FadeOut", 0.2f);
								}
								// If due to some other issues, the animation doesn't play once.
								TCamFadeOut = false;
								// Now going out.
								StopCoroutine ("WaitOut");
								// Stopping by name before restarting makes the 0.8 s wait start
								// over from this exit instead of running twice.
								StartCoroutine ("WaitOut");
								// If audio exist, it's off.
								if (ThisAudio != null) {
										ThisAudio.enabled = false;
								}
						}
				}
		}

		// Wait for going out.
		IEnumerator WaitOut(){
		// The pause state is checked only before the timed wait; once WaitForSeconds has begun it
		// is not checked again.
		while(pauseMenu.IsPuased){
			yield return null;
		}
				yield return new WaitForSeconds(0.8f);
				Inside = false;
		}

		IEnumerator WaiteAnglurDrag(){
		while(pauseMenu.IsPuased){
			yield return null;
		}
			yield return new WaitForSeconds (5);
				Body.angularDrag = 0;
		}
}
