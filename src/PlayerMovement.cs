/*
 * Runs the hero's movement each frame. Update reads the keyboard axis and the hInput value set
 * through StartMoving, writes horizontal velocity, flips the sprite and calls Jump on the Jump
 * button. Jump picks a ground jump, wall jump, jump off a wall or double jump from grounded and
 * Blocked. Update recomputes those two with linecasts near its end, so each jump uses the previous
 * frame's contact state. Short coroutines later reset the flags the jumps set. Shoot spawns one
 * light bullet, and Update then moves it toward the closest living Enemy-tagged object each frame.
 */
using UnityEngine;
using System.Collections;

public class PlayerMovement : MonoBehaviour
{



		/// <summary>
		/// Gates all three wall-jump branches in Jump; two of them clear it, and BlockJumpWait sets
		/// it back after 0.4 s, so those wall jumps are at least that far apart.
		/// </summary>
		public  bool BlockJump;

		public LayerMask playerMask;
		/// <summary>
		/// When set, a ground jump arms DobuleJump, allowing one extra jump in the air.
		/// </summary>
		public bool DobuleJumpCap;

		private Transform myTrans;
		private Transform tagGround;
		private Transform tagBlock;
		private Transform tagGround1;
		private Transform tagGround2;
		private Transform tagBlock1;
		private Transform tagBlock2;
		private Rigidbody2D myBody;

		public bool grounded;
		public bool Blocked;
		public GameObject AnimeCamera;
		public GameObject GroundCheck;
		public GameObject AirBlock;
		public GameObject Mash;
		public GameObject LightBullet;
		public Transform LightBird;
		public GameObject BirdLight;
		public GameObject LightBirdShootSound;
		public GameObject AttackParticle;
		/// <summary>
		/// Static, so the one tracked light bullet is shared by every instance of this component;
		/// Update moves whatever it references.
		/// </summary>
		public static GameObject Instantiated;
		/// <summary>
		/// Shoot spawns a bullet only while this is false, and no method in this class sets it back
		/// to false.
		/// </summary>
		public bool Completed;
		/// <summary>
		/// Only read here: while it is false, every grounded frame replays the glide-ending
		/// sequence.
		/// </summary>
		public bool MashFlayBool;
		public float VSpeed;
		public bool DobuleJump;
		public GameObject DoubleJumpShap;
		private AudioSource AnimeAudio;
		private AudioSource AirBlockAudio;
		private Animator anim;
		public float speed = 10f;
		public float jumpVelocity = 10f;
		/// <summary>
		/// Unlike the keyboard axis, which is read every frame, this keeps its value until
		/// StartMoving sets it again.
		/// </summary>
		public float hInput;
		private Animation anima;
		private AudioSource ShootSound;
		private ParticleSystem ATP;
		private Light BFLight;
		private BulletTrigger BT;
		public GameObject DoubleJumpSound;
		public GameObject TouchGroundSound;
		public GameObject DustForStop;
		public GameObject DustForUnground;

		public bool canMoveInAir = true;
		public bool facingRight = true;

		/// <summary>
		/// How long Wait waits before hiding Mash, so MashEnd can play first.
		/// </summary>
		public float Delay = 0.1f;

		private bool wallJump;

		private bool TurnAllow = true;
		private  bool wallJumpOff;
		private  bool TimeToMoveBack;
		/// <summary>
		/// Startgravity is the body's gravity scale at Start. Maxgravity is eight times that, so 3
		/// becomes 24; it holds the hero against a wall while the player pushes into it.
		/// </summary>
		private float Startgravity;
		private float Maxgravity;



		// Use this for initialization
		void Start ()
		{

				VSpeed = gameObject.GetComponent<Rigidbody2D>().velocity.y;
				AnimeAudio = AnimeCamera.GetComponent<AudioSource>();

				if (LightBirdShootSound != null) {
						ShootSound = LightBirdShootSound.GetComponent<AudioSource> ();
				}
				if (AttackParticle != null) {
						ATP = AttackParticle.GetComponent<ParticleSystem> ();
				}
				if (BirdLight != null) {
						BFLight = BirdLight.GetComponent<Light> ();
				}

				anim = GetComponent<Animator> ();
				myBody = GetComponent<Rigidbody2D> ();

				myTrans = transform;

				// A name containing "/" is looked up as a path under a root object with this
				// object's name. A missing child makes Find return null, and reading .transform
				// then throws.
				tagGround = GameObject.Find (name + "/GroundCheck").transform;
				tagGround1 = GameObject.Find (name + "/GroundCheck1").transform;
				tagGround2 = GameObject.Find (name + "/GroundCheck2").transform;
				tagBlock = GameObject.Find (name + "/BlockedCheck").transform;
				tagBlock1 = GameObject.Find (name + "/BlockedCheck1").transform;
				tagBlock2 = GameObject.Find (name + "/BlockedCheck2").transform;

				anima = Mash.GetComponent<Animation> ();

				AirBlockAudio = AirBlock.GetComponent<AudioSource>();

				// Read before any code here changes gravityScale, so the later resets return to
				// the Inspector value.
				Startgravity = myBody.gravityScale;
				Maxgravity = myBody.gravityScale * 8;
		}
	
