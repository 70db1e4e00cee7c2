/*
 * Drives an enemy dinosaur that chases, attacks and roars at Rima, with an optional swipe-battle
 * collider for run attacks. Each Update first calls Move with the current hInput to apply gravity
 * and smoothed horizontal speed through Controller2D. It then picks the next hInput, animator
 * flags and sounds from the distance to Rima, or to StartingPoint while Rima is out of range.
 * Timing flags such as MoveAllowene, FlipTime, TimeToRoar, OutPosSet and SwipeIn are set here and
 * cleared later by coroutines started by name, and trigger components also write RimaIn,
 * TimeToRoar and hInput from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(Controller2D))]

public class DinoMoveSwipeBattle : MonoBehaviour
{
	/// <summary>
	/// Copied into currentHealth in Awake; each LightBullet hit lowers currentHealth by 6.
	/// </summary>
	public int startingHealth = 100;
	public int currentHealth;
	public Transform Rima;
	private RimaMovement rimaMovement;
	public GameObject DinoModel;
	public LayerMask playerMask;

	public float jumpHeight = 4;
	public float timeToJumpApex = .4f;
	float accelerationTimeAirborne = .2f;
	float accelerationTimeGrounded = .1f;

	/// <summary>
	/// Holds the moveSpeed set in the Inspector, which is restored on every grounded frame.
	/// </summary>
	private float MoveSpeedHolder;
	public float moveSpeed = 6;
	public bool facingRight = true;
	public float GravityScale = 2;

	private Animator anim;
	private float gravity;
	private float jumpVelocity;
	private Vector3 velocity;
	private float velocityXSmoothing;
	public float hInput;
	Transform tagBlock;
	Transform tagAirBlock;
	Transform tagBackBlock;
	Transform tagGround;
	Transform tagGround1;
	Transform tagHoleJump;
	/// <summary>
	/// Refreshed at the end of Update, so the jump check earlier in the next frame reads the
	/// previous frame's value.
	/// </summary>
	public bool Blocked;
	bool G;
	public bool Grounded;
	bool HoleJump;
	private Controller2D controller;
	public bool JumpBool;
	bool RunAttack;
	bool TimeToMove;
	bool AirBlocked;
	/// <summary>
	/// True while a flip or a death is under way; it blocks the attack, roar and jump branches
	/// until MoveWaiting clears it.
	/// </summary>
	bool FlipTime;
	public bool TimeToRoar;
	public bool RimaIn;
	public bool Playable = true;
	/// <summary>
	/// Distance to Rima while RimaIn, otherwise distance to StartingPoint until OutPosSet; in any
	/// other case it keeps its last value.
	/// </summary>
	private float RealDistance;
	public bool MoveAllowene = true;
	public Transform StartingPoint;
	private Animation Cam;
	private bool Death;
	public bool Anger;
	public bool OutPosSet;
	public bool OutStart;
	public bool NotPlay;
	public bool Win;

	private RimaHealth rimaHealth;

	public bool TriggerIn;
	/// <summary>
	/// Static, so it is shared by every instance and survives the death of the dinosaur that set
	/// it.
	/// </summary>
	public static bool Condition1 = false;

	public bool MultiAttack;
	public GameObject GoToBeActivated1;
	public GameObject GoToBeActivated2;
	public bool Conditional;
	public static bool Condition2 = false;
	public static bool Condition3 = false;

	public GameObject SwipeBattle;
	private BoxCollider2D SwipeBCol;
	/// <summary>
	/// Latch that stops the swipe run attack from restarting until WaitSwipeReset clears it 1.5
	/// seconds later.
	/// </summary>
	private bool SwipeIn;

	public AudioSource RunAudio;
	public AudioSource WalkAudio;
	public AudioSource DeathAudio;
	public AudioSource FlipAudio;
	public AudioSource RunAttackAudio;
	public AudioSource AttackAudio;
	public AudioSource RoarAudio;
	public AudioSource RepIntro;

	private PauseMenu pauseMenu;

   void Awake ()
	{
		// Every lookup here depends on these exact scene object names.
		pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
		if(SwipeBattle != null)
		{
			SwipeBCol = SwipeBattle.GetComponent<BoxCollider2D>();
		}
		Cam = Camera.main.GetComponent<Animation>();
		currentHealth = startingHealth;
		rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
		rimaHealth= GameObject.Find("Rima").GetComponent<RimaHealth>();
		MoveSpeedHolder = moveSpeed;
		controller = GetComponent<Controller2D> ();
		anim = DinoModel.GetComponent<Animator>();
		// With the defaults GravityScale 2, jumpHeight 4 and timeToJumpApex 0.4, gravity is
		// -(2*4)/0.16 = -50 and jumpVelocity is 50*0.4 = 20.
		gravity = -(GravityScale * jumpHeight) / Mathf.Pow (timeToJumpApex, 2);
		jumpVelocity = Mathf.Abs (gravity) * timeToJumpApex;
		// The child paths start with this object's own name, so renaming the object or its
		// Allosaurus_01 child breaks these lookups.
		tagBlock = GameObject.Find (name + "/Allosaurus_01/BlockedCheck").transform;
		tagAirBlock = GameObject.Find (name + "/Allosaurus_01/BlockedCheck1").transform;
		tagGround = GameObject.Find (name + "/Allosaurus_01/GroundCheck").transform;
		tagGround1 = GameObject.Find (name + "/Allosaurus_01/GroundCheck1").transform;
		tagHoleJump = GameObject.Find (name + "/Allosaurus_01/HoleJump").transform;
	}
	void Update ()
	{
		// Run-attack pitch follows time scale: at 1.0 it becomes 0.7, at 0.3 it becomes 0.3, and
		// between 0.4 and 0.9 it keeps its previous value.
		if(Time.timeScale >= 0.9f && RunAttackAudio.pitch != Time.timeScale - 0.3f)
		{
			RunAttackAudio.pitch = Time.timeScale - 0.3f;
		}
		if(Time.timeScale <= 0.4f  && RunAttackAudio.pitch != Time.timeScale)
		{
			RunAttackAudio.pitch = Time.timeScale;
		}

		// Move runs before the decisions below, so any hInput chosen later in this frame only
		// takes effect on the next frame.
		Move (hInput);

		if(currentHealth <= 0 && !Death)
		{
			rimaMovement.SearchForEnemy = true;
				// The checks run from Condition2 down to Condition1 before Condition1 is set, so
				// each Conditional death advances one stage: the first sets Condition1, the second
				// Condition2, the third Condition3.
				if(Conditional && Condition2)
				{
					Condition3 = true;
				}
				if(Conditional && Condition1)
				{
					Condition2 = true;
				}
				if(Conditional)
				{
					Condition1 = true;
				}
			DeathAudio.Play();
			RunAudio.Stop();
			RunAttackAudio.Stop();
			WalkAudio.Stop();
			AttackAudio.Stop();
			FlipAudio.Stop();
			RoarAudio.Stop();
				if(GoToBeActivated1 != null && Condition1)
				{
					GoToBeActivated1.SetActive(true);
				}
				if(GoToBeActivated2 != null && Condition1 && Condition2 && Condition3)
				{
					GoToBeActivated2.SetActive(true);
				}

			MultiAttack = false;
			Death = true;
			hInput = 0;
			anim.SetBool("Die", true);
			anim.Play("Allosaurus_Die");
			MoveAllowene = false;
			FlipTime = true;
				// The camera shake is only scheduled if the camera is idle now, and WaitCam checks
				// this again before playing it.
				if(Cam.IsPlaying("CamIdle"))
				{
					StartCoroutine (WaitCam ());
				}
		}
		// Counts as on ground if either of the two ground-check points hits playerMask.
		G = Physics2D.Linecast(gameObject.transform.position, tagGround.position, playerMask) ||
				Physics2D.Linecast(gameObject.transform.position, tagGround1.position, playerMask);
				 
		HoleJump = Physics2D.Linecast(gameObject.transform.position, tagHoleJump.position, playerMask);

		if(controller.collisions.below || G)
		{
			Grounded = true;
		}else
		{
			Grounded = false;
		}
			if(!Playable && SwipeBattle == null)
			{
				hInput = 0;
			}
		if(AirBlocked && !FlipTime && !Death)
		{
			hInput = 0;
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Allosaurus_Idle"))
			{
				anim.Play("Allosaurus_Idle");
			}
		}

		// With Rima in range, any walk back to StartingPoint is cancelled, and the stop by name
		// works because WaitOutIdle is started by name.
		if (RimaIn)
		{
				OutStart = false;
				StopCoroutine ("WaitOutIdle");
				OutPosSet = false;
			
			RealDistance = Vector2.Distance(Rima.position, gameObject.transform.position);
		}
		// Win latches, so the victory roar plays only once after Rima's health reaches zero.
		if (rimaHealth.currentHealth <= 0  && !Win)
		{
				RoarAudio.Play();
				anim.CrossFade("Roar", 0.1f);
				Win = true;
		}
			if (!RimaIn && !OutPosSet && StartingPoint != null)
			{
				RealDistance = Vector2.Distance(StartingPoint.position, gameObject.transform.position);
			}
			
			// NotPlay latches so the idle crossfade runs once when Rima stops being playable, and
			// it is cleared once Rima is playable again.
			if(RimaIn && !rimaMovement.Playable && !Death && !NotPlay)
			{
				anim.CrossFade("Allosaurus_Idle", 0.1f);
				hInput = 0;
				NotPlay = true;
			}
			else if(RimaIn && rimaMovement.Playable && !Death)
			{
				NotPlay = false;
			}

				// Out of range and more than 10 units from StartingPoint: walk at 0.8 in the
				// facing direction, while WaitOutIdle ends the walk after 8 seconds; OutStart
				// keeps the coroutine from starting twice.
				if(RealDistance > 10 && !RimaIn && MoveAllowene && !TimeToRoar && !Death && !OutPosSet && !OutStart && StartingPoint != null)
				{
					anim.SetBool("Walk", true);
					if(facingRight )
					{
						hInput = 0.8f;
					}
					if(!facingRight )
					{
						hInput = -0.8f;
					}
					StartCoroutine("WaitOutIdle");
					OutStart = true;
				}
				// Without a StartingPoint the dinosaur stays where it is and roars whenever it is
				// more than 10 units from its last reference point.
				if(RealDistance > 10 && !RimaIn && MoveAllowene && !TimeToRoar && !Death && StartingPoint == null)
				{
					if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Roar"))
					{
						anim.Play("Roar");
					}
					RunAudio.Stop();
					RunAttackAudio.Stop();
					WalkAudio.Stop();
					AttackAudio.Stop();
					FlipAudio.Stop();
					if(!RoarAudio.isPlaying)
					{
						RoarAudio.Play();
					}

					hInput = 0;
				}
			
				// The chase bands below are checked in order and later ones overwrite hInput: run
				// above 20, walk above 25 while Rima stands still, attack at 25 or less while Rima
				// stands still, run attack from above 20 to 30, roar at 20 or less.
				if(!MultiAttack && RimaIn)
				{
					// Running needs Rima to be moving unless Anger is set; a SwipeBattle object
					// lets the chase go on even when Rima is not playable.
					if (RealDistance > 20 && MoveAllowene
						&& (Mathf.Abs(rimaMovement.hInput) > 0 || Mathf.Abs(rimaMovement.input.x) > 0)
						&& !RunAttack && !AirBlocked && !TimeToRoar && RimaIn && !Death
						&& (rimaMovement.Playable || SwipeBattle != null) && !Anger)
					{
						anim.SetBool("Run", true);
						RunAttackAudio.Stop();
						WalkAudio.Stop();
						AttackAudio.Stop();
						FlipAudio.Stop();
						RoarAudio.Stop();
						if(!RunAudio.isPlaying && RunAudio.enabled)
						{
							RunAudio.Play();
						}

						if(facingRight )
						{
							hInput = 2.5f;
						}
						if(!facingRight )
						{
							hInput = -2.5f;
						}
					}
					else if ((RealDistance > 20 && MoveAllowene
								&& !RunAttack && !AirBlocked && !TimeToRoar && RimaIn && !Death
								&& (rimaMovement.Playable || SwipeBattle != null) && Anger))
					{
						// Once angered by a hit, the dinosaur runs whenever it is far enough away,
						// whether or not Rima is moving.
						anim.SetBool("Run", true);
						RunAttackAudio.Stop();
						WalkAudio.Stop();
						AttackAudio.Stop();
						FlipAudio.Stop();
						RoarAudio.Stop();
						if(!RunAudio.isPlaying)
						{
							RunAudio.Play();
						}

						if(facingRight )
						{
							hInput = 2.5f;
						}
						if(!facingRight )
						{
							hInput = -2.5f;
						}
					}
					// Rima standing still and the dinosaur more than 25 away: walk at 0.8, which
					// replaces any run speed set above.
					if (RealDistance > 25 && MoveAllowene && rimaMovement.hInput == 0 
						&& rimaMovement.input.x == 0 && !AirBlocked && !TimeToRoar && RimaIn && !Death 
						&& (rimaMovement.Playable || SwipeBattle != null) && !Anger)
					{
						anim.SetBool("Walk", true);
						RunAudio.Stop();
						RunAttackAudio.Stop();
						AttackAudio.Stop();
						FlipAudio.Stop();
						RoarAudio.Stop();

						if(!WalkAudio.isPlaying)
						{
							WalkAudio.Play();
						}
							if(facingRight )
							{
								hInput = 0.8f;
							}
							if(!facingRight )
							{
								hInput = -0.8f;
							}
					}else if(RimaIn)
					{
						anim.SetBool("Walk", false);
					}

					// Attacking stops movement and clears MoveAllowene; TimeToMove makes sure only
					// one MoveWaiting is started, and that coroutine restores movement after 1.5
					// seconds.
					if (RealDistance <= 25 
						&& rimaMovement.hInput == 0 && rimaMovement.input.x == 0
						&& !TimeToRoar  && !FlipTime && RimaIn && !Death && (rimaMovement.Playable || SwipeBattle != null))
					{
						anim.SetBool("Attack", true);
						RunAudio.Stop();
						RunAttackAudio.Stop();
						WalkAudio.Stop();
						if(!AttackAudio.isPlaying)
						{
							AttackAudio.Play();
						}

						FlipAudio.Stop();
						RoarAudio.Stop();
						hInput = 0;
						MoveAllowene = false;
						if(!TimeToMove)
						{
							TimeToMove = true;
							StartCoroutine ("MoveWaiting");
						}
					}
					else
					{
						anim.SetBool ("Attack", false);
						AttackAudio.Stop();
					}
					// The run-attack band runs from just above 20 up to 30 and needs Rima to be
					// moving.
					if (RealDistance <= 30 && RealDistance > 20 && MoveAllowene 
						&& (Mathf.Abs(rimaMovement.hInput) > 0 || Mathf.Abs(rimaMovement.input.x) > 0)
						&& !AirBlocked && !TimeToRoar && RimaIn && !Death && (rimaMovement.Playable || SwipeBattle != null))
					{
						RunAttack = true;
						RunAudio.Stop();
						if(!RunAttackAudio.isPlaying)
						{
							RunAttackAudio.Play();
						}

						WalkAudio.Stop();
						AttackAudio.Stop();
						FlipAudio.Stop();
						RoarAudio.Stop();
						// With a swipe battle, the first frame in the band enables the swipe
						// collider and lunges at 1.5; later frames in the same 1.5-second window
						// only keep the run animation going.
						if(SwipeBattle != null && !SwipeIn)
						{
							SwipeIn = true;
							StartCoroutine("WaitSwipeReset");
							SwipeBCol.enabled = true;
							anim.CrossFade("RunAttack", 0.3f);
							if(facingRight )
							{
								hInput = 1.5f;
							}
							if(!facingRight )
							{
								hInput = -1.5f;
							}
						}

						if(SwipeBattle != null && SwipeIn)
						{
							anim.SetBool("Run", true);
							anim.SetBool("RunAttack", false);
							anim.SetBool("RunAttack2", false);
						}
					}
					else
					{
						RunAttack = false;
						anim.SetBool("RunAttack", false);
						anim.SetBool("RunAttack2", false);
						RunAttackAudio.Stop();
					}


					// Close in while Rima moves: stop, roar, and hold TimeToRoar for 1.2 seconds;
					// restarting TimeToRoarWait by name keeps only one timer running.
					if (RealDistance <= 20 && Grounded && MoveAllowene 
						&& (Mathf.Abs(rimaMovement.hInput) > 0 || Mathf.Abs(rimaMovement.input.x) > 0)
						&& !AirBlocked && !TimeToRoar && RimaIn && !Death && !FlipTime)
					{
						TimeToRoar = true;
						hInput = 0;
						anim.SetBool("Run", false);
						anim.CrossFade("Roar", 0.3f);
						RunAudio.Stop();
						RunAttackAudio.Stop();
						WalkAudio.Stop();
						AttackAudio.Stop();
						FlipAudio.Stop();
						if(!RoarAudio.isPlaying)
						{
							RoarAudio.Play();
						}

						StopCoroutine ("TimeToRoarWait");
						StartCoroutine ("TimeToRoarWait");

					}
			// The && operators bind before the ||: jump when not already jumping and either
			// airborne over the hole-check hit or blocked while grounded.
			if(!JumpBool && !G && HoleJump || !JumpBool && Blocked && G)
			{	
				if(!AirBlocked && !FlipTime && !Death)
				{
					JumpBool = true;
					velocity.y = jumpVelocity;
					anim.CrossFade("Allosaurus_Jump", 0.1f);
				}
			}	
				
				// Landing clears JumpBool and eases the model's rotation using the controller's
				// RimaAngle, but not while Blocked.
				if (Grounded && !Death)
				{
					JumpBool = false;
					anim.SetBool("Ground", true);
					moveSpeed = MoveSpeedHolder;
					float angle = controller.RimaAngle;
					if(!Blocked)
					{
						DinoModel.transform.rotation = Quaternion.Slerp(DinoModel.transform.rotation, new Quaternion(angle, 90, 0, 0), Time.deltaTime * 0.8f);
					}
					
				} else 
				{
					anim.SetBool("Ground", false);
					if(!Blocked)
					{
						DinoModel.transform.rotation = Quaternion.Slerp(DinoModel.transform.rotation, new Quaternion(0, 90, 0, 0), Time.deltaTime * 2.0f);
					}
					
				}
		
			// Computed after the movement decisions, so Blocked and AirBlocked apply from the next
			// frame.
			Blocked = Physics2D.Linecast(gameObject.transform.position, tagBlock.position, playerMask);
			anim.SetBool("Blocked", Blocked);
			AirBlocked = Physics2D.Linecast(gameObject.transform.position, tagAirBlock.position, playerMask);
			anim.SetBool("AirBlocked", AirBlocked);
			
			// Vertical speed is zeroed on landing unless Blocked, so a jump started against an
			// obstacle keeps its upward speed.
			if (controller.collisions.below && !Blocked) 
			{
				velocity.y = 0;
			}
				if (controller.collisions.above) 
				{
					velocity.y = 0;
				}
				}
	}

	/// <summary>
	/// Writes the given input into hInput, lets the out-of-range and flip rules override it, then
	/// applies gravity and SmoothDamps velocity.x toward hInput*moveSpeed.
	/// </summary>
	public void Move (float horizontalInput)
	{
		hInput = horizontalInput;
		float RimaX = Rima.position.x;
		float ThisX = gameObject.transform.position.x;

			// Out of range with a StartingPoint: movement is cut except during the walk back,
			// which runs while OutStart is set and OutPosSet is not.
			if(!RimaIn && !Death && StartingPoint != null)
			{
				RunAttack = false;
				anim.SetBool("Run", false);
				anim.SetBool("Out", true);
				if(!OutStart || OutPosSet)
				{
					hInput = 0;
				}
			}

			if(RimaIn && !Death)
			{
				// When Rima is behind the dinosaur, it stops, locks movement and jumping, and
				// flips; TimeToRoar delays the flip until the roar timer ends.
				if(RimaX > ThisX && !facingRight && !TimeToRoar)
				{
					FlipTime = true;
					MoveAllowene = false;
					JumpBool = true;
					FlipLeft();
					hInput = 0;
				}
				else if(ThisX > RimaX && facingRight && !TimeToRoar)
				{
					FlipTime = true;
					MoveAllowene = false;
					JumpBool = true;
					FlipRight();
					hInput = 0;
				}
			}

			// The controller moves with the velocity from before the SmoothDamp below, so a
			// horizontal change shows up one frame later.
			velocity.y += gravity * Time.deltaTime;
			controller.Move (velocity * Time.deltaTime);

			// For example, a run hInput of 2.5 with moveSpeed 6 targets 15 units per second,
			// reached over 0.1 s on ground or 0.2 s in the air.
			float targetVelocityX = hInput * moveSpeed;
		 		velocity.x = Mathf.SmoothDamp (velocity.x, targetVelocityX, ref velocityXSmoothing, 
			(controller.collisions.below) ? accelerationTimeGrounded : accelerationTimeAirborne);
	}
	/// <summary>
	/// Each LightBullet hit costs 6 health: from 100, the 17th hit takes it to -2, and the
	/// currentHealth &gt; 0 check stops further hits from counting.
	/// </summary>
	void OnTriggerEnter2D(Collider2D Col)
	{
		if(Col.gameObject.tag == "LightBullet" && currentHealth > 0)
		{
				Anger = true;
			currentHealth -=6;
			rimaMovement.Completed = false;
			anim.SetBool("Hit", true);
		}

		if(Col.gameObject.tag == "Enemy")
		{
			// Other enemies stop colliding with this dinosaur, so they pass through each other.
			Physics2D.IgnoreCollision(Col.gameObject.GetComponent<BoxCollider2D>(),GetComponent<BoxCollider2D>());
		}
	}

		/// <summary>
		/// Both flip methods toggle facingRight, stop the other sounds and restart MoveWaiting by
		/// name, so only one timer ever unlocks movement after a flip.
		/// </summary>
		void FlipRight()
		{
			facingRight = !facingRight;
			RunAudio.Stop();
			RunAttackAudio.Stop();
			WalkAudio.Stop();
			AttackAudio.Stop();
			if(!FlipAudio.isPlaying)
			{
				FlipAudio.Play();
			}

			RoarAudio.Stop();
			
			StopCoroutine("MoveWaiting");
				StartCoroutine ("MoveWaiting");

				anim.CrossFade("FlipRight", 0.1f);

		}

		void FlipLeft()
		{
			facingRight = !facingRight;
			RunAudio.Stop();
			RunAttackAudio.Stop();
			WalkAudio.Stop();
			AttackAudio.Stop();
			if(!FlipAudio.isPlaying)
			{
				FlipAudio.Play();
			}

			RoarAudio.Stop();

			StopCoroutine ("MoveWaiting");
				StartCoroutine ("MoveWaiting");

			anim.CrossFade("FlipLeft", 0.1f);

		}
	/// <summary>
	/// Waits while the game is paused, then 1.5 seconds more, then clears every lock set by a flip
	/// or an attack.
	/// </summary>
	IEnumerator MoveWaiting()
		{
				while(pauseMenu.IsPuased)
				{
					yield return null;
				}
			yield return new WaitForSeconds(1.5f);
			MoveAllowene = true;
			TimeToMove = false;
				JumpBool = false;
				FlipTime = false;
		}

	/// <summary>
	/// The pause check runs only before the delay begins, so a pause during the 1.2 seconds does
	/// not extend it.
	/// </summary>
	IEnumerator TimeToRoarWait()
		{
				while(pauseMenu.IsPuased)
				{
					yield return null;
				}
			yield return new WaitForSeconds(1.2f);
			TimeToRoar = false;
		}

		/// <summary>
		/// Plays the camera shake 1.25 seconds after death, and only if the camera is still idle.
		/// </summary>
		IEnumerator WaitCam()
		{
				while(pauseMenu.IsPuased)
				{
					yield return null;
				}
			yield return new WaitForSeconds(1.25f);
				if(Cam.IsPlaying("CamIdle"))
				{
					Cam.Play("CamShake1");
				}
		}

		/// <summary>
		/// Ends the walk back to StartingPoint after 8 seconds by setting OutPosSet, which Move
		/// then uses to hold hInput at zero.
		/// </summary>
		IEnumerator WaitOutIdle()
		{
				while(pauseMenu.IsPuased)
				{
					yield return null;
				}
			yield return new WaitForSeconds(8);
			OutPosSet = true;
				anim.SetBool("Walk", false);
				WalkAudio.Stop();
		}
		/// <summary>
		/// Clears SwipeIn so the next run attack in range can enable the swipe collider again.
		/// </summary>
		IEnumerator WaitSwipeReset()
		{
				while(pauseMenu.IsPuased)
				{
					yield return null;
				}
			yield return new WaitForSeconds(1.5f);
			SwipeIn = false;
		}
}
