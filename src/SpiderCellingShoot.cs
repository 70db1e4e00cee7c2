/*
 * Handles a ceiling spider's health, shooting and death. Update first runs the death block once
 * health reaches zero: it lets the body fall, plays the death animation and drops the HuvaEnergy
 * object at the model. It then fires a single reused bullet whenever Attack is true and Rima is
 * playable, aiming by Rima's horizontal velocity. The Wait coroutine re-arms Attack after
 * DelayAttack if the spider is still detected. Wait1 and WaitOpensUp are started from
 * OnEnterSpiderCelling. Light bullets lower currentHealth, and a later ground collision tilts the
 * fallen body and plays a ground death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiderCellingShoot : MonoBehaviour
{
    public Transform Rima;
    public GameObject EnemyModel;
    Animator EnemyModelAnim;
    /// <summary>
    /// One bullet object is reused; each shot moves it back to the model and re-enables it.
    /// </summary>
    public GameObject SpiderBullet;
    public float ShootForce = 500.0f;
    public bool Attack;
    public bool Detected;
    public float DelayAttack = 2.0f;
    Rigidbody2D ThisBody;
    public int startingHealth = 100;
    public int currentHealth;
    public int DamageAmount = 9;
    Rigidbody2D SPBody;

    RimaMovement rimaMovement;

    /// <summary>
    /// Makes the death block in Update run only once.
    /// </summary>
    bool Death;

    Animation Cam;

    public GameObject EnterAudio,ShootAudio,DeathAudio,CollisionAudio,HuvaEnergy;

    RimaHealth rimaHealth;
    PauseMenu pauseMenu;

    /// <summary>
    /// Makes the ground-landing handling run only on the first qualifying contact.
    /// </summary>
    bool GroundDeath;

    SpiderBullet spiderBullet;

    CircleCollider2D CirSB;

    Rigidbody2D BulletBody;

    HuvaEnergy huvaEnergy;
    CircleCollider2D HECir;
    Rigidbody2D HEBody;

    void Awake()
    {
        HEBody = this.HuvaEnergy.GetComponent<Rigidbody2D>();

        SPBody = this.SpiderBullet.GetComponent<Rigidbody2D>();
        
        HECir = this.HuvaEnergy.GetComponent<CircleCollider2D>();

        huvaEnergy = this.HuvaEnergy.GetComponent<HuvaEnergy>();

        BulletBody = this.SpiderBullet.GetComponent<Rigidbody2D>();

        CirSB = this.SpiderBullet.GetComponent<CircleCollider2D>();

        spiderBullet = this.SpiderBullet.GetComponent<SpiderBullet>();

        rimaHealth = GameObject.Find("Rima").GetComponent<RimaHealth>();
        pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
        // Health starts at startingHealth. At 100 with DamageAmount 9, eleven hits leave 1 and the
        // twelfth drops it to -8, which triggers death.
        currentHealth = startingHealth;
        EnemyModelAnim = EnemyModel.GetComponent<Animator>();
        ThisBody = gameObject.GetComponent<Rigidbody2D>();
        rimaMovement = Rima.GetComponent<RimaMovement>();
        Cam = Camera.main.GetComponent<Animation>();
    }
    void Update()
    {
        if(currentHealth <= 0 && Death == false)
        {
            // Applies the same Shootable and AnotherEnemy rule that OnEnterSpiderCelling applies
            // on exit.
            rimaMovement.SearchForEnemy = true;
            if(rimaMovement.AnotherEnemy == false)
            {
                rimaMovement.Shootable = false;
            }
            ShootAudio.SetActive(false);
            DeathAudio.SetActive(true);
            // Stops the falling body from colliding with Rima.
            Physics2D.IgnoreCollision(Rima.GetComponent<BoxCollider2D>(),GetComponent<BoxCollider2D>());
            Death = true;
            // A non-kinematic body is moved by physics, so the spider drops until
            // OnCollisionEnter2D handles the landing.
            ThisBody.isKinematic = false;
            
            EnemyModelAnim.CrossFade("SpiderCellingDeath",0.2f);

            HuvaEnergy.SetActive(true);  
            HEBody.isKinematic = false;
            HuvaEnergy.transform.position = EnemyModel.transform.position;
            huvaEnergy.StartCoroutine("Wait");
            HECir.enabled = true;
        }

        // Each vector points from a spot near Rima to the spider and is negated when force is
        // applied. The bullet then heads for a point 2 units above Rima when Rima stands still, or
        // 20 units to the right or left when Rima is moving that way.
        Vector3 AimDirection = (EnemyModel.transform.position - (Rima.position + new Vector3(0,2,0))).normalized;
        Vector3 TRAimDirection = (EnemyModel.transform.position - (Rima.position + new Vector3(20,0,0))).normalized;
        Vector3 TLAimDirection = (EnemyModel.transform.position - (Rima.position - new Vector3(20,0,0))).normalized;

        if(Attack == true && currentHealth > 0 && rimaMovement.Playable == true)
        {
            ShootAudio.SetActive(true);
            EnemyModelAnim.CrossFade("SpiderCellingAttack",0.2f);
            BulletBody.isKinematic = false;
            BulletBody.simulated = true;
            // The bullet restarts from rest at the model, so earlier velocity does not add to the
            // new force.
            SpiderBullet.transform.position = EnemyModel.transform.position;
            SPBody.velocity = Vector2.zero;
            spiderBullet.BulletSmoke.Play();
            CirSB.enabled = true;

            // A horizontal speed between -0.1 and 0.1 counts as standing and uses 1.2 times
            // ShootForce. Moving uses ShootForce divided by 2.3, so at the default 500 that is 600
            // against about 217.
            if(rimaMovement.velocity.x >= -0.1 && rimaMovement.velocity.x <= 0.1) 
            {
                BulletBody.GetComponent<Rigidbody2D>().AddForce(-AimDirection * ShootForce * 1.2f);
            }

            if(rimaMovement.velocity.x > 0.1f) 
            {
                BulletBody.GetComponent<Rigidbody2D>().AddForce(-TRAimDirection * (ShootForce/2.3f));
            }

            if(rimaMovement.velocity.x < -0.1f) 
            {
                BulletBody.GetComponent<Rigidbody2D>().AddForce(-TLAimDirection * (ShootForce/2.3f));
            }
            // One shot per arming: Attack is cleared here, and Wait sets it again later.
            Attack = false; 
            StartCoroutine("Wait");
        }
    }
    IEnumerator Wait()
    {
         while (pauseMenu.IsPuased)
            {
                yield return null;
            }

            yield return new WaitForSeconds(DelayAttack);

            // Re-arms only while Detected, so the exit handler's clearing of Detected ends the
            // firing cycle.
            if(Detected == true)
            {
            Attack = true; 
            }
            ShootAudio.SetActive(false);
    }
    void OnTriggerEnter2D(Collider2D Col)
    {
        if(Col.gameObject.name == "Rima")
        {
        rimaHealth.TakeDamage(8);
        }

        if(Col.gameObject.tag == "LightBullet")
        {
            if(currentHealth > 0)
            {
            // Hits count only while health is above zero, and the value is not clamped, so it can
            // go below zero.
            currentHealth = currentHealth - DamageAmount;
            rimaMovement.Completed = false;
            }   
        }

           if(Col.gameObject.tag == "tag_Ground1")
            {
                    Physics2D.IgnoreCollision(Col.gameObject.GetComponent<PolygonCollider2D>(),GetComponent<BoxCollider2D>());
            }

            if(Col.gameObject.tag == "Enemy")
            {
                Physics2D.IgnoreCollision(Col.gameObject.GetComponent<BoxCollider2D>(),GetComponent<BoxCollider2D>());
            }

    }

    void OnCollisionEnter2D(Collision2D Col)
    {
        if(Col.gameObject.layer == LayerMask.NameToLayer("Ground"))
            {
                if(GroundDeath == false)
                {
                    // Contacts with the tag_Ground2 tag do not trigger the landing handling.
                    if(Col.gameObject.tag != "tag_Ground2")
                    {                                     
                        GroundDeath = true;     
                        
                    // The angle between the contact normal and straight up, from 0 to 180 degrees;
                    // a 30-degree slope gives 30.
                    float Angle = Vector2.Angle(Col.contacts[0].normal, Vector2.up);
                        
                        float ContactX = Col.contacts[0].point.x;
                        float ObX = transform.position.x;

                    // A contact to the right of the spider rotates it by +Angle and plays
                    // SpiderGroundDeath1. A contact to the left, or directly at its x, rotates it
                    // by -Angle and plays SpiderGroundDeath.
                    if(ContactX > ObX || ContactX < ObX)
                    {
                        if(ContactX > ObX)
                        {
                            gameObject.transform.Rotate(0, 0, Angle);
                        EnemyModelAnim.CrossFade("SpiderGroundDeath1",0.2f);
                        }

                        if(ContactX < ObX)
                        {
                            gameObject.transform.Rotate(0, 0, -Angle);
                        EnemyModelAnim.CrossFade("SpiderGroundDeath",0.2f);
                        }
                    }
                    else
                    {
                            gameObject.transform.Rotate(0, 0, -Angle);
                    EnemyModelAnim.CrossFade("SpiderGroundDeath",0.2f);
                    }

                        ThisBody.isKinematic = true;
                        ThisBody.simulated = false;
                        // Shakes the camera only while it is idle, so the shake does not cut into
                        // another camera animation.
                        if(Cam.IsPlaying("CamIdle"))
                        {
                        Cam.Play("CamShake1");
                        }
                        CollisionAudio.SetActive(true);
                    }
                }
            }
    }


    IEnumerator Wait1()
    {
         while (pauseMenu.IsPuased)
            {
                yield return null;
            }

        // The first shot is armed 2.5 seconds after start, and only if the spider is still
        // detected.
        yield return new WaitForSeconds(2.5f);

        if(Detected == true)        
        {
            Attack = true;     
        }
    }

     IEnumerator WaitOpensUp()
    {
         while (pauseMenu.IsPuased)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.75f);

            EnterAudio.SetActive(true);
    }
}
