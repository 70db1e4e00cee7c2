/*
 * Runs a plant enemy that lobs bullets at Rima along an arc whose angle depends on how far away
 * she is. Update picks the angle and the aiming side each frame, sets the ShootLeft or ShootRight
 * animator bool while Rima is in range and playable, and spawns one bullet whenever Attack becomes
 * true, which AttackTrue does from outside. Light bullets lower currentHealth, and the script and
 * animator are switched off while the plant is not visible.
 */
using UnityEngine;
using System.Collections;

public class EatingPlantShoot : MonoBehaviour {
    public Transform ShootBegins;
    public Transform Rima;
    public float MinDistance = 30; public float MaxDistance = 110;
    public float ShootForce = 100; public float DelayShoot = 1;
    public int startingHealth = 100; public bool ReadyAttack = true;
    public GameObject EatingPlantBullet;
    private Animator EnemyModelAnim;
    public GameObject PlantBody;
    private float ShootAngle;
    private RimaMovement rimaMovement;
    public int currentHealth; public bool Attack;
    private Vector2 Direction;
    /// <summary>
    /// Static, so it holds the latest bullet fired by any plant instance, not only this one.
    /// </summary>
    public static GameObject Instantiated;
    private EatingPlantShoot ThisScript;

    void Start () {
        rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
        currentHealth = startingHealth;
        EnemyModelAnim = PlantBody.GetComponent<Animator>();
        ThisScript = GetComponent<EatingPlantShoot>();
    }

    void Update () {
        float actualDist = Vector2.Distance(Rima.position, gameObject.transform.position);
        // Bands of 10 units map distance to angle, steeper when Rima is closer: at a distance of
        // 75 the angle is 58.336. Outside 30 to 110 no band matches and the previous angle stays.
        if (actualDist <= 110 && actualDist > 100) {ShootAngle = 38.338f;}
        if (actualDist <= 100 && actualDist > 90) {ShootAngle = 45.004f;}
        if (actualDist <= 90 && actualDist > 80) {ShootAngle = 51.67f;}
        if (actualDist <= 80 && actualDist > 70) {ShootAngle = 58.336f;}
        if (actualDist <= 70 && actualDist > 60) {ShootAngle = 65.002f;}
        if (actualDist <= 60 && actualDist > 50) {ShootAngle = 71.668f;}
        if (actualDist <= 50 && actualDist > 40) {ShootAngle = 78.334f;}
        if (actualDist <= 40 && actualDist > 30) {ShootAngle = 85;}
        float RimaPos = Rima.position.x;
        float EnemyPos = gameObject.transform.position.x;
        // The force below uses -Direction, so with Rima on the left the bullet is pushed left and
        // upward, and the mirror image when she is on the right; equal x leaves Direction
        // unchanged.
        if (RimaPos < EnemyPos) {Direction = Quaternion.AngleAxis(-ShootAngle, Vector3.forward) * Vector3.right;}
        if (RimaPos > EnemyPos) {Direction = Quaternion.AngleAxis(ShootAngle, Vector3.forward) * Vector3.left;}
        if (Attack == true){
            Instantiated = Object.Instantiate(EatingPlantBullet, ShootBegins.position, ShootBegins.rotation) as GameObject;
            Instantiated.GetComponent<Rigidbody2D>().AddForce(-Direction * ShootForce);
            // Clearing Attack makes each request fire a single bullet instead of one every frame.
            Attack = false;
        }
        if (ReadyAttack == true && currentHealth > 0 
            && rimaMovement.Playable == true 
            && actualDist <= MaxDistance && actualDist > MinDistance) {
            if (RimaPos < EnemyPos) {EnemyModelAnim.SetBool("ShootLeft", true);}
            if (RimaPos > EnemyPos) {EnemyModelAnim.SetBool("ShootRight", true);}
        }
        // Leaving the range or dying clears both animation bools and any pending shot.
        if (actualDist > MaxDistance || actualDist < MinDistance || currentHealth <= 0) {
            EnemyModelAnim.SetBool("ShootLeft", false);
            EnemyModelAnim.SetBool("ShootRight", false);
            Attack = false;
        }
    }

    void OnBecameVisible() {EnemyModelAnim.enabled = true; ThisScript.enabled = true;}

    void OnBecameInvisible() {EnemyModelAnim.enabled = false; ThisScript.enabled = false;}

    void OnTriggerEnter2D (Collider2D Col) {
        if (Col.gameObject.tag == "LightBullet" && currentHealth > 0) {
            // Starting from 100, six hits are needed to reach zero or below: 82, 64, 46, 28, 10,
            // then -8.
            currentHealth -= 18; rimaMovement.Completed = false;
        }
    }
    private IEnumerator Wait() {
        yield return new WaitForSeconds (DelayShoot);
        Attack = true;
    }
    public void AttackTrue() {
        if (Attack == false){
            Attack = true;
        }
    }
}
