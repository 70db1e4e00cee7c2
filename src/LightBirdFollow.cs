/*
 * Moves the companion bird toward a point offset from Rima's model, and smooths the motion with
 * SmoothDamp. The offset depends on whether she is about to fall, whether she is sliding on a wall
 * and which way she faces. Each frame it also copies her movement flags and turns the talk
 * particle wave on and off with the Talk object. While FlashTime is set it runs the flashlight: it
 * tells RimaHealth to lose energy, drains currentEnergy, turns and aims the beam, and swaps the
 * darkness animation at an energy of 2.
 */
using UnityEngine;



public class LightBirdFollow : MonoBehaviour {



    public float damping = 1;

    public float lookAheadFactor = 3;

    public float lookAheadReturnSpeed = 0.5f;

    public float lookAheadMoveThreshold = 0.1f;

    public Transform Rima;
    GameObject Talk;
    public GameObject TalkWave;
    ParticleSystem TWP;
    bool TalkBool = false;

    public float yPosRestriction = -1000;

    public GameObject HopePS;

    float offsetZ;

    Vector3 currentVelocity;

    Vector3 lookAheadPos;

    Vector3 lastTargetPosition;



    RimaHealth rimaHealth;

    Transform RimaModel;

    public Transform HuvaFlashLight;

    public Transform FlashLightHolder;

    RimaMovement rimaMovement;



    public bool DarkAnimDone;

    public bool FlashTime;

    public Animation DarkEffectHolderAnim;

    bool RimaWallSlide;

    bool RimaLookDown;

    ProjectileFollow1 CamHolderFollow;



    void Awake()

    {

        CamHolderFollow = GameObject.Find("MainCameraHolder").GetComponent<ProjectileFollow1>();

        rimaHealth = GameObject.Find("Rima").GetComponent<RimaHealth>();

        rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();

        RimaModel = GameObject.Find(Rima.name + "/" + "Rima").transform;

        TWP = TalkWave.GetComponent<ParticleSystem>();

        Talk = GameObject.Find("Talk");

        // Only the z gap to the model is kept, so the bird stays on its own depth; x and y come
        // from the target offsets below.
        offsetZ = (transform.position - RimaModel.position).z;

        lastTargetPosition = Rima.position;

        // Once detached, the bird moves only through the position writes below.
        transform.parent = null;

        HopePS.SetActive(true);

    }



    void Update()

    {

        // RimaLookDown and RimaWallSlide copy RimaMovement's flags each frame and choose which
        // follow branch runs.
        if (rimaMovement.RimaAboutToFall && !RimaLookDown)

            RimaLookDown = true;



        if (!rimaMovement.RimaAboutToFall && RimaLookDown)

            RimaLookDown = false;



        if (rimaMovement.Blocked && !RimaWallSlide)

            RimaWallSlide = true;



        if (!rimaMovement.Blocked && RimaWallSlide)

            RimaWallSlide = false;



        if (rimaHealth.currentHealth <= 0)

            HopePS.SetActive(false);



        // TalkBool makes Play and Stop fire once per Talk activation rather than every frame.
        if (Talk.activeInHierarchy && TalkBool == false)

        {

            TalkBool = true;

            TWP.Play();

        }



        // When FlashTime is off but energy loss is still flagged, the light is hidden and
        // LoseEnergy is cleared once; DarkAnimDone is set without playing a fade.
        if (!FlashTime && rimaHealth.LoseEnergy && HuvaFlashLight != null)

        {

            FlashLightHolder.gameObject.SetActive(false);

            if (!DarkAnimDone)

                DarkAnimDone = true;



            rimaHealth.LoseEnergy = false;

        }



        if (FlashTime && HuvaFlashLight != null)

        {

            rimaHealth.LoseEnergy = true;



            // Above 2 energy the light shows and the darkness fades out once; at 2 or below the
            // light hides and the darkness fades back in, with DarkAnimDone keeping each crossfade
            // to a single call.
            if (rimaHealth.currentEnergy > 2)

            {

                FlashLightHolder.gameObject.SetActive(true);

                if (!DarkAnimDone)

                {

                    DarkEffectHolderAnim.CrossFade("DarkEffectHolderFadeOut", 0.1f);

                    DarkAnimDone = true;

                }

            }



            if (rimaHealth.currentEnergy <= 2)

            {

                FlashLightHolder.gameObject.SetActive(false);

                if (DarkAnimDone)

                {

                    DarkEffectHolderAnim.CrossFade("DarkEffectHolderFadeIn", 0.1f);

                    DarkAnimDone = false;

                }

            }



            if (HuvaFlashLight != null && HuvaFlashLight.gameObject.activeInHierarchy && rimaHealth.currentEnergy > 0)

            {

                // Drains 0.03 per frame, so the rate depends on frame rate; it stops once energy
                // is at or below 1, e.g. 1.02 drops to 0.99 and then holds.
                if (rimaHealth.currentEnergy > 1 && rimaMovement.Playable)

                    rimaHealth.currentEnergy -= 0.03f;





                // The holder's x scale eases toward -1 when facing right and 1 when facing left,
                // mirroring the beam.
                if (rimaMovement.facingRight)

                    FlashLightHolder.localScale = Vector3.Lerp(FlashLightHolder.localScale, new Vector3(-1f, FlashLightHolder.localScale.y, FlashLightHolder.localScale.z), Time.deltaTime * 6);



                if (!rimaMovement.facingRight)

                    FlashLightHolder.localScale = Vector3.Lerp(FlashLightHolder.localScale, new Vector3(1f, FlashLightHolder.localScale.y, FlashLightHolder.localScale.z), Time.deltaTime * 6);



                // The beam's z angle aims for 90 in DownView, 60 when falling at 14 or faster,
                // otherwise 0.
                if (CamHolderFollow.DownView)

                    HuvaFlashLight.localEulerAngles = Vector3.Lerp(HuvaFlashLight.localEulerAngles, new Vector3(HuvaFlashLight.localEulerAngles.x, HuvaFlashLight.localEulerAngles.y, 90), Time.deltaTime * 2);



                if (!CamHolderFollow.DownView && rimaMovement.velocity.y <= -14)

                    HuvaFlashLight.localEulerAngles = Vector3.Lerp(HuvaFlashLight.localEulerAngles, new Vector3(HuvaFlashLight.localEulerAngles.x, HuvaFlashLight.localEulerAngles.y, 60), Time.deltaTime * 0.8f);



                if (!CamHolderFollow.DownView && rimaMovement.velocity.y > -14)

                    HuvaFlashLight.localEulerAngles = Vector3.Lerp(HuvaFlashLight.localEulerAngles, new Vector3(HuvaFlashLight.localEulerAngles.x, HuvaFlashLight.localEulerAngles.y, 0), Time.deltaTime * 0.8f);

            }

        }



        if (Talk.activeInHierarchy == false && TalkBool == true)

        {

            TalkBool = false;

            TWP.Stop();

        }



        // Takes how far Rima moved in x since the last frame: a move of more than 0.1 sets the
        // look-ahead to 3 units that way with the default factor, and a smaller one lets it ease
        // back at 0.5 units per second.
        float xMoveDelta = (Rima.position - lastTargetPosition).x;

        lastTargetPosition = Rima.position;



        bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;



        if (updateLookAheadTarget)

            lookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);

