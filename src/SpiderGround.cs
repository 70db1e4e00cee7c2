/*
 * Drives a ground enemy that glides toward a point a fixed distance past the hero while its Attack
 * flag is set and the hero can move. It sweeps left first, then right, and swaps direction on a
 * timed cycle of coroutines. Update handles death, tilt clamping and movement every frame, and the
 * coroutines share the Enter, Attack, LeftMove and RightMove flags to pace each sweep, pause and
 * flip. OnTriggerEnter2D takes damage from the object held in PlayerMovement.Instantiated and
 * damages the hero on contact. On death the enemy plays its death animation and then shakes the
 * main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiderGround : MonoBehaviour
{
    public GameObject EnemyModel;
    private Animator EnemyModelAnim;
    public Transform StartingPoint;
    public Transform Rima;
    public int startingHealth = 100;
    public int currentHealth;
    public float MaxDistance = 30f;
    public float MaxDistanceLeft = -30f;
    public float MaxDistanceRight = 30f;
    public float FlipDistance = 30f;
    public bool Detected = false;
    public bool Attack = false;
    private PlayerMovement RimaMovement;
    private RimaHealth rimaHealth;
    public bool Death = false;
    public bool RightMove = false;
    public bool LeftMove = true;
    private Animation Cam;
    public GameObject SpiderGroundReadyAttack;
    public GameObject SpiderGroundDeath;
    public GameObject SpiderGroundAttack;
    public GameObject SpiderGroundFlip;
    public float DelayAttack = 2f;
    private bool Enter = false;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = startingHealth;

        EnemyModelAnim = EnemyModel.GetComponent<Animator>();
        RimaMovement = Rima.GetComponent<PlayerMovement>();
        Cam = Camera.main.GetComponent<Animation>();
        rimaHealth = Rima.GetComponent<RimaHealth>();

        // The starting marker is moved onto the spider's placed position, so it records where this
        // enemy began in the scene.
        StartingPoint.position = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        //death
        if (currentHealth <= 0 && Death == false)
        {
            // This block runs only once, because Death is set inside it and later frames skip it;
            // the death object is switched on and the attack, ready and flip objects are switched
            // off, and the sweep's timers that would switch them on again are stopped.
            SpiderGroundDeath.SetActive(true);
            SpiderGroundAttack.SetActive(false);
            SpiderGroundReadyAttack.SetActive(false);
            SpiderGroundFlip.SetActive(false);
            StopCoroutine("WaitFlipLeft");
            StopCoroutine("WaitFlipRigh");
            StopCoroutine("WaitReadyAttackAudio");
            Death = true;
            EnemyModelAnim.CrossFade("Death", 0.2f);
            StartCoroutine(WaitCam());
        }

        float Rimaxpos = Rima.position.x;
        float Worldxpos = gameObject.transform.position.x;
        float SpiderGroundAngleZ = transform.localEulerAngles.z;

        // localEulerAngles.z always lies between 0 and 360, so these two checks hold the tilt
        // within 10 degrees either way: 25 becomes 10, 300 becomes 350 (minus 10), and exactly 180
        // is left alone.
        if (SpiderGroundAngleZ >= 10 && SpiderGroundAngleZ < 180)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 10f);
        }

        if (SpiderGroundAngleZ > 180 && SpiderGroundAngleZ <= 350)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y, 350f);
        }

        // Targets sit a fixed offset from the hero at the spider's own height and depth; with
        // MaxDistanceLeft at -30 and the hero at x = 5, TargetLeft is x = -25.
        Vector3 TargetLeft = new Vector3((Rima.position.x + MaxDistanceLeft),
            gameObject.transform.position.y , gameObject.transform.position.z);

        Vector3 TargetRight = new Vector3((Rima.position.x + MaxDistanceRight),
            gameObject.transform.position.y, gameObject.transform.position.z);

        // movement left and right
        if (currentHealth > 0 && Death == false && Attack == true && RimaMovement.enabled == true)
        {
            SpiderGroundFlip.SetActive(false);
            // This is true when the hero is less than MaxDistance to the right of the spider or
            // anywhere to its left. Lerp covers Time.deltaTime * 0.9 of the remaining gap each
            // frame, about 1.5 percent at 60 frames per second, so the spider slows as it nears
            // the target.
            if (Rimaxpos < (Worldxpos + MaxDistance) && LeftMove == true)
            {
                gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, TargetLeft, Time.deltaTime * 0.9f);
                EnemyModelAnim.enabled = true;
                SpiderGroundAttack.SetActive(true);
                // Enter lets each sweep start its timers only once. From t = 0: at 2 s
                // WaitFlipLeft clears Attack and Enter and sets FlipLeft. At 2.5 s the ready
                // object replaces the attack object. At 3 s RightTrue turns movement rightward. At
                // 4 s Wait1 restores Attack if Detected is still true.
                if (Enter == false)
                {
                    Enter = true;
                    // These coroutines are started by their string names, so renaming RightTrue,
                    // WaitFlipLeft or the others breaks the call without a compile error.
                    StartCoroutine("RightTrue");
                    StartCoroutine("WaitFlipLeft");
                }
            }
            if (Rimaxpos > (Worldxpos - MaxDistance) && RightMove == true)
            {
                gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, TargetRight, Time.deltaTime * 0.9f);
                EnemyModelAnim.enabled = true;
                SpiderGroundAttack.SetActive(true);
                if (Enter == false)
                {
                    // This mirrors the left case: WaitFlipRigh sets FlipRight at 2 s because
                    // LeftMove is still false until LeftTrue turns movement leftward at 3 s.
                    Enter = true;
                    StartCoroutine("LeftTrue");
                    StartCoroutine("WaitFlipRigh");
                }
            }
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(DelayAttack);
        if (Detected == true && Death == false)
        {
            Attack = true;
        }
    }

    /// <summary>
    /// Ends the pause after a flip: Attack comes back only if the enemy is still detected and
    /// alive, and both flip bools are cleared so the next flip starts from false.
    /// </summary>
    public IEnumerator Wait1()
    {
        yield return new WaitForSeconds(2f);
        if (Detected == true && Death == false)
        {
            Attack = true;
        }
        EnemyModelAnim.SetBool("FlipLeft", false);
        EnemyModelAnim.SetBool("FlipRight", false);
    }


    IEnumerator WaitFlipLeft()
    {
        yield return new WaitForSeconds(2f);
        // The flip bool is set only while the direction swap at 3 s has not yet happened, which
        // the 2 s delay above ensures for sweeps started from Update.
        if (RightMove == false)
        {
            EnemyModelAnim.SetBool("FlipLeft", true);
        }
        Enter = false;
        SpiderGroundFlip.SetActive(true);
        SpiderGroundReadyAttack.SetActive(false);
        Attack = false;
        StartCoroutine("Wait1");
        StartCoroutine("WaitReadyAttackAudio");
    }

    IEnumerator WaitFlipRigh()
    {
        yield return new WaitForSeconds(2f);
        if (LeftMove == false)
        {
            EnemyModelAnim.SetBool("FlipRight", true);
        }
        Enter = false;
        SpiderGroundFlip.SetActive(true);
        SpiderGroundReadyAttack.SetActive(false);
        Attack = false;
        StartCoroutine("Wait1");
        StartCoroutine("WaitReadyAttackAudio");
    }

    IEnumerator LeftTrue()
    {
        yield return new WaitForSeconds(3f);
        LeftMove = true;
        RightMove = false;
    }

    IEnumerator RightTrue()
    {
        yield return new WaitForSeconds(3f);
        LeftMove = false;
        RightMove = true;
    }

    void OnTriggerEnter2D(Collider2D Col)
    {
        if (Col.gameObject.Equals(PlayerMovement.Instantiated) && currentHealth > 0)
        {
            // Each hit removes 18, so from 100 health the sixth hit leaves -8 and Update runs the
            // death block; the currentHealth > 0 check ignores any hits after that.
            currentHealth = currentHealth - 18;
            PlayerMovement.Instantiated.GetComponent<ParticleSystem>().Play();
            PlayerMovement.Instantiated.GetComponent<Animation>().Play("LightBullet");
            RimaMovement.Completed = false;
        }

        // Contact with the object named Rima costs the hero 8 health, but only while the spider is
        // alive and hero movement is enabled.
        if (Col.gameObject.name == "Rima" && currentHealth > 0 && RimaMovement.enabled == true)
        {
            rimaHealth.TakeDamage(8);
        }

        // Other enemies stop colliding with this one, so spiders pass through each other; both
        // objects are expected to carry a BoxCollider2D.
        if (Col.gameObject.tag == "Enemy")
        {
            Physics2D.IgnoreCollision(Col.gameObject.GetComponent<BoxCollider2D>(), GetComponent<BoxCollider2D>());
        }
    }

    IEnumerator WaitCam()
    {
        // The shake waits 1.25 s after death begins, so the crossfade into Death plays first.
        yield return new WaitForSeconds(1.25f);
        Cam.Play("CamShake");
    }

    IEnumerator WaitReadyAttackAudio()
    {
        // Half a second into the flip pause, the attack object is swapped for the ready object;
        // Update turns the attack object back on when the next sweep moves.
        yield return new WaitForSeconds(0.5f);
        SpiderGroundReadyAttack.SetActive(true);
        SpiderGroundAttack.SetActive(false);
    }
}
