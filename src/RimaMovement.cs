/*
 * Drives a 2D platformer character every frame. It reads keyboard axes, or touch values sent
 * through StartMoving, and probes ground, walls and ledges with linecasts against playerMask. It
 * then smooths horizontal velocity, adds gravity and passes the result to Controller2D.Move. Jump,
 * JumpSpace, MoonGravityIn and MoonGravityOut are button entry points; they choose between ground
 * jumps, wall climbs, wall leaps, double jumps, bulb boosts, slowed falls and charged jumps using
 * flags that Update refreshes each frame. While a pull object is held it stays a fixed horizontal
 * distance away, and Shoot alternates two reusable bullets at the nearest qualifying object tagged
 * Enemy, which Update then steers toward that target's ShootDis child.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// The attribute makes Unity add a Controller2D next to this component; Awake stores it in
/// controller, and every movement step goes through its Move call and collision flags.
/// </summary>
[RequireComponent (typeof(Controller2D))]
public class RimaMovement : MonoBehaviour {

	/// <summary>
	/// Together with timeToJumpApex and GravityScale this fixes gravity and jumpVelocity once in
	/// Awake, so later changes do not alter jump physics.
	/// </summary>
	public float jumpHeight = 4f;
	public float timeToJumpApex = 0.4f;
	/// <summary>
	/// SmoothDamp times for horizontal speed, chosen by controller.collisions.below: roughly 0.1 s
	/// to reach the target speed on the ground and 0.2 s in the air.
	/// </summary>
	float accelerationTimeAirborne = 0.2f;
	float accelerationTimeGrounded = 0.1f;
	/// <summary>
	/// Base speed copied from moveSpeed in Awake; moveSpeed is lowered or raised for a while and is
	/// put back to this value on landing, against a back wall, and after double or bulb jumps.
	/// </summary>
	public float MoveSpeedHolder;
	public float moveSpeed = 6f;
	/// <summary>
	/// Speed used while drifting back off a wall, set in Awake to MoveSpeedHolder / 12; with the
	/// default 6 this is 0.5.
	/// </summary>
	float TimetoMoveBackSpeed;
	/// <summary>
	/// LS1 and LS2 pick which of the two bullets Shoot launches next; each launch swaps them, and
	/// Update sets LS1 again when both are false.
	/// </summary>
	bool LS1 = true;
	/// <summary>
	/// Search radius for GetClosestTarget: reset to 300, or 1500 with MultiAttack, at the start of
	/// each search, then lowered to the distance of each accepted candidate.
	/// </summary>
	float closestDistance = 300f;
	public bool facingRight = true;
	public float GravityScale = 2f;

	/// <summary>
	/// Velocity pairs for wall moves, with x mirrored by -wallDirX so it always points away from
	/// the wall: climb when pressing into the wall, off when there is no input, leap when pressing
	/// away.
	/// </summary>
	public Vector2 wallJumpClimb;
	public Vector2 wallJumpOff;
	public Vector2 wallLeap;
	/// <summary>
	/// Falling speed is clamped to -wallSlideSpeedMax while sliding down a wall.
	/// </summary>
	public float wallSlideSpeedMax = 3f;
	/// <summary>
	/// Seconds of pressing away from a wall that Move counts down while velocity.x is held at zero.
	/// </summary>
	public float wallStickTime = 0.25f;

	public GameObject RimaModel;
	public LayerMask playerMask;

	Animator anim;
	Animator ButtonHoldCanvas;
	Animator MoonAnim;
	Animator InitiationCanvasAnim;

	//Player Handling
	public float hInput;
	public bool DoubleJumpCap;
	public bool WallJumpCap;
	public bool DoubleJump;
	public bool TurnAllow = true;
	float timeToWallUnstick;
	public GameObject RimaAirDust;
	public GameObject RunAudio;
	AudioSource JumpAudioSource;
	public GameObject JumpAudio;
	public GameObject DoubleJumpShap;
	public GameObject DoubleJumpSound;
	public GameObject LeapJumpSound;
	public GameObject TouchGroundSound;
	public GameObject DustForStop;
	public GameObject DustForUnground;
	public GameObject RimaAirBlockDustAudio;
	AudioSource RimaAirBlockDustAudioSource;
	AudioSource RunAudioSource;
	/// <summary>
	/// Appended to a target's name so GameObject.Find can reach its child named ShootDis by
	/// hierarchy path; bullets fly toward that child.
	/// </summary>
	string ShootDisString = "/ShootDis";
    /// <summary>
    /// Name of the last target returned by GetClosestTarget, used to build the ShootDis path.
    /// </summary>
    public string LastEnemy = string.Empty;
	/// <summary>
	/// Name of the target whose component references Shoot has cached; a different nearest name
	/// triggers a fresh lookup.
	/// </summary>
	string LastTarget = "LastTarget";
	public float ShootForce = 10;
	public bool RimaTravel = true;
	/// <summary>
	/// Two reusable bullets that Shoot reactivates and places at LightBird. Awake caches their
	/// collider, rigidbody, trigger script, smoke animation and audio only when both are assigned.
	/// </summary>
	public GameObject LightBullet1;
    public GameObject LightBullet2;
	CircleCollider2D CirBullet1;
	CircleCollider2D CirBullet2;
	BulletTrigger BT1; 
	BulletTrigger BT2;
	Rigidbody2D LBBody1;
	Rigidbody2D LBBody2;
	bool LS2;
	Animation LB1Anim;
	Animation LB2Anim;
	AudioSource LB1Audio;
	AudioSource LB2Audio;
    public Transform LightBird;
	public GameObject LightBirdShootSound;
	AudioSource ShootSound;
	public GameObject AttackParticle;
	ParticleSystem ATP;
	ParticleSystem RimaAirDustPs;
    public static GameObject Instantiated;
	/// <summary>
	/// Set by a launch; blocks further shots until Update finds no target or Shootable false and
	/// clears it.
	/// </summary>
	public bool Completed;

	//Collider Handling
	Transform tagBlock;
	/// <summary>
	/// Endpoints of linecasts from this object's position, found by path in Awake: two forward
	/// block probes, which Flip mirrors, one back probe, two ground probes and three ledge probes.
	/// </summary>
	Transform tagBlock1;
	Transform tagBackBlock;
	Transform tagGround;
	Transform tagGround1;
	Transform tagAboutFallCheck;
	Transform tagAboutFallCheck1;
	Transform tagAboutFallCheck2;
	Transform ShootDis;
	Light BFLight;

	//Movement Handling
	[HideInInspector]
	public float gravity;
	/// <summary>
	/// Upward speed that Awake derives so a ground jump peaks after timeToJumpApex; double, bulb
	/// and charged jumps use multiples of it.
	/// </summary>
	public float jumpVelocity;
	/// <summary>
	/// Velocity in units per second; Update scales it by Time.deltaTime before controller.Move, and
	/// the jump methods overwrite its components directly.
	/// </summary>
	[HideInInspector]
	public Vector3 velocity;
	float velocityXSmoothing;
	/// <summary>
	/// True when either forward probe hits playerMask this frame.
	/// </summary>
	public bool Blocked;
	/// <summary>
	/// Set after jumping or pushing away from a wall; while airborne, not blocked and not sliding,
	/// Update uses it to re-arm DoubleJump.
	/// </summary>
	bool WallOff;
	/// <summary>
	/// While true, Update shifts the character against its facing direction every frame and the
	/// pull reset leaves moveSpeed slowed; landing, a back wall, double jumps and bulb boosts clear
	/// it.
	/// </summary>
	public bool TimeToMoveBack;
	bool wallSliding;
	/// <summary>
	/// True when either ground probe hits playerMask; unlike Grounded it ignores
	/// controller.collisions.below.
	/// </summary>
	bool G;
	/// <summary>
	/// True only when the controller reports a collision below and G is also true.
	/// </summary>
	public bool Grounded;
	public bool BackBlocked;
	public bool AboutFall;
	int wallDirX;
	/// <summary>
	/// Limits the zeroing of vertical speed to the first frame of touching a wall in the air;
	/// WaitEnterBlock and WaitGBJump clear it after a delay.
	/// </summary>
	bool EnterBlock;
	/// <summary>
	/// Set by a climb jump from the ground into a wall; for 0.3 s it hides the Blocked animation
	/// flag and stops the air-block pose and speed reset.
	/// </summary>
	bool GBJump;	
	/// <summary>
	/// Read each frame for collisions.below, above, left and right, and for RimaAngle.
	/// </summary>
	[HideInInspector]
	public Controller2D controller;

	//Touch Handling
	[HideInInspector]
	public Vector2 input;	
	/// <summary>
	/// SpiderCellingTriggerIn and CondorTriggerIn are extra conditions checked before those enemy
	/// types can be targeted or shot.
	/// </summary>
	public bool SpiderCellingTriggerIn = false;
	public bool CondorTriggerIn = false;
	/// <summary>
	/// While true, standing on ground does not zero velocity.y.
	/// </summary>
	public bool Bouncing = false;
	//Health Handling
	RimaHealth rimaHealth;

	//PullingHander
	public bool Pulling = false;
	/// <summary>
	/// True while a hold is active; Jump refuses to jump while it is set.
	/// </summary>
	public bool Pullable = false;
	public bool HoldButton;
	/// <summary>
	/// Horizontal gap recorded by HoldButtonDown and kept while holding.
	/// </summary>
	public float PullDistance = 15;
	/// <summary>
	/// Name of the last tag_Ground1 trigger entered; each pull step looks the object up again by
	/// this name.
	/// </summary>
	public string PullObjectName = string.Empty;
	string BulbObjectName = string.Empty;
	public GameObject SwipeManagerHolder;
	/// <summary>
	/// Once true, the TCam fade-out and the push-idle crossfade are not replayed; nothing in this
	/// class sets it back to false.
	/// </summary>
	public bool TCamTapHold = false;
	public Camera TCam;
	Animation TCamAnimaCo;

	//BulbBoost
	public bool BulbBoostJump;
	/// <summary>
	/// BulbBoostCap enables the bulb jump and BulbBoostDone limits it to one use; this class never
	/// sets BulbBoostJump and never clears BulbBoostDone.
	/// </summary>
	public bool BulbBoostCap;
	public bool BulbBoostDone;

    //MoonGravity
    public bool MoonGravity;
    /// <summary>
    /// MoonGravityCap allows MoonGravityIn to start the slowed fall; MoonGravity is true while it
    /// is on.
    /// </summary>
    public bool MoonGravityCap;
    public GameObject MoonGravityShape;

    //rayShooting
	public bool Shootable;
	/// <summary>
	/// When true, Update does not clear input while the game is not Playable.
	/// </summary>
	public bool RimaDemoMove;

    //UAggro
    public bool AnotherEnemy = false;
    /// <summary>
    /// Widens the enemy search radius from 300 to 1500.
    /// </summary>
    public bool MultiAttack = false;
    private GameObject closestTarget;
    /// <summary>
    /// Rescans objects with the given tag only while SearchForEnemy is true, and clears the flag
    /// before returning, so later calls return the cached closestTarget until the flag is set
    /// again; nothing in this class sets it true. A candidate is accepted when it is nearer than
    /// the current radius, has positive health and meets its trigger condition, and each acceptance
    /// lowers the radius. Example: qualifying enemies at 120 and 80 give the one at 80, and one at
    /// 350 is skipped unless MultiAttack is set.
    /// </summary>
    [HideInInspector]
    public GameObject GetClosestTarget(string Enemy)
    {
        if (SearchForEnemy)
        {
			closestTarget = null;

            if (!MultiAttack)
            {
                closestDistance = 300f;
            }

            if (MultiAttack)
            {
                closestDistance = 1500f;
            }

            foreach (GameObject enemyObject in GameObject.FindGameObjectsWithTag(Enemy))
            {                
                float distance = Vector3.Distance(transform.position, enemyObject.transform.position);

                if (distance < closestDistance)
                {
                    // For this component type the object's own RimaIn flag is required; the spider
                    // and condor checks use flags held on this class or the enemy instead.
                    if (enemyObject.GetComponent<AbstacleHealth>() != null)
                    {
                        if (enemyObject.GetComponent<AbstacleHealth>().currentHealth > 0)
                        {
							if (enemyObject.GetComponent<AbstacleHealth>().RimaIn)
							{
								closestTarget = enemyObject;
								closestDistance = distance;
							}
                        }
                    }

                    if (enemyObject.GetComponent<SpiderCellingShoot>() != null)
                    {
                        if (enemyObject.GetComponent<SpiderCellingShoot>().currentHealth > 0)
                        {
							if (SpiderCellingTriggerIn)
                            {
								if (enemyObject.GetComponent<SpiderCellingShoot>().enabled.Equals(true))
								{
									closestTarget = enemyObject;
									closestDistance = distance;
								}
                            }
                        }
                    }

					if (enemyObject.GetComponent<Condor>() != null)
					{
						if (enemyObject.GetComponent<Condor>().currentHealth > 0)
						{
							if (enemyObject.GetComponent<Condor>().TriggerIn)
							{
								closestTarget = enemyObject;
								closestDistance = distance;
							}
						}
					}

					if (enemyObject.GetComponent<DinoMove>() != null)
					{
						if (enemyObject.GetComponent<DinoMove>().currentHealth > 0)
						{
							if (enemyObject.GetComponent<DinoMove>().TriggerIn)
							{
								closestTarget = enemyObject;
								closestDistance = distance;
							}
						}
					}
                }
            }
        }

		// Runs even when no rescan took place, refreshing ShootDis from the cached target; if the
		// ShootDis child is not found, ShootDis keeps its previous transform.
		if (closestTarget != null)
		{
			LastEnemy = closestTarget.name;

			if (GameObject.Find(LastEnemy) != null)
            {					
				if (GameObject.Find(LastEnemy + ShootDisString) != null)
                {					
					ShootDis = GameObject.Find(LastEnemy + ShootDisString).transform;
                }
			}
		}

		SearchForEnemy = false;

        return closestTarget;
    }

	//Moon Gravity Car Panning
    Animation MoonGravityHolderAnim;
    /// <summary>
    /// While true, with moon gravity on and the character airborne and not blocked, Update raises
    /// velocity.y to at least LiftAmount.
    /// </summary>
    public bool Lifting = false;
    bool LiftDone = false;
    RimaPassenger rimaPassenger;
    public GameObject MoonGravityHolder;
    public float LiftAmount = 15f;

    /// <summary>
    /// Every coroutine below waits while this reports a pause before starting its timer.
    /// </summary>
    PauseMenu pauseMenu;
    /// <summary>
    /// Public copy of the idle-at-ledge state that Update also sends to the animator.
    /// </summary>
    public bool RimaAboutToFall = false;

    //Firing audio when jumping
    public AudioSource BulbJumpFx;
	public AudioSource BulbJumpUpFx;
	/// <summary>
	/// Scales only the straight-up bulb jump.
	/// </summary>
	public float BJumpPower = 1f;

    //Touch And Keyboard In Use?
    private bool TouchInUse = false;
    /// <summary>
    /// Whichever source is active blocks the other: a nonzero hInput stops Update from reading
    /// keyboard axes, and a nonzero input.x stops StartMoving from writing hInput.
    /// </summary>
    private bool KeyboardInUse = false;
    //For Moving The Object
    public bool IsMovingTheObject = false;

    //Jumping With Powered
    public bool JumpPowered;
    /// <summary>
    /// PowerJumpCap enables charging from MoonGravityIn; PJuppmMove freezes input while charging;
    /// JumpPowered marks a finished charge.
    /// </summary>
    public bool PowerJumpCap;
    public bool PJuppmMove;
    public ParticleSystem GPower;
    public ParticleSystem RPower;
    Animation MCam;
    /// <summary>
    /// Must be true for GetClosestTarget to rescan; the method clears it on each call.
    /// </summary>
    public bool SearchForEnemy;

	/// <summary>
	/// Components of the current target, refreshed by Shoot when the target's name changes; only
	/// those the target carries are non-null.
	/// </summary>
	AbstacleHealth abstacleHealth;
	DinoMove dinoMove;
	SpiderCellingShoot spiderCellingShoot;
	Condor condor;

	public bool TriggerIni = false;

	public AudioSource PowerGharge;
	public AudioSource PowerDone;

	//Init
	public bool Playable = true;

	//Huva
	public bool Huva = true;

	/// <summary>
	/// Caches components and probe transforms and derives the jump physics. Scene objects named
	/// InitiationCanvas and PuaseCanvas, the RunAudio, JumpAudio, RimaAirBlockDustAudio,
	/// RimaAirDust and TCam objects, and the child paths below must all exist: GameObject.Find
	/// returns null for a missing name, and reading .transform or calling GetComponent on that
	/// throws.
	/// </summary>
	public void Awake() {
		
		if (LightBullet1 != null && LightBullet2 != null)
        {
			CirBullet1 = LightBullet1.GetComponent<CircleCollider2D>();
			CirBullet2 = LightBullet2.GetComponent<CircleCollider2D>();
            BT1 = LightBullet1.GetComponent<BulletTrigger>();
			BT2 = LightBullet2.GetComponent<BulletTrigger>();
			LB1Anim = BT1.BulletSmoke.GetComponent<Animation>();
			LB2Anim = BT2.BulletSmoke.GetComponent<Animation>();
			LB1Audio = LightBullet1.GetComponent<AudioSource>();
			LB2Audio = LightBullet2.GetComponent<AudioSource>();
            LBBody1 = LightBullet1.GetComponent<Rigidbody2D>();
			LBBody2 = LightBullet2.GetComponent<Rigidbody2D>();
		}

        // Camera.main must carry an Animation, which MoonGravityOut plays as CamRimaHurt on a
        // charged launch.
        MCam = Camera.main.GetComponent<Animation>();
        InitiationCanvasAnim = GameObject.Find("InitiationCanvas").GetComponent<Animator>();
        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();

        if(MoonGravityHolder!=null)
        {
            MoonGravityHolderAnim = MoonGravityHolder.GetComponent<Animation>();
            rimaPassenger = MoonGravityHolder.GetComponent<RimaPassenger>();
        }



        if (MoonGravityShape!=null)
        {
            MoonAnim = MoonGravityShape.GetComponent<Animator>();

        }

		RunAudioSource = RunAudio.GetComponent<AudioSource>();
		TCamAnimaCo = TCam.GetComponent<Animation>();

		rimaHealth = GetComponent<RimaHealth>();

		// Must come before TimetoMoveBackSpeed, which is derived from it.
		MoveSpeedHolder = moveSpeed;
		TimetoMoveBackSpeed = MoveSpeedHolder / 12;

		controller = GetComponent<Controller2D> ();
		anim = GetComponent<Animator>();
		// calculate gravity

		gravity = -(GravityScale * jumpHeight)/Mathf.Pow(timeToJumpApex, 2);
		// Speed that gravity brings to zero after timeToJumpApex: 50 * 0.4 = 20, giving a peak of
		// 20² / (2 * 50) = 4, which matches jumpHeight.
		jumpVelocity = Mathf.Abs (gravity) * timeToJumpApex;


		// Paths start at this object's name, so renaming the object or any of these children
		// breaks the lookups.
		tagBlock = GameObject.Find(name + "/BlockedCheck").transform;
		tagBlock1 = GameObject.Find(name + "/BlockedCheck1").transform;
		tagBackBlock = GameObject.Find(name + "/Rima/BackBlockedCheck").transform;
		tagGround = GameObject.Find(name + "/Rima/GroundCheck2").transform;
		tagGround1 = GameObject.Find(name + "/Rima/GroundCheck1").transform;
		tagAboutFallCheck = GameObject.Find(name + "/Rima/AboutFallCheck").transform;
		tagAboutFallCheck1 = GameObject.Find(name + "/Rima/AboutFallCheck 1").transform;
		tagAboutFallCheck2 = GameObject.Find(name + "/Rima/AboutFallCheck 2").transform;

		JumpAudioSource = JumpAudio.GetComponent<AudioSource>();
		RimaAirBlockDustAudioSource = RimaAirBlockDustAudio.GetComponent<AudioSource>();
		RimaAirDustPs = RimaAirDust.GetComponent<ParticleSystem>();

		if (LightBirdShootSound != null)
		{
			ShootSound = LightBirdShootSound.GetComponent<AudioSource>();
		}

		if (AttackParticle != null)
		{
			ATP = AttackParticle.GetComponent<ParticleSystem>();
		}
	}

	/// <summary>
	/// Runs the frame in a fixed order: input sources, holding a pull object, ledge and ground
	/// probes, movement through Move, model tilt, landing resets, block and wall checks, moon
	/// gravity clamps, gravity, the controller move, and finally bullet steering. Later steps and
	/// the jump methods read the flags set by earlier probes, so reordering changes what they see.
	/// </summary>
	void Update() {

		//Volume Issue
		RunAudioSource.pitch = Time.timeScale;
        //Touch And KeyboardInUse
        if (hInput > 0 || hInput < 0)
        {
            // hInput holds the last StartMoving value, so this reflects touch input from earlier
            // calls.
            TouchInUse = true;
        }
        else
        {
            TouchInUse = false;
        }

        if (input.x > 0 || input.x < 0)
        {
            KeyboardInUse = true;
        }
        else
        {
            KeyboardInUse = false;
        }

        //Pull or Push and Connect the Object with Rima and Trolley
        if (Pulling && G)
		{
			if(!Playable)
            {
                InitiationCanvasAnim.Play("InitiationButtonFadeOut");
            }
            
			// In each branch below that runs, the input direction leaves exactly one of Pull, Push
			// and PushIdle true, according to which of the object's Pull and Push flags are set.
			if (Pullable)
            {
                //for Pull And Push
                if (GameObject.Find(PullObjectName).GetComponent<PullScript>().Pull && 
                    !GameObject.Find(PullObjectName).GetComponent<PullScript>().Push )
                {
					
					if (hInput > 0 || input.x > 0)
					{
						IsMovingTheObject = true;
						anim.SetBool("Push", false);
						anim.SetBool("PushIdle", false);
						anim.SetBool("Pull", true);

					}

					if (hInput < 0 || input.x < 0)
					{
						IsMovingTheObject = true;
						anim.SetBool("Pull", false);
						anim.SetBool("PushIdle", false);
						anim.SetBool("Push", true);
					}

					if (hInput == 0 && input.x == 0)
                    {
						IsMovingTheObject = false;
						anim.SetBool("Pull", false);
						anim.SetBool("PushIdle", true);
						anim.SetBool("Push", false);
					}	
                }

				if (GameObject.Find(PullObjectName).GetComponent<PullScript>().Push && 
                    !GameObject.Find(PullObjectName).GetComponent<PullScript>().Pull )
                {
					if (hInput > 0 || input.x > 0)
					{
						IsMovingTheObject = true;
                        anim.SetBool("Push", true);
						anim.SetBool("PushIdle", false);
						anim.SetBool("Pull", false);

					}

					if (hInput < 0 || input.x < 0)
					{
						IsMovingTheObject = true;
                        anim.SetBool("Pull", true);
						anim.SetBool("PushIdle", false);
						anim.SetBool("Push", false);
					}

					if (hInput == 0 && input.x == 0)
					{
						IsMovingTheObject = false;
						anim.SetBool("Pull", false);
						anim.SetBool("PushIdle", true);
						anim.SetBool("Push", false);
					}	
                }

				if (GameObject.Find(PullObjectName).GetComponent<PullScript>().Push && 
                    GameObject.Find(PullObjectName).GetComponent<PullScript>().Pull)
                {
					// With both flags set, moving toward the facing direction pushes and moving
					// away from it pulls.
					if ((hInput > 0 || input.x > 0) && facingRight || (hInput < 0 || input.x < 0) && !facingRight)
					{
						IsMovingTheObject = true;
                        anim.SetBool("Push", true);
						anim.SetBool("PushIdle", false);
						anim.SetBool("Pull", false);

					}

					if ((hInput > 0 || input.x > 0) && !facingRight || (hInput < 0 || input.x < 0) && facingRight)
					{
						IsMovingTheObject = true;
                        anim.SetBool("Pull", true);
						anim.SetBool("PushIdle", false);
						anim.SetBool("Push", false);
					}

					if (hInput == 0 && input.x == 0)
					{
						IsMovingTheObject = false;
						anim.SetBool("Pull", false);
						anim.SetBool("PushIdle", true);
						anim.SetBool("Push", false);
					}	
                }
                else
                {
					IsMovingTheObject = false;
				}
            }

			// Left Shift is the keyboard form of the hold button; its release is handled further
			// down.
			if (Input.GetKeyDown(KeyCode.LeftShift))
			{
				HoldButtonDown();
			}

			// While holding, turning is locked and speed drops to a third of base, 2 with the
			// defaults.
			if (HoldButton)
			{
				HoldButton = true;

				if (!TCamTapHold)
				{
					TCamAnimaCo.CrossFade("TCamTapAndHoldFadeOut", 0.2f);
					anim.SetBool("PushIdle", true);
                    anim.CrossFade("RimaPushIdle", 0.05f);
				}

				TCamTapHold = true;
				TurnAllow = false;
				moveSpeed = MoveSpeedHolder / 3;
				Pullable = true;
				// Puts the object PullDistance away from the character along the line between
				// them, but writes back only x. Example: character at (2, 0), object at (5, 0),
				// PullDistance 3: the object stays at x 5 until the character moves, then follows
				// 3 units ahead. A height gap shortens the x offset, because the whole direction
				// vector is normalized.
				var vecPositionRight = (GameObject.Find(PullObjectName).transform.position - transform.position).normalized * Mathf.Abs(PullDistance) + transform.position;
                GameObject.Find(PullObjectName).transform.position = new Vector3(vecPositionRight.x,GameObject.Find(PullObjectName).transform.position.y,GameObject.Find(PullObjectName).transform.position.z);
			}
		}

		// Runs every frame while not holding, or while the game is not Playable, and restores
		// moveSpeed, TurnAllow and Pullable whenever the named object exists, except during a wall
		// drift, when the slowed speed is kept.
		if (!Pulling || !HoldButton || !Playable)
		{
			if (GameObject.Find(PullObjectName) != null)
			{
				if (!TimeToMoveBack)
				{
					HoldButton = false;
					anim.SetBool("PushIdle", false);
					anim.SetBool("Push", false);
					anim.SetBool("Pull", false);
					GameObject.Find(PullObjectName).transform.position = GameObject.Find(PullObjectName).transform.position;
					TurnAllow = true;
					moveSpeed = MoveSpeedHolder;
					Pullable = false;
				}
			}
		}


		if (Input.GetKeyUp(KeyCode.LeftShift))
		{
			if (GameObject.Find(PullObjectName) != null)
			{
				if (!TimeToMoveBack)
				{
					HoldButtonUp();
				}
			}
		}



        //for Passenger
        if(MoonGravityHolder!=null)
        {
            // The current passenger is eased toward local (0, -1) under the holder, closing about
            // 2 * deltaTime of the remaining gap each frame.
            if(rimaPassenger.CurrentPassenger!=string.Empty)
            {
                GameObject.Find(rimaPassenger.CurrentPassenger).transform.localPosition = Vector3.Lerp(GameObject.Find(rimaPassenger.CurrentPassenger).transform.localPosition,
                    new Vector3(0, -1, GameObject.Find(rimaPassenger.CurrentPassenger).transform.localPosition.z), Time.deltaTime * 2);
            }
        }

        //AboutToFall
        AboutFall = Physics2D.Linecast(gameObject.transform.position, tagAboutFallCheck.position,playerMask) ||
                    Physics2D.Linecast(gameObject.transform.position, tagAboutFallCheck1.position, playerMask) ||
                    Physics2D.Linecast(gameObject.transform.position, tagAboutFallCheck2.position, playerMask);

        // Idle-at-ledge pose: a ledge probe hits and neither ground probe does, yet the controller
        // still reports ground and there is no input.
        if(AboutFall && !G && controller.collisions.below && input.x == 0 && hInput == 0)
        {
            RimaAboutToFall = true;
            anim.SetBool("AboutFall",true);
        }
        else
        {
            RimaAboutToFall = false;
            anim.SetBool("AboutFall", false);
        }

        //Processing Move Speed
        if (moveSpeed>MoveSpeedHolder)
		{
			// Speed above base decays by 0.3 units per second, so 7 returns to 6 in about 3.3 s;
			// it can end slightly below base until a landing restores it.
			moveSpeed -= Time.deltaTime * 0.3f;
		}
		

		//Checking GroundCheck

		G = Physics2D.Linecast(gameObject.transform.position, tagGround.position, playerMask) ||
			Physics2D.Linecast(gameObject.transform.position, tagGround1.position, playerMask);

		if (controller.collisions.below && G)
		{
			Grounded = true;
		}
		else
		{
			Grounded = false;
		}

		//Reset Input
        if (Playable && !TouchInUse)
        {
            // Keyboard axes are read only while the touch value is zero, so a held touch direction
            // wins.
            input = new Vector2(Input.GetAxisRaw("Horizontal") , Input.GetAxisRaw("Vertical"));
        }
		// Outside play, input is frozen unless the swipe manager is active or a demo move is
		// running.
		if (!Playable && !SwipeManagerHolder.activeInHierarchy && !RimaDemoMove)
		{
			input = new Vector2(0, 0);
			hInput = 0;
		}


        // Holds the character still during a power-jump charge.
        if(PJuppmMove)
        {
			input = new Vector2(0, 0);
			hInput = 0;
        }


		// Keeps its last value when neither side collides, so wall jumps use the most recent wall
		// side.
		if (controller.collisions.left)
		{
			wallDirX = -1;
		}
		if (controller.collisions.right)
		{
			wallDirX = 1;
		}

		if (Mathf.Abs(hInput) > 0 || Mathf.Abs(input.x) > 0)
		{			
			if (Grounded && !Blocked)
			{		
				RunAudio.SetActive(true);
			}
			else
			{				
				RunAudio.SetActive(false);
			}
		}
		else
		{			
			RunAudio.SetActive(false);
		}


		// Move smooths velocity.x toward hInput * moveSpeed; the keyboard step further down damps
		// the same value again toward input.x * moveSpeed, sharing velocityXSmoothing.
		Move(hInput);
		anim.SetFloat("Speed", Mathf.Abs(velocity.x));
		anim.SetFloat("vSpeed", velocity.y);


		//Processing Model Rotation
		Quaternion RotationHolder = RimaModel.transform.rotation;
		// RimaAngle from the controller is used as the first quaternion component of the running
		// tilt target.
		float Angle = controller.RimaAngle;
		if (Grounded && !Blocked)
		{
			if (Mathf.Abs(input.x) > 0 || Mathf.Abs(hInput) > 0)
			{
				RimaModel.transform.rotation = Quaternion.Slerp(RimaModel.transform.rotation,
					new Quaternion(Angle,180, 0, 0), Time.deltaTime * 0.8f);
				RotationHolder = RimaModel.transform.rotation;
			}
		}
		if (Grounded && !Blocked) {
			if (Mathf.Abs (input.x) == 0 || Mathf.Abs (hInput) == 0) {
				RimaModel.transform.rotation = RotationHolder;
			}
		}
		// In the air, the model eases toward the same target with that component at zero, at 2 *
		// deltaTime per frame.
		if (!Grounded && !Blocked) {
			RimaModel.transform.rotation = Quaternion.Slerp(RimaModel.transform.rotation,
				new Quaternion(0, 180, 0, 0), Time.deltaTime*2);
		}

		// Uses the probes alone (G), so these landing resets also run while the controller does
		// not report ground.
		if (G)
		{
			GBJump = false;
			anim.SetBool("Ground", true);
			if (!Pullable)
			{
				moveSpeed = MoveSpeedHolder;
				TurnAllow = true;
			}
            // Touching ground ends moon gravity; MoonGravityOut clears MoonGravity, so this runs
            // once per landing.
            if(MoonGravityCap)
            {
                if(MoonGravity)
                {
                    MoonGravityOut();
                }
            }
			TimeToMoveBack = false;
			// Landing refills the double jump only when not also pressing into a wall.
			if (DoubleJumpCap && !Blocked)
			{
				DoubleJump = true;
				DoubleJumpShap.SetActive(false);
			}

			if (DoubleJumpSound != null)
			{
				DoubleJumpSound.SetActive(false);
			}
			TouchGroundSound.SetActive(true);


			DustForUnground.SetActive(false);
			DoubleJumpSound.SetActive(false);
			LeapJumpSound.SetActive(false);
					
			// Restarting the timer each grounded frame means EnterBlock clears 0.5 s after the
			// last restart.
			if (EnterBlock)
			{
				StopCoroutine("WaitEnterBlock");
				StartCoroutine("WaitEnterBlock");
			}
		}
		else
		{
            // Leaving the ground drops a finished charge, so a charged jump is spent once
            // airborne.
            JumpPowered = false;
            anim.SetBool("Ground", false);
			TouchGroundSound.SetActive(false);
		
			DustForUnground.SetActive(true);
		}

		Blocked = Physics2D.Linecast(gameObject.transform.position, tagBlock.position,playerMask) ||
			Physics2D.Linecast(gameObject.transform.position, tagBlock1.position, playerMask);
			anim.SetBool("Blocked", Blocked);

		// During a ground climb jump the Blocked animation flag is forced off for that coroutine's
		// 0.3 s.
		if (GBJump)
		{
			anim.SetBool("Blocked", false);
		}

		// Pressing into a wall also ends moon gravity.
		if (Blocked)
		{

            //for MoonGravity
            if (MoonGravityCap)
            {
                if (MoonGravity)
                {
                    MoonGravityOut();
                }
            }

			DoubleJumpSound.SetActive(false);
			LeapJumpSound.SetActive(false);
		}

        //MoonGravityIn
        if(!Grounded && !Blocked && MoonGravityCap && MoonGravity && !Lifting)
        {
            // Moon gravity caps falling speed at 15; gravity is added after this clamp, so at 50
            // and 60 fps about -15.83 reaches the controller.
            if (velocity.y < -15)
            {
                velocity.y = -15;
            }
        }

        if (!Grounded && !Blocked && MoonGravityCap && MoonGravity && Lifting)
        {
            // Lifting forces upward speed to at least LiftAmount before gravity: 15 - 50 / 60
            // gives about 14.17 per second.
            if (velocity.y < LiftAmount)
            {
                velocity.y = LiftAmount;
            }
        }
 
		// A wall behind restores base speed and, further down, stops the drift back.
		BackBlocked = Physics2D.Linecast(gameObject.transform.position, tagBackBlock.position, playerMask);
		anim.SetBool("BackBlocked", BackBlocked);
		if (BackBlocked)
		{
			moveSpeed = MoveSpeedHolder;
		}

		// Airborne against a wall and alive: play the air-block pose unless a climb or wall-jump
		// animation is active, and keep the dust effects running.
		if (Blocked && !Grounded && !rimaHealth.isDead)
		{
			if (!anim.GetCurrentAnimatorStateInfo(0).IsName("RimaAirBlock") && !GBJump && !anim.GetBool("RimaJumpWall"))
			{
				anim.Play("RimaAirBlock");
			}
			if (!RimaAirBlockDustAudioSource.isPlaying)
			{
				RimaAirBlockDustAudioSource.Play();
			}
			RimaAirDustPs.Play();
		}
		else
		{
			if (RimaAirDustPs.isPlaying)
			{
				RimaAirDustPs.Stop();
			}
		}


		//Moving backwards
		if(facingRight && TimeToMoveBack && !BackBlocked)
		{
			// Lerp to 5.5 units behind with factor deltaTime * 4 moves 22 * deltaTime per frame,
			// about 0.37 units at 60 fps, until TimeToMoveBack is cleared.
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,
				gameObject.transform.position + new Vector3(-5.5f, 0, 0), Time.deltaTime * 4);			
		}

		if (!facingRight && TimeToMoveBack && !BackBlocked)
		{
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,
				gameObject.transform.position + new Vector3(5.5f, 0, 0), Time.deltaTime * 4);
		}

		// Processing Movement
		float targetVelocityX = input.x * moveSpeed;
		// Keyboard speed smoothing, using the ground or air time chosen by the controller's
		// collision below.
		velocity.x = Mathf.SmoothDamp (velocity.x, targetVelocityX, ref velocityXSmoothing, (controller.collisions.below)?accelerationTimeGrounded:accelerationTimeAirborne);


		//Flip Object

		if(input.x > 0 && !controller.collisions.left && !facingRight && TurnAllow)
		{
			// Turns only while TurnAllow is set and the controller reports no collision on the
			// side the character currently faces.
			Flip();
		}
		if(input.x < 0 && !controller.collisions.right && facingRight && TurnAllow)
		{
			Flip();
		}

		//Block Checking
		if(!Grounded && Blocked && !EnterBlock && !GBJump)
		{
			// Zeroing vertical speed on first touching a wall in the air, once per EnterBlock
			// cycle.
			velocity.y = 0;
			EnterBlock = true;
		}

		// Cleared each frame before the wall test further down, so JumpSpace and Jump see it true
		// only when that test found a fall against a wall.
		wallSliding = false;

		if (wallSliding || Blocked)
		{
			DoubleJump = false;
		}

		// After leaving a wall, the double jump is re-armed while airborne, not blocked and not
		// sliding.
		if (!Blocked && !Grounded && DoubleJumpCap && WallOff && !wallSliding)
		{
				DoubleJump = true;
		}

		//Check Grounded
		if (controller.collisions.below && !Blocked && !Bouncing)
		{
			// Standing on ground cancels vertical speed, so only this frame's gravity step, -50 /
			// 60 ≈ -0.83, reaches the controller.
			velocity.y = 0;
		}

		// A wall behind stops the drift back and removes the double jump.
		if (BackBlocked)
        {
			TimeToMoveBack = false;
			DoubleJump = false;
		}

		// Airborne against a wall behind with no input, the character turns to face that wall.
		if (BackBlocked && !Grounded && input.x == 0 && hInput == 0)
        {
			DoubleJump = false;
			Flip();
		}

		//Wall Sliding and Checking
		if ((controller.collisions.left || controller.collisions.right) || Blocked)
		{
			// Falling against a wall counts as sliding and caps the fall at wallSlideSpeedMax.
			if (!G && velocity.y < 0)
			{
				wallSliding = true;
				WallOff = false;
				DoubleJump = false;

				if (velocity.y < -wallSlideSpeedMax)
				{
					velocity.y = -wallSlideSpeedMax;
				}
			}
		}

		//Applying Gravity
		
		if ((controller.collisions.above))
		{
			// Hitting a ceiling cancels upward speed before gravity is added.
			velocity.y = 0;
		}

		// Gravity is added after all clamps, so each clamp is exceeded by one gravity step.
		velocity.y += gravity * Time.deltaTime;
		// The per-frame move of velocity * deltaTime; Jump and MoonGravityOut also call
		// controller.Move directly on the frame of a press.
		controller.Move (velocity * Time.deltaTime,false);

		//Shooting Handling
		if (!LS1 && !LS2) {
			// Makes sure one bullet is always ready to launch.
			LS1 = true;
		}

		// The second GetClosestTarget call gets the same cached result as this first one, since
		// the first clears SearchForEnemy.
		if (GetClosestTarget("Enemy") == null || !Shootable)
        {            
			if (LightBullet1.activeInHierarchy && !BT1.Hit)
			{
				LightBullet1.SetActive(false);
                CirBullet1.enabled = true;
            }

			if (LightBullet2.activeInHierarchy && !BT2.Hit)
			{
				LightBullet2.SetActive(false);
				CirBullet2.enabled = true;
			}

			if (Completed)
            {
				Completed = false;
            }
        }

		// Bullets that have not hit close a fraction deltaTime * ShootForce of the gap to ShootDis
		// each frame, about a sixth at 60 fps with ShootForce 10.
		if (GetClosestTarget("Enemy") != null)
		{
			if (!Shootable)
			{
                Shootable = true;
            }			

			if (LightBullet1.activeInHierarchy && !BT1.Hit && ShootDis != null)
            {
				LightBullet1.transform.position = Vector3.Lerp(LightBullet1.transform.position, ShootDis.position, Time.deltaTime * ShootForce);
            }
			if (LightBullet2.activeInHierarchy && !BT2.Hit && ShootDis != null)
			{
				LightBullet2.transform.position = Vector3.Lerp(LightBullet2.transform.position, ShootDis.position, Time.deltaTime * ShootForce);
			}
		}
		
	}


	/// <summary>
	/// Starts a hold only while Playable and records the horizontal gap, for example 3 for an
	/// object at x 5 with the character at x 2; the object named PullObjectName must exist or this
	/// throws.
	/// </summary>
	public void HoldButtonDown()
	{
		if (Playable)
		{
			HoldButton = true;
			PullDistance = Mathf.Abs(GameObject.Find(PullObjectName).transform.position.x - transform.position.x);
		}
	}

	/// <summary>
	/// Ends the hold; Update then undoes the pull state on its next run unless a wall drift is
	/// active.
	/// </summary>
	public void HoldButtonUp()
	{
		HoldButton = false;
	}

	/// <summary>
	/// Called by Update with hInput: turns toward the touch direction only while already moving
	/// horizontally, damps velocity.x toward hInput * moveSpeed, and handles sticking to a wall.
	/// The parameter is used only for turning; the target speed reads the field hInput.
	/// </summary>
	public void Move (float horizontalInput) {

		if (horizontalInput > 0 && !facingRight && Mathf.Abs(velocity.x)>0 && TurnAllow)
		{
			Flip();
		}
		else if (horizontalInput < 0 && facingRight && Mathf.Abs(velocity.x)>0 && TurnAllow)
		{
			Flip();
		}

		float targetVelocityX = hInput * moveSpeed;
		velocity.x = Mathf.SmoothDamp (velocity.x, targetVelocityX, ref velocityXSmoothing, (controller.collisions.below)?accelerationTimeGrounded:accelerationTimeAirborne);


		if ((controller.collisions.left || controller.collisions.right) || Blocked)
		{
			if (!G && velocity.y < 0)
			{
				wallSliding = true;
				WallOff = false;
				DoubleJump = false;

				if (velocity.y < -wallSlideSpeedMax)
				{
					velocity.y = -wallSlideSpeedMax;

				}
				// Stick timer trace: on the first sliding frame it is 0, so it is set to
				// wallStickTime; on later frames x speed is held at zero and pressing away counts
				// it down, and once it reaches zero one frame passes unheld before it is set to
				// wallStickTime again.
				if (timeToWallUnstick > 0)
				{
					velocityXSmoothing = 0;
					velocity.x = 0;

					// A nonzero touch value other than wallDirX counts down and re-arms wall-off
					// and the double jump; pressing toward the wall or giving no input restores
					// the full time.
					if (hInput != wallDirX && hInput != 0)
					{
						timeToWallUnstick -= Time.deltaTime;
						WallOff = true;
						StopCoroutine("WaitEnterBlock");
						StartCoroutine("WaitEnterBlock");
						if (DoubleJumpCap)
						{
							DoubleJump = true;
						}
					}
					else
					{
						timeToWallUnstick = wallStickTime;

					}
				}
				else
				{
					timeToWallUnstick = wallStickTime;

				}

			}

		}


	}


	/// <summary>
	/// Touch entry point: stores the value in hInput only while Playable and no keyboard input is
	/// active; it persists until the next call or until Update clears it.
	/// </summary>
	public void StartMoving(float horizontalInput)
    {
        if (Playable && !KeyboardInUse)
        {
            hInput = horizontalInput;
        }
	}

	/// <summary>
	/// Keyboard jump: reads input.x where Jump reads hInput, skips the Playable and Pullable
	/// checks, and leaves the controller move to the next Update. Branches run in sequence on flags
	/// from the last Update, so a ground jump and a double jump cannot both fire in one call,
	/// because Grounded stays true until the next probe.
	/// </summary>
	public void JumpSpace()
	{
		// Standing against a wall with no ceiling above: jump up and away from it with
		// wallJumpClimb, and hide the Blocked flag through WaitGBJump.
		if (Blocked && Grounded && !controller.collisions.above)
		{
			anim.SetBool("RimaJumpWall", true);
			GBJump = true;
			EnterBlock = true;
			StopCoroutine("WaitGBJump");
			StartCoroutine("WaitGBJump");
			if (DoubleJumpCap)
			{
				DoubleJump = true;
			}
			anim.Play("RimaJump");
			JumpAudioSource.Play();
			velocity.x = -wallDirX * wallJumpClimb.x;
			velocity.y = wallJumpClimb.y;
		}

		// The wall branches below require WallJumpCap.
		if (wallSliding && WallJumpCap)
		{
			DoubleJump = false;
			WallOff = false;
			DoubleJumpShap.SetActive(false);

			// An input.x equal to wallDirX means pressing into the wall: climb, and get the double
			// jump back after 0.4 s through WaitDoubleJump.
			if (wallDirX == input.x)
			{
				WallOff = false;
				JumpAudioSource.Play();
				anim.Play("RimaWallJump");
				velocity.x = -wallDirX * wallJumpClimb.x;
				velocity.y = wallJumpClimb.y;

				StartCoroutine(WaitDoubleJump());
			}
			// No input: jump off with wallJumpOff, lock turning and drift back at
			// TimetoMoveBackSpeed until landing or a double jump.
			if (input.x == 0)
			{
				JumpAudioSource.Play();
				StopCoroutine("WaitEnterBlock");
				StartCoroutine("WaitEnterBlock");
				TurnAllow = false;
				TimeToMoveBack = true;
				velocity.x = -wallDirX * wallJumpOff.x;
				velocity.y = wallJumpOff.y;
				anim.CrossFade("RimaJumpsOffWall", 0.2f);
				WallOff = true;
				moveSpeed = TimetoMoveBackSpeed;

			}

			// Pressing away: leap with wallLeap and keep turning allowed.
			if (wallDirX != input.x && input.x != 0)
			{
				JumpAudioSource.Play();
				LeapJumpSound.SetActive(true);
				StopCoroutine("WaitEnterBlock");
				StartCoroutine("WaitEnterBlock");
				velocity.x = -wallDirX * wallLeap.x;				
				velocity.y = wallLeap.y;
				anim.CrossFade("RimaAirWallLeap", 0.2f);
				WallOff = true;
			}
		}

		// Plain ground jump at jumpVelocity, 20 with the defaults.
		if (Grounded && !Blocked)
		{	
			JumpAudioSource.Play();
			velocity.y = jumpVelocity;
			anim.Play("RimaJump");
		}

		// Double jump at 1.2 * jumpVelocity, 24 with the defaults; it also restores speed and
		// turning and ends moon gravity.
		if (!Grounded && DoubleJump && DoubleJumpCap && !wallSliding && !Blocked && !BulbBoostJump)
		{
			DoubleJumpSound.SetActive(false);
			DoubleJumpSound.SetActive(true);
			velocity.y = jumpVelocity * 1.2f;
			DoubleJump = false;
			WallOff = false;
			anim.CrossFade("RimaDuboleJump",0.2f);
			moveSpeed = MoveSpeedHolder;
			DoubleJumpShap.SetActive(false);
			DoubleJumpShap.SetActive(true);
			TurnAllow = true;
			TimeToMoveBack = false;

            if (MoonGravityCap)
            {
                if (MoonGravity)
                {
                    MoonGravityOut();
                }
            }
        }

		//BulbBoost
		if (!Grounded && BulbBoostCap && BulbBoostJump && !BulbBoostDone)
		{	
				// Needs a scene object named BulbObjectName, set from the last tag_Ground2
				// trigger, carrying BulbBoost and Animation.
				GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().Stop("BulbBoostAnim");
				GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().Stop("BulbBoostAnim1");			
				GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().Stop("BulbBoostAnim2");
				GameObject.Find(BulbObjectName).GetComponent<Animation>().Play("BulbBoostLightOut");
                GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().BoostPs.Play();

				TimeToMoveBack = false;
				moveSpeed = MoveSpeedHolder;
				TurnAllow = true;

                if (MoonGravityCap)
                {
                    if (MoonGravity)
                    {
                        MoonGravityOut();
                    }
                }
            // Marks the boost used and gives the double jump back.
            BulbBoostDone = true;

			 DoubleJump = true;

            // Straight up with no input: 1.4 * 20 * BJumpPower = 28 at BJumpPower 1; sideways: y
            // 24 and x ±100, five times jumpVelocity.
            if(input.x ==0)
            {
                BulbJumpUpFx.Play();
                anim.CrossFade("RimaMashBounceAnimNew", 0.1f);
                velocity.y = jumpVelocity * 1.4f * BJumpPower;
                GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().CrossFade("BulbBoostAnim2",0.3f);
            }
            if (input.x > 0)
            {
                BulbJumpFx.Play();
                GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().CrossFade("BulbBoostAnim", 0.3f);
                anim.CrossFade("RimaAirWallLeap",0.2f);
                velocity.y = jumpVelocity * 1.2f;
                velocity.x = jumpVelocity * 5;            
            }
            if (input.x < 0)
            {
                BulbJumpFx.Play();
                GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().CrossFade("BulbBoostAnim1",0.3f);
                anim.CrossFade("RimaAirWallLeap", 0.2f);
                velocity.y = jumpVelocity * 1.2f;
                velocity.x = -jumpVelocity * 5;            
            }				
		}
	}

    /// <summary>
    /// Button press. In the air with MoonGravityCap it starts the slowed fall, and plays the
    /// passenger-on clip if Lifting; standing still on the ground with PowerJumpCap it starts a
    /// charge instead. The charge waits 0.2 s before the crouch and PJuppmMove, then 0.8 s more
    /// before JumpPowered, so about 1 s of unpaused time after the press.
    /// </summary>
    public void MoonGravityIn()
    {
        if (MoonGravityCap && !Grounded && !Blocked)
        {
            if (MoonGravityHolderAnim != null && Lifting)
            {
                LiftDone = true;
                MoonGravityHolderAnim.Play("MoonPassengerOn");
            }

            MoonGravity = true;
            TimeToMoveBack = false;
            moveSpeed = MoveSpeedHolder;
            TurnAllow = true;
            anim.SetBool("MoonGravity", true);
            anim.CrossFade("RimaMoonGravityAnim", 0.2f);
            MoonAnim.SetBool("FadeOut", false);
            MoonAnim.SetBool("FadeIn", true);
        }

        if(Playable && !Pullable && Grounded && !Blocked && !Pullable && PowerJumpCap && hInput == 0 && input.x ==0)
        {
            StartCoroutine("WaitPowerJumpIn");
        }
    }

    /// <summary>
    /// Button release and landing hook: ends moon gravity if it is on, then, with PowerJumpCap and
    /// the character on the ground, cancels an unfinished charge or launches a finished one.
    /// </summary>
    public void MoonGravityOut()
    {
        if (MoonGravityCap && MoonGravity && MoonGravity)
        {
            if (MoonGravityHolderAnim != null && LiftDone)
            {
                MoonGravityHolderAnim.Play("MoonPassengerOff");
                LiftDone = false;
            }

            MoonGravity = false;
            anim.SetBool("MoonGravity", false);
            MoonAnim.SetBool("FadeIn", false);
            MoonAnim.SetBool("FadeOut", true);
        }

        if (PowerJumpCap)
        {
            if (Grounded && !Blocked )
            {
                // Released before the charge finished: both charge coroutines are stopped by name
                // so a pending one cannot set PJuppmMove or JumpPowered later.
                if (Grounded && !JumpPowered && PowerJumpCap)
                {
                    GPower.Stop();
                    PJuppmMove = false;
                    anim.CrossFade("RimaIdle", 0.1f);
                    JumpPowered = false;
                    StopCoroutine("WaitPowerJumpProsess");
                    StopCoroutine("WaitPowerJumpIn");

                }

            // Charged launch at 1.7 * jumpVelocity, 34 with the defaults; JumpPowered stays set
            // until Update sees the character leave the ground.
            if (Grounded && !Blocked && JumpPowered && PowerJumpCap)
            {
                    RPower.Play();
                    PowerGharge.Stop();
                    PJuppmMove = false;
                    JumpAudioSource.Play();
					PowerDone.Play();
				velocity.y = jumpVelocity * 1.7f;
                anim.Play("RimaMashBounceAnimNew");
                controller.Move(velocity * Time.deltaTime, false);
                MCam.Play("CamRimaHurt");
            }
            }
        }
    }

    /// <summary>
    /// Touch jump: same cases as JumpSpace, but gated by Playable and not Pullable, reading hInput,
    /// and moving the controller at once on each jump.
    /// </summary>
    public void Jump()
    {
        if (Playable && !Pullable)
        {
            if (Grounded && !Blocked)
            {
                JumpAudioSource.Play();
                velocity.y = jumpVelocity;
                anim.Play("RimaJump");
                controller.Move(velocity * Time.deltaTime, false);
            }

            // Uses G rather than Grounded, so the climb jump works when the probes touch ground
            // even if the controller does not report it.
            if (Blocked && G && !controller.collisions.above)
            {
                anim.SetBool("RimaJumpWall", true);
                GBJump = true;
                EnterBlock = true;
                StopCoroutine("WaitGBJump");
                StartCoroutine("WaitGBJump");
                if (DoubleJumpCap)
                {
                    DoubleJump = true;
                }
                anim.Play("RimaJump");
                JumpAudioSource.Play();
                velocity.x = -wallDirX * wallJumpClimb.x;
                velocity.y = wallJumpClimb.y;
                controller.Move(velocity * Time.deltaTime, false);
            }

            // Unlike JumpSpace, jumping off with no input here does not require WallJumpCap.
            if (wallSliding)
            {
                DoubleJump = false;
                WallOff = false;

                if (hInput == 0)
                {
                    JumpAudioSource.Play();
                    StopCoroutine("WaitEnterBlock");
                    StartCoroutine("WaitEnterBlock");
                    TurnAllow = false;
                    TimeToMoveBack = true;
                    velocity.x = -wallDirX * wallJumpOff.x;
                    velocity.y = wallJumpOff.y;
                    anim.CrossFade("RimaJumpsOffWall", 0.2f);
                    WallOff = true;
                    moveSpeed = TimetoMoveBackSpeed;
                    controller.Move(velocity * Time.deltaTime, false);
                }

                if (WallJumpCap)
                {
                    DoubleJumpShap.SetActive(false);

                    if (wallDirX == hInput)
                    {
                        WallOff = false;
                        JumpAudioSource.Play();
                        anim.Play("RimaWallJump");
                        velocity.x = -wallDirX * wallJumpClimb.x;
                        velocity.y = wallJumpClimb.y;
                        controller.Move(velocity * Time.deltaTime, false);

                        StartCoroutine(WaitDoubleJump());
                    }

                    if (wallDirX != hInput && hInput != 0)
                    {
                        JumpAudioSource.Play();
                        LeapJumpSound.SetActive(true);
                        StopCoroutine("WaitEnterBlock");
                        StartCoroutine("WaitEnterBlock");
                        velocity.x = -wallDirX * wallLeap.x;
                        velocity.y = wallLeap.y;
                        anim.CrossFade("RimaAirWallLeap", 0.2f);
                        WallOff = true;
                        controller.Move(velocity * Time.deltaTime, false);
                    }
                }
            }

            // Unlike the JumpSpace double jump, this one does not end moon gravity.
            if (!Grounded && DoubleJump && DoubleJumpCap && !wallSliding && !Blocked && !BulbBoostJump)
            {
                DoubleJumpSound.SetActive(false);
                DoubleJumpSound.SetActive(true);
                velocity.y = jumpVelocity * 1.2f;
                DoubleJump = false;
                WallOff = false;
                anim.CrossFade("RimaDuboleJump", 0.2f);
                moveSpeed = MoveSpeedHolder;
                DoubleJumpShap.SetActive(false);
                DoubleJumpShap.SetActive(true);
                TurnAllow = true;
                TimeToMoveBack = false;
                controller.Move(velocity * Time.deltaTime, false);
            }
        }	

        // Sits outside the Playable check, so a bulb boost can fire even when the other jumps are
        // blocked.
        if (!Grounded && BulbBoostCap && BulbBoostJump && !BulbBoostDone)
        {
            DoubleJump = false;
            GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().Stop("BulbBoostAnim");
            GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().Stop("BulbBoostAnim1");
            GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().Stop("BulbBoostAnim2");
            GameObject.Find(BulbObjectName).GetComponent<Animation>().Play("BulbBoostLightOut");
            GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().BoostPs.Play();

            TimeToMoveBack = false;
            moveSpeed = MoveSpeedHolder;
            TurnAllow = true;

            if (MoonGravityCap)
            {
                if (MoonGravity)
                {
                    MoonGravityOut();
                }
            }

            BulbBoostDone = true;

            if (hInput == 0)
            {
                BulbJumpUpFx.Play();
                anim.CrossFade("RimaMashBounceAnimNew", 0.1f);
                velocity.y = jumpVelocity * 1.4f * BJumpPower;
                GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().CrossFade("BulbBoostAnim2", 0.3f);
            }
            if (hInput > 0)
            {
                BulbJumpFx.Play();
                GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().CrossFade("BulbBoostAnim", 0.3f);
                anim.CrossFade("RimaAirWallLeap", 0.2f);
                velocity.y = jumpVelocity * 1.2f;
                velocity.x = jumpVelocity * 5;
            }
            if (hInput < 0)
            {
                BulbJumpFx.Play();
                GameObject.Find(BulbObjectName).GetComponent<BulbBoost>().ParentAnim.GetComponent<Animation>().CrossFade("BulbBoostAnim1", 0.3f);
                anim.CrossFade("RimaAirWallLeap", 0.2f);
                velocity.y = jumpVelocity * 1.2f;
                velocity.x = -jumpVelocity * 5;
            }

            DoubleJump = true;
        }
    }

	/// <summary>
	/// Plays the shot effects, then, if a cached target exists, no shot is pending, Shootable is
	/// set and energy is positive, launches the ready bullet at it. Each enemy type has its own
	/// health and trigger conditions, and a launch costs 5 energy, so 20 energy allows four shots.
	/// </summary>
	public void Shoot()
    {
		if (Playable && Huva)
        {
			//Sound Handling
			ShootSound.Play();

			// Sound and particles play on every call while Playable and Huva, whether or not a
			// bullet launches.
			ATP.Play();

			// Every GetClosestTarget call here returns the cached target unless SearchForEnemy was
			// set beforehand.
			if (GetClosestTarget("Enemy") != null && !Completed && Shootable && rimaHealth.currentEnergy > 0)
			{
				// Component references are refreshed only when the target's name changes, then
				// reused on later shots at the same name.
				if (LastTarget != GetClosestTarget("Enemy").name)
				{
					LastTarget = GetClosestTarget("Enemy").name;
					dinoMove = null;
					spiderCellingShoot = null;
					abstacleHealth = null;
					condor = null;

					if (GetClosestTarget("Enemy").GetComponent<DinoMove>() != null)
					{
						dinoMove = GetClosestTarget("Enemy").GetComponent<DinoMove>();
					}

					if (GetClosestTarget("Enemy").GetComponent<SpiderCellingShoot>() != null)
					{
						spiderCellingShoot = GetClosestTarget("Enemy").GetComponent<SpiderCellingShoot>();
					}

					if (GetClosestTarget("Enemy").GetComponent<AbstacleHealth>() != null)
					{
						abstacleHealth = GetClosestTarget("Enemy").GetComponent<AbstacleHealth>();
					}

					if (GetClosestTarget("Enemy").GetComponent<Condor>() != null)
					{
						condor = GetClosestTarget("Enemy").GetComponent<Condor>();
					}
				}


				// At most one bullet launches per call: Completed, set by the first launch, stops
				// the later type branches and the second-bullet branch.
				if (dinoMove != null)
				{
					if (dinoMove.enabled && dinoMove.currentHealth > 0 && dinoMove.TriggerIn && !Completed)
					{
						if (LS1 && !Completed)
						{
							if (!LightBullet1.activeInHierarchy)
							{
								LightBullet1.SetActive(true);

							}
							// The bullet becomes non-kinematic, starts at LightBird, gets its
							// collider back and has its trigger's Wait coroutine started by name.
							LBBody1.isKinematic = false;
							LightBullet1.transform.position = LightBird.position;
							CirBullet1.enabled = true;
							BT1.StartCoroutine("Wait");
							LB1Anim.Play("BulletAnim");
							LB1Audio.Play();
							LS1 = false;
							LS2 = true;
							Completed = true;
							rimaHealth.currentEnergy -= 5;
						}

						// After the first bullet launches, LS2 is set, so the next successful call
						// uses this second bullet.
						if (LS2 && !Completed)
						{
							if (!LightBullet2.activeInHierarchy)
							{
								LightBullet2.SetActive(true);
							}
							LBBody2.isKinematic = false;
							LightBullet2.transform.position = LightBird.position;
							CirBullet2.enabled = true;
							BT2.StartCoroutine("Wait");
							LB2Anim.Play("BulletAnim1");
							LB2Audio.Play();
							LS2 = false;
							LS1 = true;
							Completed = true;
							rimaHealth.currentEnergy -= 5;

						}

					}
				}

				if (abstacleHealth != null)
				{
					if (abstacleHealth.enabled && abstacleHealth.currentHealth > 0 && !Completed)
					{
						{
							if (LS1 && !Completed)
							{
								if (!LightBullet1.activeInHierarchy)
								{
									LightBullet1.SetActive(true);

								}
								LBBody1.isKinematic = false;
								LightBullet1.transform.position = LightBird.position;
								CirBullet1.enabled = true;
								BT1.StartCoroutine("Wait");
								LB1Anim.Play("BulletAnim");
								LB1Audio.Play();
								LS1 = false;
								LS2 = true;
								Completed = true;
								rimaHealth.currentEnergy -= 5;
							}

							if (LS2 && !Completed)
							{
								if (!LightBullet2.activeInHierarchy)
								{
									LightBullet2.SetActive(true);
								}
								LBBody2.isKinematic = false;
								LightBullet2.transform.position = LightBird.position;
								CirBullet2.enabled = true;
								BT2.StartCoroutine("Wait");
								LB2Anim.Play("BulletAnim1");
								LB2Audio.Play();
								LS2 = false;
								LS1 = true;
								Completed = true;
								rimaHealth.currentEnergy -= 5;
							}
						}
					}
				}

				if (spiderCellingShoot != null)
				{
					if (spiderCellingShoot.enabled && spiderCellingShoot.currentHealth > 0 && SpiderCellingTriggerIn && !Completed)
					{
						{
							if (LS1 && !Completed)
							{
								if (!LightBullet1.activeInHierarchy)
								{
									LightBullet1.SetActive(true);

								}
								LBBody1.isKinematic = false;
								LightBullet1.transform.position = LightBird.position;
								CirBullet1.enabled = true;
								BT1.StartCoroutine("Wait");
								LB1Anim.Play("BulletAnim");
								LB1Audio.Play();
								LS1 = false;
								LS2 = true;
								Completed = true;
								rimaHealth.currentEnergy -= 5;
							}

							if (LS2 && !Completed)
							{
								if (!LightBullet2.activeInHierarchy)
								{
									LightBullet2.SetActive(true);
								}
								LBBody2.isKinematic = false;
								LightBullet2.transform.position = LightBird.position;
								CirBullet2.enabled = true;
								BT2.StartCoroutine("Wait");
								LB2Anim.Play("BulletAnim1");
								LB2Audio.Play();
								LS2 = false;
								LS1 = true;
								Completed = true;
								rimaHealth.currentEnergy -= 5;

							}
						}
					}
				}

				if (condor != null)
				{
					if (condor.enabled && condor.currentHealth > 0 && CondorTriggerIn && !Completed)
					{
						{
							if (LS1 && !Completed)
							{
								if (!LightBullet1.activeInHierarchy)
								{
									LightBullet1.SetActive(true);

								}
								LBBody1.isKinematic = false;
								LightBullet1.transform.position = LightBird.position;
								CirBullet1.enabled = true;
								BT1.StartCoroutine("Wait");
								LB1Anim.Play("BulletAnim");
								LB1Audio.Play();
								LS1 = false;
								LS2 = true;
								Completed = true;
								rimaHealth.currentEnergy -= 5;
							}

							if (LS2 && !Completed)
							{
								if (!LightBullet2.activeInHierarchy)
								{
									LightBullet2.SetActive(true);

								}
								LBBody2.isKinematic = false;
								LightBullet2.transform.position = LightBird.position;
								CirBullet2.enabled = true;
								BT2.StartCoroutine("Wait");
								LB2Anim.Play("BulletAnim1");
								LB2Audio.Play();
								LS2 = false;
								LS1 = true;
								Completed = true;
								rimaHealth.currentEnergy -= 5;

							}

						}
					}
				}
			}
        }
	}
	/// <summary>
	/// Remembers the names of the last pull surface (tag_Ground1) and bulb (tag_Ground2) touched;
	/// later lookups go by name, so objects sharing a name resolve to whichever one GameObject.Find
	/// returns.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		
		if (col.gameObject.tag == "tag_Ground1")
		{
			PullObjectName = col.gameObject.name;
		}

		if (col.gameObject.tag == "tag_Ground2")
		{
			BulbObjectName = col.gameObject.name;
		}

		// Entering an object named Center tells a pull object that has a center to mark itself
		// centered and run CenterDone.
		if(GameObject.Find(PullObjectName) != null)
        {
			if (col.gameObject.name == "Center" && GameObject.Find(PullObjectName).GetComponent<PullScript>().HasCenter)
            {
				GameObject.Find(PullObjectName).GetComponent<PullScript>().CenterIn = true;
				GameObject.Find(PullObjectName).GetComponent<PullScript>().CenterDone();
			}
        }
	}

	/// <summary>
	/// Leaving a Center clears the pull object's CenterIn flag, pairing with the enter handler.
	/// </summary>
	void OnTriggerExit2D(Collider2D col)
    {
		
        if (GameObject.Find(PullObjectName) != null)
        {
            if (col.gameObject.name == "Center" && GameObject.Find(PullObjectName).GetComponent<PullScript>().HasCenter)
            {
                GameObject.Find(PullObjectName).GetComponent<PullScript>().CenterIn = false;
            }
        }
    }

	/// <summary>
	/// Mirrors the model by negating its x scale and moves both forward block probes to the other
	/// side, so Blocked always tests the facing side; the ground, back and ledge probes are not
	/// moved here.
	/// </summary>
	public void Flip()
	{
		facingRight = !facingRight;
		Vector3 ModelScale = RimaModel.transform.localScale;
		Vector3 BlockPos = tagBlock.localPosition;
		Vector3 BlockPos1 = tagBlock1.localPosition;
		ModelScale.x *= -1;
		BlockPos.x *= -1;
		BlockPos1.x *= -1;
		RimaModel.transform.localScale = ModelScale;
		tagBlock.localPosition = BlockPos;
		tagBlock1.localPosition = BlockPos1;
	}


	/// <summary>
	/// Waits out a pause first, then 0.5 s before clearing EnterBlock; callers stop it by name
	/// before restarting, so the delay counts from the latest start.
	/// </summary>
	IEnumerator WaitEnterBlock()
	{

        while(pauseMenu.IsPuased)
        {
            yield return null;
        }

		yield return new WaitForSeconds(0.5f);
		EnterBlock = false;
	}

	/// <summary>
	/// After 0.3 s it ends the ground climb jump, letting Blocked reach the animator and allowing
	/// the air-block speed reset again.
	/// </summary>
	IEnumerator WaitGBJump()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.3f);
		anim.SetBool("RimaJumpWall", false);
		GBJump = false;
		EnterBlock = false;
		
	}

    /// <summary>
    /// First stage of the charge, started by MoonGravityIn; MoonGravityOut stops it by name if the
    /// button is released early.
    /// </summary>
    IEnumerator WaitPowerJumpIn()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        PJuppmMove = true;
        StartCoroutine("WaitPowerJumpProsess");
        anim.CrossFade("RimaCrouch", 0.08f);
        PowerGharge.Play();
		GPower.Play();
    }

    /// <summary>
    /// Second stage: after 0.8 s the charge is complete and a release launches the power jump.
    /// </summary>
    IEnumerator WaitPowerJumpProsess()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.8f);
        JumpPowered = true;
    }
    
	/// <summary>
	/// Started after a wall climb jump; 0.4 s later it gives back the double jump if the ability is
	/// on and the character is not pressing into a wall.
	/// </summary>
	IEnumerator WaitDoubleJump()
	{
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.4f);
		if(DoubleJumpCap && !Blocked)
		{
			DoubleJump = true;
		}
	}


}
