/*
 * Drives one enemy's per-frame behaviour on a Controller2D body: Update reads distance to Rima, or
 * to StartingPoint when Rima is out of range, picks walk, run, run-attack, bite, roar, jump or
 * flip by distance band and by Rima's input, and leaves the speed in hInput. Move runs first in
 * the next frame and turns that speed plus gravity into motion. Coroutines clear the lockout flags
 * (MoveAllowene, FlipTime, TimeToRoar, OutPosSet) after fixed delays, and they wait out the pause
 * menu first. On death the class hands control back to Rima's scripts, releases the HuvaEnergy
 * object and advances the static Condition1–3 chain that all instances share.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Controller2D))]
public class DinoMove : MonoBehaviour
{
    /// <summary>
    /// Set from startingHealth in Awake; lowered by DamageAmount on each bullet hit, and the death
    /// branch in Update runs once it reaches zero or below.
    /// </summary>
    public int currentHealth;
    public int startingHealth = 100;

    /// <summary>
    /// With the defaults (100 health, 6 per hit) the 17th hit kills: 16 hits leave 4, and the next
    /// leaves -2.
    /// </summary>
    public int DamageAmount = 6;

    public Transform Rima;
    private RimaMovement rimaMovement;

    public GameObject DinoModel;
    public float jumpHeight = 4f;
    public float timeToJumpApex = 0.4f;
    /// <summary>
    /// Smoothing times for SmoothDamp in Move; the shorter grounded value makes speed changes on
    /// the ground about twice as quick as in the air.
    /// </summary>
    float accelerationTimeAirborne = .2f;
    float accelerationTimeGrounded = .1f;
    public float moveSpeed = 6f;
    public LayerMask playerMask;
    float MoveSpeedHolder;
    Animator anim;
    /// <summary>
    /// Toggled only by FlipLeft and FlipRight; its sign chooses the direction of every hInput value
    /// set in Update.
    /// </summary>
    public bool facingRight = true;
    /// <summary>
    /// Public so Move's argument can round-trip: Update passes this value into Move, and Move
    /// writes it back, so a speed set late in one frame moves the body in the next.
    /// </summary>
    public float hInput;
    Transform tagBlock;
    Transform tagAirBlock;
    Transform tagBackBlock;
    Transform tagGround;
    Transform tagGround1;
    private Transform tagHoleJump;
    /// <summary>
    /// Multiplies the gravity that Awake derives from jumpHeight and timeToJumpApex; the jump speed
    /// is scaled with it, so the apex time stays timeToJumpApex.
    /// </summary>
    public float GravityScale = 2f;
    float gravity;
    private float jumpVelocity;
    private Vector3 velocity;
    private float velocityXSmoothing;
    /// <summary>
    /// Set from the linecast to BlockedCheck at the end of the chase block; being blocked while G
    /// is true triggers a jump on the next pass.
    /// </summary>
    public bool Blocked;
    /// <summary>
    /// True when either ground-check linecast hits playerMask; with HoleJump it decides whether a
    /// jump is needed over a gap.
    /// </summary>
    bool G;
    /// <summary>
    /// True when the controller reports a hit below or G is true, so a linecast can count as ground
    /// before the controller registers contact.
    /// </summary>
    public bool Grounded;
    bool HoleJump;

    Controller2D controller;
    /// <summary>
    /// Guards against starting a second jump; set on jump and on every flip, and cleared when
    /// grounded or by MoveWaiting.
    /// </summary>
    public bool JumpBool;
    /// <summary>
    /// Set while in the 20–30 run-attack band; it keeps the plain run branch from running in the
    /// next frame.
    /// </summary>
    bool RunAttack;
    /// <summary>
    /// Keeps the bite branch from starting MoveWaiting again every frame while the coroutine is
    /// already pending.
    /// </summary>
    bool TimeToMove;
    bool AirBlocked;
    /// <summary>
    /// Set during a flip and on death; it blocks bites, roars, jumps and the air-block idle until
    /// MoveWaiting clears it.
    /// </summary>
    bool FlipTime;

    /// <summary>
    /// When false, hInput is zeroed each frame, but later branches in the same Update may still set
    /// a new speed.
    /// </summary>
    public bool Playable = true;
    public bool TimeToRoar;
    /// <summary>
    /// Read throughout as "Rima is within range"; nothing in this class sets it.
    /// </summary>
    public bool RimaIn;

    /// <summary>
    /// Distance to Rima while RimaIn, otherwise to StartingPoint; once OutPosSet is true and Rima
    /// is away it is no longer updated and keeps its last value.
    /// </summary>
    float RealDistance;
    float StartingPos;
    /// <summary>
    /// Optional home point; when it is null the enemy roars in place instead of walking back.
    /// </summary>
    public Transform StartingPoint;
    Animation Cam;
    /// <summary>
    /// Latched true by the death branch so that branch runs only once; no code here sets it back to
    /// false.
    /// </summary>
    bool Death;

    /// <summary>
    /// Cleared by bites, flips and death; MoveWaiting sets it back to true, though never after
    /// death because nothing else clears Death.
    /// </summary>
    public bool MoveAllowene = true;

    /// <summary>
    /// Set by the first bullet hit; with it set, the run branch no longer needs Rima to be moving,
    /// and the slow walk branch is skipped.
    /// </summary>
    public bool Anger;

    /// <summary>
    /// OutPosSet stops the walk home after WaitOutIdle's 8 seconds; OutStart makes sure that walk
    /// starts only once per absence. Both reset when Rima comes back in range.
    /// </summary>
    public bool OutPosSet;
    public bool OutStart;

    public bool NotPlay;

    public bool Win;

    private RimaHealth rimaHealth;

    /// <summary>
    /// In MultiAttack mode only the instance whose name equals rimaMovement.LastEnemy chases; the
    /// others stand and roar.
    /// </summary>
    public bool TriggerIn;
    public bool MultiAttack;

    public GameObject GoToBeActivated1;
    public GameObject GoToBeActivated2;

    /// <summary>
    /// Marks this enemy as part of the three-step Condition chain handled on death.
    /// </summary>
    public bool Conditional;

    /// <summary>
    /// Static, so shared by every instance and kept across scene loads until code resets it; each
    /// conditional death advances the chain by one step.
    /// </summary>
    public static bool Condition1 = false;
    public static bool Condition2 = false;
    public static bool Condition3 = false;

    private PauseMenu pauseMenu;

    public GameObject HuvaEnergy;
    public AudioSource RunAudio;
    public AudioSource WalkAudio;
    public AudioSource DeathAudio;
    public AudioSource FlipAudio;
    public AudioSource RunAttackAudio;
    public AudioSource AttackAudio;
    public AudioSource RoarAudio;
    public AudioSource RepIntro;

    private HuvaEnergy huvaEnergy;
    private CircleCollider2D HECir;
    private Rigidbody2D HEBody;

    /// <summary>
    /// Tracks whether a renderer on this object is on screen, through OnBecameVisible and
    /// OnBecameInvisible.
    /// </summary>
    private bool Visible;

    void Awake()
    {
        // HuvaEnergy must be assigned in the Inspector; it is parked until death, then made
        // non-kinematic, moved to the ShootDis child and set active.
        HEBody = HuvaEnergy.GetComponent<Rigidbody2D>();
        HECir = HuvaEnergy.GetComponent<CircleCollider2D>();
        huvaEnergy = HuvaEnergy.GetComponent<HuvaEnergy>();
        // Found by the exact object names "PuaseCanvas" and "Rima"; renaming those scene objects
        // breaks these lookups.
        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
        Cam = Camera.main.GetComponent<Animation>();
        currentHealth = startingHealth;
        rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
        rimaHealth = GameObject.Find("Rima").GetComponent<RimaHealth>();
        // Kept so that moveSpeed can be restored each grounded frame.
        MoveSpeedHolder = moveSpeed;
        controller = GetComponent<Controller2D>();
        anim = DinoModel.GetComponent<Animator>();
        // Worked example with the defaults: gravity = -(2 × 4) / 0.4² = -50, and jumpVelocity = 50
        // × 0.4 = 20, so a jump rises for 0.4 s.
        gravity = -(GravityScale * jumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        jumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
        // The paths are built from this object's name, so each enemy finds its own check points;
        // they need a child named Allosaurus_01 with these exact children.
        tagBlock = GameObject.Find(name + "/Allosaurus_01/BlockedCheck").transform;
        tagAirBlock = GameObject.Find(name + "/Allosaurus_01/BlockedCheck1").transform;
        tagGround = GameObject.Find(name + "/Allosaurus_01/GroundCheck").transform;
        tagGround1 = GameObject.Find(name + "/Allosaurus_01/GroundCheck1").transform;
        tagHoleJump = GameObject.Find(name + "/Allosaurus_01/HoleJump").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Applies the hInput left from the previous frame before this frame's checks pick a new
        // one.
        Move(hInput);

        // The Death flag makes this branch run once, on the first frame health is zero or below.
        if (currentHealth <= 0 && !Death)
        {
            rimaMovement.SearchForEnemy = true;

            // Only multi-attack enemies are destroyed, 4 s after death; the others stay in the
            // scene in their death pose.
            if (MultiAttack)
            {
                Destroy(gameObject, 4f);
            }
            DeathAudio.Play();
            RunAudio.Stop();
            RunAttackAudio.Stop();
            WalkAudio.Stop();
            AttackAudio.Stop();
            FlipAudio.Stop();
            RoarAudio.Stop();
            // Untagging makes this object stop matching tag-based searches for "Enemy".
            gameObject.tag = "Untagged";
            // Checked from Condition3 down to Condition1 so that one death sets only the next
            // flag: the first conditional death sets Condition1, the second Condition2, and the
            // third Condition3.
            if (Conditional && Condition2)
            {
                Condition3 = true;
            }
            if (Conditional && Condition1)
            {
                Condition2 = true;
            }
            if (Conditional)
            {
                Condition1 = true;
            }
            // Rima's multi-attack mode ends only after all three conditional deaths.
            if (Conditional && Condition1 && Condition2 && Condition3)
            {
                rimaMovement.MultiAttack = false;
            }
            // Rima's Shootable is cleared when no other enemy is flagged: right away for a normal
            // enemy, and for a conditional one only after the third death.
            if (!rimaMovement.AnotherEnemy && !Conditional)
            {
                rimaMovement.Shootable = false;
            }
            if (!rimaMovement.AnotherEnemy && Conditional && Condition1 && Condition2 && Condition3)
            {
                rimaMovement.Shootable = false;
            }
            // Releases the energy object at the ShootDis child, with physics and its collider
            // turned on, and starts its Wait coroutine by name.
            HuvaEnergy.SetActive(true);
            HEBody.isKinematic = false;
            HuvaEnergy.transform.position = GameObject.Find(name + "/ShootDis").transform.position;
            huvaEnergy.StartCoroutine("Wait");
            HECir.enabled = true;
            // Cleared after it is read above, so the next enemy to die sees a fresh value.
            rimaMovement.AnotherEnemy = false;
            // GoToBeActivated1 appears after the first conditional death, or after any death once
            // Condition1 is set; GoToBeActivated2 only after all three.
            if (GoToBeActivated1 != null && Condition1)
            {
                GoToBeActivated1.SetActive(true);
            }
            if (GoToBeActivated2 != null && Condition1 && Condition2 && Condition3)
            {
                GoToBeActivated2.SetActive(true);
            }
            MultiAttack = false;
            Death = true;
            hInput = 0f;
            anim.SetBool("Die", true);
            anim.Play("Allosaurus_Die");
            MoveAllowene = false;
            // FlipTime stays set after death, so bites, roars and jumps remain blocked for good.
            FlipTime = true;
            // The camera shake follows 1.25 s later, and only if CamIdle is still playing then.
            if (Cam.IsPlaying("CamIdle"))
            {
                StartCoroutine(WaitCam());
            }
        }
        // Turns the animator back on when the object is on screen.
        if (Visible && !anim.enabled)
        {
            anim.enabled = true;
        }
        // G and HoleJump are refreshed every frame, while Blocked and AirBlocked are refreshed
        // only inside the chase blocks.
        G = Physics2D.Linecast(gameObject.transform.position, tagGround.position, playerMask) ||
            Physics2D.Linecast(gameObject.transform.position, tagGround1.position, playerMask);
        HoleJump = Physics2D.Linecast(gameObject.transform.position, tagHoleJump.position, playerMask);
        if (controller.collisions.below || G)
        {
            Grounded = true;
        }
        else
        {
            Grounded = false;
        }
        // A later branch in this frame can still set a new speed after this.
        if (!Playable)
        {
            hInput = 0f;
        }
        // Uses AirBlocked from the last chase pass: the enemy stands idle until the obstacle
        // clears, unless it is flipping or dead.
        if (AirBlocked && !FlipTime && !Death)
        {
            hInput = 0f;
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Allosaurus_Idle"))
            {
                anim.Play("Allosaurus_Idle");
            }
        }
        float RimaY = Rima.position.y;
        float ThisY = gameObject.transform.position.y;
        // Coming back into range cancels any walk home and resets its flags so a later absence can
        // start a new one.
        if (RimaIn)
        {
            OutStart = false;
            StopCoroutine("WaitOutIdle");
            OutPosSet = false;
            RealDistance = Vector2.Distance(Rima.position, gameObject.transform.position);
        }
        // Roars once when Rima's health reaches zero; Win keeps it from repeating.
        if (rimaHealth.currentHealth <= 0f && !Win)
        {
            RoarAudio.Play();
            anim.CrossFade("Roar", .1f);
            Win = true;
        }
        // While Rima is out of range, distance is measured to the home point until OutPosSet
        // freezes it.
        if (!RimaIn && !OutPosSet && StartingPoint != null)
        {
            RealDistance = Vector2.Distance(StartingPoint.position, gameObject.transform.position);
        }
        // Goes idle once when Rima stops being playable, with NotPlay as a latch, and clears the
        // latch when Rima is playable again.
        if (RimaIn && !rimaMovement.Playable && !Death && !NotPlay)
        {
            anim.CrossFade("Allosaurus_Idle", .1f);
            hInput = 0f;
            NotPlay = true;
        }
        else if (RimaIn && rimaMovement.Playable && !Death)
        {
            NotPlay = false;
        }
        // More than 10 units from home with Rima away: walk at 0.8 toward the facing side. Move
        // has already turned the body to face home, and WaitOutIdle stops the walk after 8 s.
        if (RealDistance > 10f && !RimaIn && MoveAllowene && !TimeToRoar && !Death && !OutPosSet && !OutStart && StartingPoint != null)
        {
            anim.SetBool("Walk", true);
            RunAudio.Stop();
            RunAttackAudio.Stop();
            AttackAudio.Stop();
            FlipAudio.Stop();
            RoarAudio.Stop();
            if (!WalkAudio.isPlaying)
            {
                WalkAudio.Play();
            }
            if (facingRight)
            {
                hInput = .8f;
            }
            if (!facingRight)
            {
                hInput = -.8f;
            }
            StartCoroutine("WaitOutIdle");
            OutStart = true;
        }
        // With no home point set, the enemy roars in place while more than 10 units away.
        if (RealDistance > 10f && !RimaIn && MoveAllowene && !TimeToRoar && !Death && StartingPoint == null)
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Roar"))
            {
                anim.Play("Roar");
            }
            RunAudio.Stop();
            RunAttackAudio.Stop();
            WalkAudio.Stop();
            AttackAudio.Stop();
            FlipAudio.Stop();
            if (!RoarAudio.isPlaying)
            {
                RoarAudio.Play();
            }
            hInput = 0f;
        }
        // The chase logic for a normal enemy; the multi-attack block below repeats it for the
        // chosen instance only.
        if (!MultiAttack)
        {
            // Distance bands, in order: above 20 with Rima moving, run at 3.5; 20 to 30 with Rima
            // moving, run-attack at 2.3 (checked later, so it wins); above 25 with Rima still,
            // walk at 1; 25 or less with Rima still, bite; 20 or less with Rima moving, roar.
            if (RealDistance > 20f && MoveAllowene && (Mathf.Abs(rimaMovement.hInput) > 0f || Mathf.Abs(rimaMovement.input.x) > 0f) &&
                !RunAttack && !AirBlocked && !TimeToRoar && RimaIn && !Death && rimaMovement.Playable && !Anger)
            {
                anim.SetBool("Run", true);
                RunAttackAudio.Stop();
                WalkAudio.Stop();
                AttackAudio.Stop();
                FlipAudio.Stop();
                RoarAudio.Stop();

                if (!RunAudio.isPlaying)
                {
                    RunAudio.Play();
                }
                if (facingRight)
                {
                    hInput = 3.5f;
                }
                if (!facingRight)
                {
                    hInput = -3.5f;
                }
            }
            else if (RealDistance > 20f && MoveAllowene && !RunAttack && !AirBlocked && !TimeToRoar && RimaIn && !Death && rimaMovement.Playable && Anger)
            {
                anim.SetBool("Run", true);
                RunAttackAudio.Stop();
                WalkAudio.Stop();
                AttackAudio.Stop();
                FlipAudio.Stop();
                RoarAudio.Stop();
                if (!RunAudio.isPlaying)
                {
                    RunAudio.Play();
                }
                if (facingRight)
                {
                    hInput = 3.5f;
                }
                if (!facingRight)
                {
                    hInput = -3.5f;
                }
            }
            else
            {
                anim.SetBool("Run", false);
                RunAudio.Stop();
            }
            // Requires both of Rima's input values to be exactly zero; the else-if stops the walk
            // only while Rima is in range, so the walk home is left running.
            if (RealDistance > 25f && MoveAllowene && rimaMovement.hInput == 0f && rimaMovement.input.x == 0f && !AirBlocked && !TimeToRoar && RimaIn && !Death && rimaMovement.Playable && !Anger)
            {
                anim.SetBool("Walk", true);
                RunAudio.Stop();
                RunAttackAudio.Stop();
                AttackAudio.Stop();
                FlipAudio.Stop();
                RoarAudio.Stop();
                if (!WalkAudio.isPlaying)
                {
                    WalkAudio.Play();
                }
                if (facingRight)
                {
                    hInput = 1f;
                }
                if (!facingRight)
                {
                    hInput = -1f;
                }
            }
            else if (RimaIn)
            {
                anim.SetBool("Walk", false);
                WalkAudio.Stop();
            }
            // Biting locks movement until MoveWaiting sets MoveAllowene back 1.5 s later;
            // TimeToMove stops the coroutine from stacking.
            if (RealDistance <= 25 && rimaMovement.hInput == 0f && rimaMovement.input.x == 0f && !TimeToRoar && !FlipTime && RimaIn && !Death && rimaMovement.Playable)
            {
                anim.SetBool("Attack", true);
                RunAudio.Stop();
                RunAttackAudio.Stop();
                WalkAudio.Stop();
                if (!AttackAudio.isPlaying)
                {
                    AttackAudio.Play();
                }
                FlipAudio.Stop();
                RoarAudio.Stop();
                hInput = 0f;
                MoveAllowene = false;
                if (!TimeToMove)
                {
                    TimeToMove = true;
                    StartCoroutine("MoveWaiting");
                }
            }
            else
            {
                anim.SetBool("Attack", false);

                AttackAudio.Stop();
            }
            // Example: at distance 26 with Rima moving, the run branch first sets 3.5 and this
            // branch then overwrites it with 2.3, and from the next frame RunAttack keeps the run
            // branch off.
            if (RealDistance <= 30f && RealDistance > 20f && MoveAllowene && (Mathf.Abs(rimaMovement.hInput) > 0f || Mathf.Abs(rimaMovement.input.x) > 0f) &&
                !AirBlocked && !TimeToRoar && RimaIn && !Death && rimaMovement.Playable)
            {
                RunAttack = true;
                RunAudio.Stop();
                if (!RunAttackAudio.isPlaying)
                {
                    RunAttackAudio.Play();
                }
                WalkAudio.Stop();
                AttackAudio.Stop();
                FlipAudio.Stop();
                RoarAudio.Stop();
                // The animation depends on Rima being lower or higher; at equal heights neither
                // bool changes.
                if (RimaY < ThisY)
                {
                    anim.SetBool("RunAttack", true);
                    anim.SetBool("RunAttack2", false);
                }
                if (RimaY > ThisY)
                {
                    anim.SetBool("RunAttack2", true);
                    anim.SetBool("RunAttack", false);
                }
                if (facingRight)
                {
                    hInput = 2.3f;
                }
                if (!facingRight)
                {
                    hInput = -2.3f;
                }
            }
            else
            {
                RunAttack = false;
                anim.SetBool("RunAttack", false);
                anim.SetBool("RunAttack2", false);

                RunAttackAudio.Stop();
            }
            // Restarting TimeToRoarWait by name resets the 1.2 s roar lockout; it only works
            // because the coroutine is also started by name.
            if (RealDistance <= 20f && Grounded && MoveAllowene && !FlipTime)
            {
                if (Mathf.Abs(rimaMovement.hInput) > 0f || Mathf.Abs(rimaMovement.input.x) > 0f)
                {
                    if (!AirBlocked && !TimeToRoar && RimaIn && !Death)
                    {
                        TimeToRoar = true;
                        hInput = 0f;
                        anim.CrossFade("Roar", .1f);
                        RunAudio.Stop();
                        RunAttackAudio.Stop();
                        WalkAudio.Stop();
                        AttackAudio.Stop();
                        FlipAudio.Stop();
                        if (!RoarAudio.isPlaying)
                        {
                            RoarAudio.Play();
                        }
                        StopCoroutine("TimeToRoarWait");
                        StartCoroutine("TimeToRoarWait");
                    }
                }
            }
            // Jumps either at a hole (the HoleJump line hits while neither ground line does) or at
            // a wall while standing; && binds before ||.
            if (!JumpBool && !G && HoleJump || !JumpBool && Blocked && G)
            {
                if (!AirBlocked && !FlipTime && !Death)
                {
                    JumpBool = true;
                    velocity.y = jumpVelocity;
                    anim.CrossFade("Allosaurus_Jump", .1f);
                }
            }
            // Tilts the model toward the controller's RimaAngle on the ground, and back toward
            // level in the air, unless blocked.
            if (Grounded && !Death)
            {
                JumpBool = false;
                anim.SetBool("Ground", true);
                moveSpeed = MoveSpeedHolder;
                float angle = controller.RimaAngle;
                if (!Blocked)
                {
                    // The raw component values go straight into a Quaternion that Slerp blends at
                    // a rate of 0.8 per second times the frame time.
                    DinoModel.transform.rotation = Quaternion.Slerp(DinoModel.transform.rotation, new Quaternion(angle, 90, 0f, 0f), Time.deltaTime * .8f);
                }
            }
            else
            {
                anim.SetBool("Ground", false);
                if (!Blocked)
                {
                    DinoModel.transform.rotation = Quaternion.Slerp(DinoModel.transform.rotation, new Quaternion(0, 90, 0, 0), Time.deltaTime * 2f);
                }
            }
            // Updated after the jump check above, so that check uses last pass's values.
            Blocked = Physics2D.Linecast(gameObject.transform.position, tagBlock.position, playerMask);
            anim.SetBool("Blocked", Blocked);
            AirBlocked = Physics2D.Linecast(gameObject.transform.position, tagAirBlock.position, playerMask);
            anim.SetBool("AirBlocked", AirBlocked);
            // Vertical speed is cleared on a ceiling hit, and on a floor hit unless blocked; when
            // blocked, the jump speed set above survives.
            if (controller.collisions.below && !Blocked)
            {
                velocity.y = 0;
            }
            if (controller.collisions.above)
            {
                velocity.y = 0;
            }

        }
        // Multi-attack mode applies only while Rima's Shootable flag is set.
        if (MultiAttack && rimaMovement.Shootable)
        {
            // Hands Rima's multi-attack flag back each frame, then repeats the chase bands above;
            // the only difference is a run-attack speed of 2.2.
            if (MultiAttack && rimaMovement.LastEnemy == gameObject.name && currentHealth > 0 && !Death)
            {
                rimaMovement.MultiAttack = true;
                if (RealDistance > 20f && MoveAllowene && (Mathf.Abs(rimaMovement.hInput) > 0f || Mathf.Abs(rimaMovement.input.x) > 0f) &&
                    !RunAttack && !AirBlocked && !TimeToRoar && RimaIn && !Death && rimaMovement.Playable && !Anger)
                {
                    anim.SetBool("Run", true);

                    if (!RunAudio.isPlaying)
                    {
                        RunAudio.Play();
                    }
                    RunAttackAudio.Stop();
                    WalkAudio.Stop();
                    AttackAudio.Stop();
                    FlipAudio.Stop();
                    RoarAudio.Stop();
                    if (facingRight)
                    {
                        hInput = 3.5f;
                    }
                    if (!facingRight)
                    {
                        hInput = -3.5f;
                    }
                }
                else if (RealDistance > 20f && MoveAllowene && !RunAttack && !AirBlocked && !TimeToRoar && RimaIn && !Death && rimaMovement.Playable && Anger)
                {
                    anim.SetBool("Run", true);
                    if (!RunAudio.isPlaying)
                    {
                        RunAudio.Play();
                    }
                    RunAttackAudio.Stop();
                    WalkAudio.Stop();
                    AttackAudio.Stop();
                    FlipAudio.Stop();
                    RoarAudio.Stop();
                    if (facingRight)
                    {
                        hInput = 3.5f;
                    }
                    if (!facingRight)
                    {
                        hInput = -3.5f;
                    }
                }
                else
                {
                    anim.SetBool("Run", false);
                    RunAudio.Stop();
                }
                if (RealDistance > 25f && MoveAllowene && rimaMovement.hInput == 0f && rimaMovement.input.x == 0f && !AirBlocked && !TimeToRoar && RimaIn && !Death && rimaMovement.Playable && !Anger)
                {
                    anim.SetBool("Walk", true);
                    RunAudio.Stop();
                    RunAttackAudio.Stop();
                    if (!WalkAudio.isPlaying)
                    {
                        WalkAudio.Play();
                    }
                    AttackAudio.Stop();
                    FlipAudio.Stop();
                    RoarAudio.Stop();
                    if (facingRight)
                    {
                        hInput = 1f;
                    }
                    if (!facingRight)
                    {
                        hInput = -1f;
                    }
                }
                else if (RimaIn)
                {
                    anim.SetBool("Walk", false);
                    WalkAudio.Stop();
                }
                if (RealDistance <= 25 && rimaMovement.hInput == 0f && rimaMovement.input.x == 0f && !TimeToRoar && !FlipTime && RimaIn && !Death && rimaMovement.Playable)
                {
                    anim.SetBool("Attack", true);
                    RunAudio.Stop();
                    RunAttackAudio.Stop();
                    WalkAudio.Stop();
                    if (!AttackAudio.isPlaying)
                    {
                        AttackAudio.Play();
                    }
                    FlipAudio.Stop();
                    RoarAudio.Stop();
                    hInput = 0f;
                    MoveAllowene = false;
                    if (!TimeToMove)
                    {
                        TimeToMove = true;
                        StartCoroutine("MoveWaiting");
                    }
                }
                else
                {
                    anim.SetBool("Attack", false);

                    AttackAudio.Stop();
                }
                if (RealDistance <= 30f && RealDistance > 20f && MoveAllowene && (Mathf.Abs(rimaMovement.hInput) > 0f || Mathf.Abs(rimaMovement.input.x) > 0f) &&
                    !AirBlocked && !TimeToRoar && RimaIn && !Death && rimaMovement.Playable)
                {
                    RunAttack = true;
                    RunAudio.Stop();
                    if (!RunAttackAudio.isPlaying)
                    {
                        RunAttackAudio.Play();
                    }
                    WalkAudio.Stop();
                    AttackAudio.Stop();
                    FlipAudio.Stop();
                    RoarAudio.Stop();
                    if (RimaY < ThisY)
                    {
                        anim.SetBool("RunAttack", true);
                        anim.SetBool("RunAttack2", false);
                    }
                    if (RimaY > ThisY)
                    {
                        anim.SetBool("RunAttack2", true);
                        anim.SetBool("RunAttack", false);
                    }
                    if (facingRight)
                    {
                        hInput = 2.2f;
                    }
                    if (!facingRight)
                    {
                        hInput = -2.2f;
                    }
                }
                else
                {
                    RunAttack = false;
                    anim.SetBool("RunAttack", false);
                    anim.SetBool("RunAttack2", false);
                    RunAttackAudio.Stop();
                }
                if (RealDistance <= 20f && Grounded && MoveAllowene && !FlipTime)
                {
                    if (Mathf.Abs(rimaMovement.hInput) > 0f || Mathf.Abs(rimaMovement.input.x) > 0f)
                    {
                        if (!AirBlocked && !TimeToRoar && RimaIn && !Death)
                        {
                            TimeToRoar = true;
                            hInput = 0f;
                            anim.CrossFade("Roar", .1f);
                            RunAudio.Stop();
                            RunAttackAudio.Stop();
                            WalkAudio.Stop();
                            AttackAudio.Stop();
                            FlipAudio.Stop();
                            if (!RoarAudio.isPlaying)
                            {
                                RoarAudio.Play();
                            }
                            StopCoroutine("TimeToRoarWait");
                            StartCoroutine("TimeToRoarWait");
                        }
                    }
                }
                if (!JumpBool && !G && HoleJump || !JumpBool && Blocked && G)
                {
                    if (!AirBlocked && !FlipTime && !Death)
                    {
                        JumpBool = true;
                        velocity.y = jumpVelocity;
                        anim.CrossFade("Allosaurus_Jump", .1f);
                    }
                }
                if (Grounded && !Death)
                {
                    JumpBool = false;
                    anim.SetBool("Ground", true);
                    moveSpeed = MoveSpeedHolder;
                    float angle = controller.RimaAngle;
                    if (!Blocked)
                    {
                        DinoModel.transform.rotation = Quaternion.Slerp(DinoModel.transform.rotation, new Quaternion(angle, 90, 0f, 0f), Time.deltaTime * .8f);
                    }
                }
                else
                {
                    anim.SetBool("Ground", false);
                    if (!Blocked)
                    {
                        DinoModel.transform.rotation = Quaternion.Slerp(DinoModel.transform.rotation, new Quaternion(0, 90, 0, 0), Time.deltaTime * 2f);
                    }
                }
                Blocked = Physics2D.Linecast(gameObject.transform.position, tagBlock.position, playerMask);
                anim.SetBool("Blocked", Blocked);
                AirBlocked = Physics2D.Linecast(gameObject.transform.position, tagAirBlock.position, playerMask);
                anim.SetBool("AirBlocked", AirBlocked);
                if (controller.collisions.below && !Blocked)
                {
                    velocity.y = 0;
                }
                if (controller.collisions.above)
                {
                    velocity.y = 0;
                }
            }
            // Every other living multi-attack instance stops and roars, with its sound played only
            // when on screen.
            if (MultiAttack && rimaMovement.LastEnemy != gameObject.name && currentHealth > 0 && !Death && !FlipTime)
            {
                TimeToRoar = false;
                anim.SetBool("Run", false);
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Roar"))
                {
                    anim.Play("Roar");
                }
                RunAudio.Stop();
                RunAttackAudio.Stop();
                WalkAudio.Stop();
                AttackAudio.Stop();
                FlipAudio.Stop();
                if (!RoarAudio.isPlaying && Visible)
                {
                    RoarAudio.Play();
                }
                hInput = 0f;
            }
        }
    }
    /// <summary>
    /// Called by Update with the stored hInput: it first turns the body toward home or toward Rima,
    /// then applies gravity and moves, then smooths the horizontal speed for the next call.
    /// </summary>
    public void Move(float horizontalInput)
    {
        // A flip below zeroes this, so the body slows to a stop while turning.
        hInput = horizontalInput;
        if (StartingPoint != null)
        {
            StartingPos = StartingPoint.position.x;
        }
        float RimaX = Rima.position.x;
        float ThisX = gameObject.transform.position.x;
        // The target X is home while Rima is away and Rima while in range; a flip locks movement
        // and jumping until MoveWaiting clears them 1.5 s later, and it is skipped during a roar.
        if (!RimaIn && !Death && StartingPoint != null)
        {
            if (StartingPos > ThisX && !facingRight && !TimeToRoar)
            {
                FlipTime = true;
                MoveAllowene = false;
                JumpBool = true;
                FlipLeft();
                hInput = 0f;
            }
            else if (ThisX > StartingPos && facingRight && !TimeToRoar)
            {
                FlipTime = true;
                MoveAllowene = false;
                JumpBool = true;
                FlipRight();
                hInput = 0f;
            }
        }
        if (RimaIn && !Death)
        {
            // Example: Rima at x=5, enemy at x=2 facing left: FlipLeft runs and facingRight
            // becomes true.
            if (RimaX > ThisX && !facingRight && !TimeToRoar)
            {
                FlipTime = true;
                MoveAllowene = false;
                JumpBool = true;
                FlipLeft();
                hInput = 0f;
            }
            else if (ThisX > RimaX && facingRight && !TimeToRoar)
            {
                FlipTime = true;
                MoveAllowene = false;
                JumpBool = true;
                FlipRight();
                hInput = 0f;
            }
        }
        // Gravity is added every frame, and the chase blocks clear it on contact; at -50 it adds
        // about 0.83 per frame at 60 fps.
        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime);

        float targetVelocityX = hInput * moveSpeed;
        // The new x speed is used only on the next Move, since the move above already used the old
        // one.
        velocity.x = Mathf.SmoothDamp(velocity.x, targetVelocityX, ref velocityXSmoothing, controller.collisions.below ? accelerationTimeGrounded : accelerationTimeAirborne);
    }
    /// <summary>
    /// A bullet hit only counts while health is above zero; an "Enemy" contact turns off collision
    /// between the two box colliders so enemies pass through each other.
    /// </summary>
    void OnTriggerEnter2D(Collider2D Col)
    {
        if (Col.gameObject.tag == "LightBullet" && currentHealth > 0)
        {
            Anger = true;
            currentHealth -= DamageAmount;
            rimaMovement.Completed = false;
            anim.SetBool("Hit", true);
            rimaMovement.Completed = false;
        }
        if (Col.gameObject.tag == "Enemy")
        {
            Physics2D.IgnoreCollision(Col.gameObject.GetComponent<BoxCollider2D>(), GetComponent<BoxCollider2D>());
        }
    }
    /// <summary>
    /// Toggles facing, restarts the 1.5 s MoveWaiting lockout, cross-fades to FlipRight and plays
    /// the flip sound alone.
    /// </summary>
    private void FlipRight()
    {
        facingRight = !facingRight;
        StopCoroutine("MoveWaiting");
        StartCoroutine("MoveWaiting");
        anim.CrossFade("FlipRight", 0.1f);


        RunAudio.Stop();
        RunAttackAudio.Stop();
        WalkAudio.Stop();
        AttackAudio.Stop();
        if (!FlipAudio.isPlaying)
        {
            FlipAudio.Play();
        }
        RoarAudio.Stop();
    }
    /// <summary>
    /// Same as FlipRight, but cross-fades to the FlipLeft state.
    /// </summary>
    private void FlipLeft()
    {
        facingRight = !facingRight;
        StopCoroutine("MoveWaiting");
        StartCoroutine("MoveWaiting");
        anim.CrossFade("FlipLeft", 0.1f);


        RunAudio.Stop();
        RunAttackAudio.Stop();
        WalkAudio.Stop();
        AttackAudio.Stop();
        if (!FlipAudio.isPlaying)
        {
            FlipAudio.Play();
        }
        RoarAudio.Stop();
    }
    /// <summary>
    /// Clears the movement, jump and flip lockouts 1.5 s after the pause menu is closed.
    /// </summary>
    IEnumerator MoveWaiting()
    {
        while (pauseMenu.IsPuased)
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
    /// Ends the roar lockout 1.2 s after the pause menu is closed, so chasing can resume.
    /// </summary>
    IEnumerator TimeToRoarWait()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1.2f);
        TimeToRoar = false;
    }
    /// <summary>
    /// Shakes the camera only if it is still on CamIdle after 1.25 s.
    /// </summary>
    IEnumerator WaitCam()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1.25f);
        if (Cam.IsPlaying("CamIdle"))
        {
            Cam.Play("CamShake1");
        }
    }
    /// <summary>
    /// After 8 s stops the walk home and freezes RealDistance; RimaIn stops this coroutine by name
    /// if Rima comes back first.
    /// </summary>
    IEnumerator WaitOutIdle()
    {
        while (pauseMenu.IsPuased)
        {
            yield return null;
        }
        yield return new WaitForSeconds(8f);
        OutPosSet = true;
        anim.SetBool("Walk", false);

        WalkAudio.Stop();
    }
    /// <summary>
    /// Unity calls this when a renderer on this object becomes visible to any camera.
    /// </summary>
    void OnBecameVisible()
    {
        Visible = true;
    }
    void OnBecameInvisible()
    {
        Visible = false;
    }
}