		// Update is called once per frame
		void Update ()
		{



				//movement: in case PlayerInput.cs -> void HorizontalMovement  asimilate that for Mobile
				float move = Input.GetAxis ("Horizontal");

				//------------------------------------------

				Vector2 PlayerVelocity = myBody.velocity;

				// Input is only compared with zero, so a keyboard axis of 0.3 still gives the full
				// speed of 10. When keyboard and hInput disagree, right wins because it is tested
				// first.
				if (move > 0 || hInput > 0) {

						//right
						PlayerVelocity.x = 1f * speed;
						myBody.velocity = PlayerVelocity;
				} else if (move < 0 || hInput < 0) {

						//left
						PlayerVelocity.x = -1f * speed;
						myBody.velocity = PlayerVelocity;
				} else {

						//none
						PlayerVelocity.x = 0f * speed;

						// With no input the horizontal speed is zeroed, so the hero stops at once
						// and only vertical velocity carries over.
						myBody.velocity = PlayerVelocity;
				}

				//Running animation check
				if (Mathf.Abs (move) > 0 || Mathf.Abs (hInput) > 0) {
						anim.SetFloat ("Speed", 1);
				} else {
						anim.SetFloat ("Speed", 0);
				}

				// If the input is moving the player right and the player is facing left...
				if (move > 0 && !facingRight && TurnAllow)
						// ... flip the player.
						Flip ();
				// Otherwise if the input is moving the player left and the player is facing right...
				else if (move < 0 && facingRight && TurnAllow)
						// ... flip the player.
						Flip ();

				// Jump runs before the linecasts further down, so it sees grounded and Blocked
				// from the previous frame.
				if (Input.GetButtonDown ("Jump")) {
						Jump ();
				}

				// For the 0.12 s that wallJump is true, the hero is eased each frame toward a
				// point 6 units behind its facing and 5 up. t = deltaTime*7 is about 0.117 at 60
				// fps, so that is roughly 0.7 units sideways per frame.
				if (wallJump && facingRight) {
						transform.position = Vector3.Lerp (transform.position, transform.position + new Vector3 (-6, 5, 0), Time.deltaTime * 7);
			
				}

				if (wallJump && !facingRight) {
						transform.position = Vector3.Lerp (transform.position, transform.position + new Vector3 (6, 5, 0), Time.deltaTime * 7);

				}

				// After a jump off a wall, TimeToMoveBack pulls the hero back 5 and down 12 at t =
				// deltaTime*5, until a landing or a double jump clears it.
				if (wallJumpOff && facingRight && TimeToMoveBack) {
						transform.position = Vector3.Lerp (transform.position, transform.position + new Vector3 (-5, -12, 0), Time.deltaTime * 5);
			
				}
		
				if (wallJumpOff && !facingRight && TimeToMoveBack) {
						transform.position = Vector3.Lerp (transform.position, transform.position + new Vector3 (5, -12, 0), Time.deltaTime * 5);
			
				}

				//--------------------------Blocked-----------------------------------------------
				if (!grounded && Blocked) {

						anim.SetBool ("Blocked", true);

						if (DoubleJumpSound != null) {
								DoubleJumpSound.SetActive (false);
						}
			
						//slow gravity
						if (Mathf.Abs (PlayerVelocity.x) == 0) {

								// Not pressing sideways against the wall keeps normal gravity, so
								// the hero slides down at the usual rate.
								myBody.gravityScale = Startgravity;
						}
						//fast gravity-stop on wall
						if (Mathf.Abs (PlayerVelocity.x) > 0 && !wallJump) {

				
								// Pushing into the wall in the air multiplies gravity by eight;
								// wallJump spares the 0.12 s after a wall jump so the upward push
								// is not cancelled.
								myBody.gravityScale = Maxgravity;
						}
			
						AirBlockAudio.enabled = true;

						if (!AirBlockAudio.isPlaying) {
								AirBlockAudio.Play ();
						}

			
				} else {
						// Stopping and disabling the source as soon as the wall state ends keeps
						// the sliding sound from lingering.
						AirBlockAudio.Stop ();
						AirBlockAudio.enabled = false;
				}
		//-------------------------------------------------------------------------------------------------------

				if (Blocked == false) {

						// Several later steps rewrite gravityScale in the same frame and the last
						// one wins, so a grounded frame with MashFlayBool false ends at 5.5.
						myBody.gravityScale = Startgravity;
				}

		//Stop dust check
				if (hInput == 0 && grounded) {
						// Only hInput is tested here, not the keyboard axis.
						DustForStop.SetActive (true);
				}
		
				if (hInput != 0f) {
						DustForStop.SetActive (false);
				}

		// Neon bullets movement
				if (Instantiated != null) {

						// The bullet moves only while a living target lies within 150 units;
						// otherwise it stays where it is.
						if (GetClosestTarget ("Enemy") != null) {
				
								if (BT.Hit == false) {
					
										// Lerp with t = deltaTime*10 covers about a sixth of the
										// remaining gap per frame at 60 fps, so the bullet slows
										// as it closes in. Destroy with delay 5 is scheduled again
										// each frame, and the earliest call removes the bullet.
										Instantiated.transform.position = Vector3.Lerp (Instantiated.transform.position, GetClosestTarget ("Enemy").transform.position, Time.deltaTime * 10) + new Vector3 (0, 0, 0.5f);

										Destroy (Instantiated, 5);
								}
						}
				}

				//Grounded check
				if (grounded) {

						// Landing resets the wall-jump state: gravity, TimeToMoveBack, wallJumpOff
						// and the facing lock are cleared, and the jump animator flags drop.
						myBody.gravityScale = Startgravity;

						TimeToMoveBack = false;
						TurnAllow = true;

						wallJumpOff = false;
						anim.SetBool ("Jump", false);
						anim.SetBool ("DuboleJump", false);

						if (DoubleJumpSound != null) {
								DoubleJumpSound.SetActive (false);
						}

						// These two objects are opposites: exactly one is active, depending on
						// grounded.
						TouchGroundSound.SetActive (true);
						DustForUnground.SetActive (false);

				}
		
				if (!grounded) {
						TouchGroundSound.SetActive (false);
						DustForUnground.SetActive (true);

				}

				if (grounded && !MashFlayBool) {

						// Runs every grounded frame while MashFlayBool is false: each time it
						// starts a new Wait and replays MashEnd, the same steps as DontMashFlay.
						StartCoroutine (Wait ());
						Mash.GetComponent<Animation>().Play ("MashEnd");
						anim.ResetTrigger ("Fly");
						gameObject.GetComponent<Rigidbody2D> ().gravityScale = 5.5f;
				}
	

				// Footstep audio runs only for hInput while grounded and not blocked; keyboard
				// movement does not start it.
				if (hInput > 0f || hInput < 0f) {

						if (grounded && !Blocked) {

								AnimeAudio.enabled = true;

								if (!AnimeAudio.isPlaying) {

										AnimeAudio.Play ();
								}

						} else {

								AnimeAudio.enabled = false;

								AnimeAudio.Stop ();
						}
				} else {

						AnimeAudio.enabled = false;

						AnimeAudio.Stop ();
				}

				////keeping z axis between 25 and 335
				float langle = transform.localEulerAngles.z;
				
				// localEulerAngles.z is reported in 0–360, so tilts up to 25 degrees either way
				// are kept. 30 is set to 25, 300 (a -60 tilt) to 335, and exactly 180 matches
				// neither range.
				if (langle >= 25f && langle < 180f) {

						
						transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x,
				                                          transform.localEulerAngles.y, 25f);

				}
				
