/*
 * Turns a flower into a one-shot bounce pad for Rima. When she touches it while alive and not
 * already bouncing, it sets her vertical velocity to jumpVelocity, can also throw her sideways,
 * resets several movement flags, plays sound, camera and flower effects, disables its colliders
 * and destroys Parent after three seconds. It also moves Cell onto the flower and, half a second
 * later, activates its physics and collider and starts that object's Wait coroutine.
 */
using UnityEngine;
using System.Collections;

public class EerngyFlower : MonoBehaviour {
    public float jumpVelocity = 10;
    public float XVeloscity;
    public GameObject Flower;
    public GameObject Parent;
    public GameObject Cell; public GameObject PS;
    public ParticleSystem PSIDle;
    private RimaMovement playermovement;
    private RimaHealth health;
    private AudioSource ThisAudio;
    public BoxCollider2D ParentBox;
    public BoxCollider2D GroundBox;
    private Animator FlowerAnim;
    private Animator anim;
    private Animation Cam;
    private Rigidbody2D CellBody;
    private CircleCollider2D CellCol;
    private FlowerCell flowerCell;

    void Awake () {
        CellCol = Cell.GetComponent<CircleCollider2D>();
        CellBody = Cell.GetComponent<Rigidbody2D>();
        Cam = Camera.main.GetComponent<Animation>();
        anim = GameObject.Find("Rima").GetComponent<Animator>();
        playermovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
        health = GameObject.Find("Rima").GetComponent<RimaHealth>();
        ThisAudio = gameObject.GetComponent<AudioSource>();
        FlowerAnim = Flower.GetComponent<Animator>();
        flowerCell = Cell.GetComponent<FlowerCell>();
    }

    void OnTriggerEnter2D (Collider2D col) {
        // Bouncing is raised here and lowered 0.1 seconds later by WaitBounceBool, so overlapping
        // trigger events cannot launch her twice.
        if (col.gameObject.name == "Rima" && health.currentHealth > 0 && playermovement.Bouncing == false){
            CellBody.isKinematic = false;
            PSIDle.Stop();
            Cell.transform.position = gameObject.transform.position;
            StartCoroutine(WaitCell());
            playermovement.Bouncing = true;
            StartCoroutine(WaitBounceBool());
            // The hurt shake plays only over the idle camera clips, so other camera animations are
            // not cut off.
            if (Cam.IsPlaying("CamIdle") || Cam.IsPlaying("CamIdleShake")) {Cam.Play("CamRimaHurt");}
            ThisAudio.Play();
            FlowerAnim.enabled = true;
            PS.SetActive(true);
            Destroy(Parent,3);

            playermovement.velocity.y = jumpVelocity;
            // Any nonzero XVeloscity, of either sign, turns the bounce into a wall leap with a
            // Flip; zero gives a straight upward bounce.
            if (Mathf.Abs(XVeloscity) > 0) {
                playermovement.velocity.x = XVeloscity;
                playermovement.Flip();
                anim.Play("RimaAirWallLeap");
            }
            else {
                anim.Play("RimaMashBounceAnimNew");
            }
            playermovement.TimeToMoveBack = false;
            playermovement.TurnAllow = true;
            playermovement.moveSpeed = playermovement.MoveSpeedHolder;
            // The double jump comes back only when DoubleJumpCap is set.
            if (playermovement.DoubleJumpCap == true) {playermovement.DoubleJump = true;}
            // Disabling both boxes stops further triggers while Parent waits out its three-second
            // destroy.
            ParentBox.enabled = false;
            GroundBox.enabled = false;
        }
    }
    private IEnumerator WaitBounceBool() {
        yield return new WaitForSeconds (0.1f);
        playermovement.Bouncing = false;
    }
    private IEnumerator WaitCell() {
        yield return new WaitForSeconds (0.5f);
        Cell.SetActive(true);
        CellBody.isKinematic = false;
        CellCol.enabled = true;
        flowerCell.StartCoroutine("Wait");
    }
}