        else

            lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);



        // Offsets are (10,5) normally, (20,5) or (-10,5) when about to fall facing right or left,
        // and (-8,5) or (15,5) when wall sliding facing right or left; with both flags set no
        // branch runs and the bird stays put.
        if (!RimaLookDown && !RimaWallSlide)

        {

            Vector3 targetPos = RimaModel.position + lookAheadPos + Vector3.forward * offsetZ + new Vector3(10, 5, 0);



            // All branches share currentVelocity, so switching offsets keeps momentum; damping is
            // the smooth time.
            Vector3 pos = Vector3.SmoothDamp(transform.position, targetPos, ref currentVelocity, damping);



            // Only a floor is applied: y never goes below yPosRestriction.
            pos = new Vector3(pos.x, Mathf.Clamp(pos.y, yPosRestriction, Mathf.Infinity), pos.z);



            transform.position = pos;

        }



        if (RimaLookDown && !RimaWallSlide && rimaMovement.facingRight)

        {

            Vector3 targetPos = RimaModel.position + lookAheadPos + Vector3.forward * offsetZ + new Vector3(20, 5, 0);



            Vector3 pos = Vector3.SmoothDamp(transform.position, targetPos, ref currentVelocity, damping);



            pos = new Vector3(pos.x, Mathf.Clamp(pos.y, yPosRestriction, Mathf.Infinity), pos.z);



            transform.position = pos;

        }



        if (RimaLookDown && !RimaWallSlide && !rimaMovement.facingRight)

        {

            Vector3 targetPos = RimaModel.position + lookAheadPos + Vector3.forward * offsetZ + new Vector3(-10, 5, 0);



            Vector3 pos = Vector3.SmoothDamp(transform.position, targetPos, ref currentVelocity, damping);



            pos = new Vector3(pos.x, Mathf.Clamp(pos.y, yPosRestriction, Mathf.Infinity), pos.z);



            transform.position = pos;

        }



        if (!RimaLookDown && RimaWallSlide && rimaMovement.facingRight)

        {

            Vector3 targetPos = RimaModel.position + lookAheadPos + Vector3.forward * offsetZ + new Vector3(-8, 5, 0);



            Vector3 pos = Vector3.SmoothDamp(transform.position, targetPos, ref currentVelocity, damping);



            pos = new Vector3(pos.x, Mathf.Clamp(pos.y, yPosRestriction, Mathf.Infinity), pos.z);



            transform.position = pos;

        }



        if (!RimaLookDown && RimaWallSlide && !rimaMovement.facingRight)

        {

            Vector3 targetPos = RimaModel.position + lookAheadPos + Vector3.forward * offsetZ + new Vector3(15, 5, 0);



            Vector3 pos = Vector3.SmoothDamp(transform.position, targetPos, ref currentVelocity, damping);



            pos = new Vector3(pos.x, Mathf.Clamp(pos.y, yPosRestriction, Mathf.Infinity), pos.z);



            transform.position = pos;

        }

    }

}