				if (langle > 180f && langle <= 335f) {

						transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x,
				                                          transform.localEulerAngles.y, 335f);
				}

				// Grounded check
				grounded = Physics2D.Linecast (myTrans.position, tagGround.position, playerMask) || Physics2D.Linecast (myTrans.position, tagGround1.position, playerMask) || Physics2D.Linecast (myTrans.position, tagGround2.position, playerMask);
		
		//set visual grounded
				anim.SetBool ("Ground", grounded);
		
		
				// Blocked check
				Blocked = Physics2D.Linecast (myTrans.position, tagBlock.position, playerMask) || Physics2D.Linecast (myTrans.position, tagBlock1.position, playerMask) || Physics2D.Linecast (myTrans.position, tagBlock2.position, playerMask);
		
		//set visual Blocked state
				if (grounded) {

						anim.SetBool ("Blocked", Blocked);
				}

				if (!grounded) {
		
						anim.SetBool ("Blocked", Blocked);
				}
			

				// Cache velocity y
				anim.SetFloat ("vSpeed", gameObject.GetComponent<Rigidbody2D> ().velocity.y);



				// Movement check
				Move (hInput);

		}

		/// <summary>
		/// Move the specified horizontalInput.
		/// </summary>
		/// <param name="horizontalInput">Horizontal input.</param>
		public void Move (float horizontalInput)
		{


				// Flips the sprite for hInput, like Update's keyboard check. TurnAllow false, set
				// by a jump off a wall, locks facing until a landing or a double jump.
				if (horizontalInput > 0f && !facingRight && TurnAllow)
						
						Flip ();
				else if (horizontalInput < 0f && facingRight && TurnAllow)
						
						Flip ();
			

				if (!canMoveInAir && !grounded)
						return;



			

		}

		/// <summary>
		/// Jump this instance.
		/// </summary>
		public void Jump ()
		{

			
				// Read before any branch changes it, so the wall branches test the sideways speed
				// the hero had when the button was pressed.
				Vector2 PlayerVelocity = myBody.velocity;

				// The branches are plain ifs, but their grounded, Blocked and speed tests exclude
				// one another, so a press takes at most one of them.
				if (grounded && !Blocked) {

						GroundCheck.GetComponent<AudioSource>().Play ();

						// Adding to velocity keeps the current vertical speed, so jumpVelocity 10
						// while falling at -2 gives +8.
						myBody.velocity += jumpVelocity * Vector2.up;

						anim.SetBool ("Jump", true);
						anim.Play ("RimaJump");

						if (DobuleJumpCap) {
								DobuleJump = true;
						}
				}

				// A wall jump needs BlockJump and sideways speed, that is, pressing toward the
				// wall; it adds 1.2 times jumpVelocity, 12 with the default 10.
				if (grounded && Blocked && BlockJump && Mathf.Abs (PlayerVelocity.x) > 0) {

						myBody.gravityScale = Startgravity;

						wallJump = true;
				
						
						anim.SetBool ("RimaJumpWall", true);
						// Stopping by name before starting restarts the 0.12 s timer;
						// StopCoroutine with a string only finds coroutines started with a string.
						StopCoroutine ("WallJumpBool");
						StartCoroutine ("WallJumpBool");
				
					
						GroundCheck.GetComponent<AudioSource>().Play ();
						
						//wait
						BlockJump = false;
						// BlockJumpWait sets BlockJump back after 0.4 s and clears the
						// RimaJumpWall animator flag.
						StartCoroutine (BlockJumpWait ());

						// A wall jump always re-arms the double jump, even when DobuleJumpCap is
						// false.
						DobuleJump = true;
				



						//jump velocity
						myBody.velocity += jumpVelocity * 1.2f * Vector2.up;
				}



				if (!grounded && Blocked && BlockJump && Mathf.Abs (PlayerVelocity.x) > 0) {

						myBody.gravityScale = Startgravity;
				
						wallJump = true;

						anim.SetBool ("RimaJumpWall", true);
				
						//double jump velocity
						myBody.velocity += jumpVelocity * 1.2f * Vector2.up;

				
						//wall jump bool wait
						StopCoroutine ("WallJumpBool");
						StartCoroutine ("WallJumpBool");

						GroundCheck.GetComponent<AudioSource>().Play ();


						BlockJump = false;
						StartCoroutine (BlockJumpWait ());

						DobuleJump = true;

				}
		//Prepared jump from wall
				if (!grounded && Blocked && BlockJump && Mathf.Abs (PlayerVelocity.x) == 0) {
			
						TimeToMoveBack = true;
						wallJumpOff = true;
						anim.CrossFade ("RimaJumpsOffWall", 0.1f);
						GroundCheck.GetComponent<AudioSource>().Play ();
						DobuleJump = true;
						myBody.velocity += jumpVelocity * 1.2f * Vector2.up;

						TurnAllow = false;
				}

				// Fires only in open air with DobuleJump armed and adds 1.5 times jumpVelocity, 15
				// by default. It disarms itself until a ground jump with DobuleJumpCap, or a wall
				// branch, arms it again.
				if (!grounded && !Blocked && DobuleJump) {

						myBody.gravityScale = Startgravity;

						TimeToMoveBack = false;

						TurnAllow = true;

						myBody.isKinematic = true;
						myBody.isKinematic = false;

						if (DoubleJumpSound != null) {
								DoubleJumpSound.SetActive (true);
						}
						//double jump velocity
						myBody.velocity += jumpVelocity * 1.5f * Vector2.up;

						// The animation state is entered by Play, and DuboleJump is false again by
						// the end of the call.
						anim.SetBool ("DuboleJump", true);
	
						anim.Play ("RimaDuboleJump");
						DobuleJump = false;

						anim.SetBool ("DuboleJump", false);

						// The double-jump shape shows for 0.5 s; JumpShapWait hides it.
						DoubleJumpShap.SetActive (true);

						StartCoroutine (JumpShapWait ());

				}
		}



		// mash button methods
		public void MashFlay ()
		{
				// Gliding starts only in the air: it shows Mash, cuts gravity to 0.5 and fires the
				// Fly trigger.
				if (!grounded) {
						Mash.SetActive (true);

						gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0.5f;
						anim.SetTrigger ("Fly");
						anima.Play("MashStart");
				}
		}

		public void DontMashFlay ()
		{
				// Wait hides Mash after Delay so MashEnd can play; gravity goes to a fixed 5.5
				// rather than Startgravity.
				StartCoroutine (Wait ());
				Mash.GetComponent<Animation>().Play ("MashEnd");
				anim.ResetTrigger ("Fly");
				gameObject.GetComponent<Rigidbody2D> ().gravityScale = 5.5f;
		}
		public void StartMoving (float horizontalInput)
		{

				// Update and Move read hInput each frame; only its sign matters, so 0.2 and 1 give
				// the same speed.
				hInput = horizontalInput;
		
	
		}

		/// <summary>
		/// Flip this instance.
		/// </summary>
		private void Flip ()
		{
				// Switch the way the player is labelled as facing.
				facingRight = !facingRight;
		
				// Multiply the player's x local scale by -1.
				Vector3 theScale = transform.localScale;
				// Negating x also mirrors the child markers, so the BlockedCheck linecasts follow
				// the facing direction.
				theScale.x *= -1;
				transform.localScale = theScale;

		}
		/// <summary>
		///  enamerators
		/// </summary>

		IEnumerator Wait ()
		{
				yield return new WaitForSeconds (Delay);
				// Deactivated only after the delay, so the MashEnd clip started beside this
				// coroutine has time to play.
				Mash.SetActive (false);



		}

		IEnumerator BlockJumpWait ()
		{
				yield return new WaitForSeconds (0.4f);
				BlockJump = true;
				anim.SetBool ("RimaJumpWall", false);
		}
		IEnumerator JumpShapWait ()
		{
				yield return new WaitForSeconds (0.5f);
				DoubleJumpShap.SetActive (false);
		}
		//end

		//get closes attack target
		GameObject GetClosestTarget (string Enemy)
		{

				GameObject closestEnemy = null;
	
				// Only objects nearer than 150 units count, and each accepted one lowers that
				// limit. The loop returns the nearest Enemy-tagged object with a listed health
				// component whose currentHealth is above zero, or null if none qualifies.
				float distanceClosest = 150;
	
				// Searches the scene for the tag on every call; callers pass the tag in.
				foreach (GameObject go in GameObject.FindGameObjectsWithTag(Enemy)) {
		
						float currentDistance = Vector3.Distance (transform.position, go.transform.position);
			
						if (currentDistance < distanceClosest) {
								if (go.GetComponent<AbstacleHealth>() != null) {
										if (go.GetComponent<AbstacleHealth>().currentHealth > 0) {
												closestEnemy = go;
												distanceClosest = currentDistance;
										}
								}

								if (go.GetComponent<SpiderGround>() != null) {
										if (go.GetComponent<SpiderGround>().currentHealth > 0) {
												closestEnemy = go;
												distanceClosest = currentDistance;
										}
								}
				
								
								if (go.GetComponent<SpiderCellingShoot>() != null) {
										if (go.GetComponent<SpiderCellingShoot>().currentHealth > 0) {
												closestEnemy = go;
												distanceClosest = currentDistance;
										}
								}
				
								if (go.GetComponent<Condor>() != null) {
										if (go.GetComponent<Condor>().currentHealth > 0) {
												closestEnemy = go;
												distanceClosest = currentDistance;
										}
								}
				
								if (go.GetComponent<EnemyFollowing>() != null) {
										if (go.GetComponent<EnemyFollowing>().currentHealth > 0) {
												closestEnemy = go;
												distanceClosest = currentDistance;
										}
								}
				
						}
				
				
				}
				return closestEnemy;

		}

		public void Shoot ()
		{

				// ShootSound, BFLight and ATP are assigned in Start only when their source objects
				// are set.
				ShootSound.Play ();
				BFLight.enabled = true;
				ATP.Play ();

				// The light flash lasts 0.05 s; WaitLightBird turns it off.
				StartCoroutine(WaitLightBird());
				
				// Each enemy type is checked in turn, but the first success sets Completed, so one
				// call spawns at most one bullet.
				if (GetClosestTarget ("Enemy") != null) {
		
						if (GetClosestTarget ("Enemy").GetComponent<EnemyFollowing> () != null) {

								if (GetClosestTarget ("Enemy").GetComponent<EnemyFollowing> ().currentHealth > 0) {
					
										if (Completed == false) {
							
												Completed = true;
												// The bullet goes into the static Instantiated,
												// which Update moves; BT keeps its BulletTrigger for
												// Update's Hit check.
												Instantiated = Instantiate (LightBullet, LightBird.position, LightBird.rotation)as GameObject;
												BT = Instantiated.GetComponent<BulletTrigger> ();
					
					
										}
										
					
								}
						}

						if (GetClosestTarget ("Enemy").GetComponent<AbstacleHealth> () != null) {

								if (GetClosestTarget ("Enemy").GetComponent<AbstacleHealth> ().currentHealth > 0) {
					
										if (Completed == false) {
							
										
												Completed = true;
												Instantiated = Instantiate (LightBullet, LightBird.position, LightBird.rotation)as GameObject;
												BT = Instantiated.GetComponent<BulletTrigger> ();
					
					
										}
					
					
										
								
								}
						}
			
						if (GetClosestTarget ("Enemy").GetComponent<SpiderCellingShoot> () != null) {

								if (GetClosestTarget ("Enemy").GetComponent<SpiderCellingShoot> ().currentHealth > 0) {
					
										if (Completed == false) {
							
												Completed = true;
												Instantiated = Instantiate (LightBullet, LightBird.position, LightBird.rotation)as GameObject;
												BT = Instantiated.GetComponent<BulletTrigger> ();
					
					
										}
					
					

								}
			
						}
				
						if (GetClosestTarget ("Enemy").GetComponent<SpiderGround> () != null) {

								if (GetClosestTarget ("Enemy").GetComponent<SpiderGround> ().currentHealth > 0) {
					
										if (Completed == false) {
										
												Completed = true;
												Instantiated = Instantiate (LightBullet, LightBird.position, LightBird.rotation)as GameObject;
												BT = Instantiated.GetComponent<BulletTrigger> ();
					
						
										}
					
										
								}
				
						}
			
						if (GetClosestTarget ("Enemy").GetComponent<Condor> () != null) {

								if (GetClosestTarget ("Enemy").GetComponent<Condor> ().currentHealth > 0) {
					
										if (Completed == false) {
							
												Completed = true;
												Instantiated = Instantiate (LightBullet, LightBird.position, LightBird.rotation)as GameObject;
												BT = Instantiated.GetComponent<BulletTrigger> ();
					
							
										}
					
									
					
								}
						}

			
				}


		}

	IEnumerator WaitLightBird(){

		yield return new WaitForSeconds (0.05f);

		BFLight.enabled = false;

	}

		IEnumerator WallJumpBool(){

			// wallJump drives the push away from the wall in Update, so this delay sets how long
			// the push lasts, about 7 frames at 60 fps.
			yield return new WaitForSeconds (0.12f);
			wallJump = false;

		}
		IEnumerator WaitMove(){
			
			yield return new WaitForSeconds (0.2f);
			
			// After 0.2 s, sets hInput through StartMoving to full speed in the facing direction.
			if (facingRight) {
				StartMoving (1);
			}
			
			if (!facingRight) {
				
				StartMoving (-1);
				
				
				
				
				
			}

		}

}
