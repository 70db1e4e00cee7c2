/*
 * Controls a ground spider's trigger zone around a SpiderGround holder. On entry it keeps Rima's
 * box from colliding with the spider, activates the holder and its animator, and, if the spider is
 * not already detected, marks it detected, plays a burst particle and sets Attack two seconds
 * later. On exit it clears Detected and Attack, plays the burrow animation, disables SpiderGround
 * and hides the holder after 1.5 seconds. Leaving the view returns a live spider to its starting
 * point, and destroys the holder once SpiderGround reports death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnEnterTriggerSpiderGround : MonoBehaviour
{
    public GameObject SpiderGroundHolder;
    public string ColObject = "Rima";
    public GameObject SPGModel;
    public GameObject SPGExParticle;
    ParticleSystem ExParticle;
    

    Animator SPGModelAnim;


    SpiderGround SPGround;

    /// <summary>
    /// Holds the PlayerMovement component found on the object named Rima.
    /// </summary>
    PlayerMovement RimaMovement;

    void Start()
    {
        ExParticle = SPGExParticle.GetComponent<ParticleSystem>();
        SPGround =  SpiderGroundHolder.GetComponent<SpiderGround>();
        SPGModelAnim = SPGModel.GetComponent<Animator>();

        this.RimaMovement = GameObject.Find("Rima").GetComponent<PlayerMovement>();

        // These two calls stop Rima's box collider from physically hitting the holder's box or
        // this zone's edge collider.
        Physics2D.IgnoreCollision(GameObject.Find("Rima").GetComponent<BoxCollider2D>(),SpiderGroundHolder.GetComponent<BoxCollider2D>());
        Physics2D.IgnoreCollision(GameObject.Find("Rima").GetComponent<BoxCollider2D>(),GetComponent<EdgeCollider2D>());

    }
    void OnTriggerEnter2D(Collider2D Col)
    {       
        if(Col.gameObject.name == ColObject)
        {
            if(SpiderGroundHolder != null)
            {
                if(SPGround.currentHealth > 0)
                {
                Physics2D.IgnoreCollision(GameObject.Find("Rima").GetComponent<BoxCollider2D>(),SpiderGroundHolder.GetComponent<BoxCollider2D>());
                SPGround.enabled = true;
                SpiderGroundHolder.SetActive(true);

                SPGModelAnim.enabled = true;

                if(SPGround.Detected == false)
                {
                    // Detection starts only while the PlayerMovement component on Rima is enabled.
                    if(RimaMovement.enabled == true)
                    {
                    SPGround.Detected = true;
                    StartCoroutine(Wait1());
                    // Cancels a deactivation left pending by a recent exit, so the holder is not
                    // hidden after Rima re-enters.
                    StopCoroutine("WaitDeActive");
                    ExParticle.Play();
                    }                   
                }
            }                     
            }
        }
    }

   void OnTriggerExit2D(Collider2D Col)
   {
        if(Col.gameObject.name == ColObject)
        {
            if(SpiderGroundHolder != null)
            {
                if(SPGround.currentHealth > 0)
                {
                ExParticle.Play();
                SPGround.Detected = false;
                SPGround.Attack = false;
                SPGModelAnim.CrossFade("SpiderGoesUnder",0.2f);
                // SPGround is disabled at once, but the holder stays active until WaitDeActive
                // finishes, so the burrow animation can play.
                StartCoroutine("WaitDeActive");
                SPGround.enabled = false;
                }
            }
        }
   }

   IEnumerator WaitDeActive()
   {
        yield return new WaitForSeconds(1.5f);
        SpiderGroundHolder.SetActive(false);
   }

     void OnBecameInvisible()
    {
        if(SpiderGroundHolder != null)
        {
            if(SPGround.currentHealth > 0)
            {
        if(SPGModelAnim != null)
        {
            SPGModelAnim.enabled = false;
        }

        if(SpiderGroundHolder != null)
        {
        // Moves the holder back to StartingPoint, so the next entry starts from its original
        // position.
        SpiderGroundHolder.transform.position = SPGround.StartingPoint.transform.position;
        }
            }
        }

        if(SPGround.Death == true)
        {
            if(SpiderGroundHolder != null)
            {
                Destroy(SpiderGroundHolder);
            }
        }
    }

   public IEnumerator Wait1()
    {
        yield return new WaitForSeconds(2.0f);

        // Attack is set only if the spider is still detected and alive after two seconds. Both
        // flip flags are cleared either way.
        if(SPGround.Detected == true && SPGround.Death == false)
        {        
            SPGround.Attack = true;
        }

        SPGModelAnim.SetBool("FlipLeft",false);
        SPGModelAnim.SetBool("FlipRight",false);

    }
}
