/*
 * Moves this camera rig every frame toward the followed transform's position plus a horizontal
 * lead, a mode-dependent offset and a fixed depth offset. The movement is smoothed with SmoothDamp
 * and clamped so the height never drops below yPosRestriction. Update picks the offset from Focus,
 * FocuseUp, Demo, UpAndDown, DownView, the target's facing and Blocked state, and the health
 * component's isDead. With isDead set, no branch moves the camera. The same Update also plays idle
 * clips, eases the main camera's field of view, sets the blur strength on its RadialBlurScript
 * from the camera's speed, and eases damping. Leaving Focus starts WaitDamping, which clears
 * DoTheDamping after 20 seconds so the usual damping ease resumes.
 */
using UnityEngine;
using System.Collections;

public class ProjectileFollow1 : MonoBehaviour
{

    public Transform projectile;
    public Transform CheckPoint;
    public float damping = 1f;
    public float lookAheadFactor = 3f;
    public float lookAheadReturnSpeed = 0.5f;
    public float lookAheadMoveThreshold = 0.1f;
    public float yPosRestriction = -1f;
    public float XDistance = 35f;
    public float YDistance = 15f;
    public bool CamIdle = true;
    public float focuseFOV = 78f;

    private Animation Anim;
    private Animation Cam;
    private float offsetZ;
    private Vector3 lastTargetPosition;
    private Vector3 currentVelocity;
    private Vector3 lookAheadPos;
    private RimaMovement rimaMovement;

    public bool Demo;
    public bool UpAndDown;
    public bool DownView;
    public bool Focus;

    private RadialBlurScript RBS;
    private Camera MCamCo;

    public bool DoTheDamping;
    private bool StartDampingCoroutine;

    public bool FOV;

    public bool motionBlur;

	public bool FocuseUp;

    public bool Shake;

	private RimaHealth rimaHealth;

    void Awake()
    {

        // The saved setting can only switch blur on here; nothing in this class sets motionBlur
        // back to false.
        if (GameControl.control.MotionBlurSelected == "On")
        {

            motionBlur = true;

        }

        MCamCo = Camera.main.GetComponent<Camera>();
        RBS = Camera.main.GetComponent<RadialBlurScript>();
		rimaMovement = projectile.GetComponent<RimaMovement>();
		rimaHealth = projectile.GetComponent<RimaHealth>();
        lastTargetPosition = projectile.position;
        // Only the z part of the starting offset is kept, and it is re-added to every target
        // position, so the camera keeps its depth while x and y follow.
        offsetZ = (transform.position - projectile.position).z;
        // Detaching keeps a parent's movement from shifting the camera, so only the smoothing
        // below moves it.
        transform.parent = null;
        Anim = gameObject.GetComponent<Animation>();
        Cam = Camera.main.GetComponent<Animation>();

    }


    // Update is called once per frame
    void Update()
    {

        //// Cam Idle.
        if (Anim.isPlaying != true && Cam.isPlaying != true && CamIdle && !Shake)
        {
            // Idle clips start only when both this object's and the main camera's Animation are
            // silent, so a running clip is never cut off; Shake selects the shaking idle instead.
            Cam.Play("CamIdle");
        }

        if (Anim.isPlaying != true && Cam.isPlaying != true && CamIdle && Shake)
        {
            Cam.Play("CamIdleShake");
        }

        //// Calculate Position
        float xMoveDelta = (projectile.position - lastTargetPosition).x;
        
		// The delta is measured from lastTargetPosition, which only the moving branches update.
		// Example: a move of 0.3 in x passes the 0.1 threshold and sets the lead to (3,0,0), or
		// (-3,0,0) for a move to the left. Smaller moves let the lead shrink at 0.5 units per
		// second, so a lead of 3 takes 6 seconds to reach zero.
		bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

        if (updateLookAheadTarget)
        {

            lookAheadPos = lookAheadFactor*Vector3.right*Mathf.Sign(xMoveDelta);

        }
        else
        {

            lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime*lookAheadReturnSpeed);

        }

        // Just Blur
         if (motionBlur ==  true)
         {
             // Above 19 units per second on either axis the strength eases toward 1.2; otherwise
             // it drops toward 0.1, more than twice as fast (factor 5 against 2).
             if (Mathf.Abs(MCamCo.velocity.x) > 19 || Mathf.Abs(MCamCo.velocity.y) > 19)
             {
            RBS.SampleStrength = Mathf.Lerp(RBS.SampleStrength, 1.2f, Time.deltaTime * 2);

             }
             else
             {

                 RBS.SampleStrength = Mathf.Lerp(RBS.SampleStrength, 0.1f, Time.deltaTime * 5);

             }
         }
        
        // Main Position.
        Vector3 aheadTargetPos = projectile.position + lookAheadPos + Vector3.forward * offsetZ;

        // Decrease Damping.
        if (rimaMovement.velocity.y < -85f)
        {

            // Falling faster than 85 units per second shrinks the SmoothDamp time toward 0.2, so
            // the camera keeps up with the drop.
            damping = Mathf.Lerp(damping, 0.2f, Time.deltaTime * 3.5f);

        }
        else
        {

            // While DoTheDamping is set, the slow ease after Focus owns damping and this ease back
            // to 0.7 is skipped.
            if (DoTheDamping == false)
            {

                damping = Mathf.Lerp(damping, 0.7f, Time.deltaTime * 3.5f);

            }
        }

		// Focus.
		if (Focus) {
			

			// Inside Focus the field of view creeps toward focuseFOV at factor 0.2. The camera
			// aims 110 right and 10 up, or 70 right and 40 up when FocuseUp is set.
			MCamCo.fieldOfView = Mathf.Lerp (MCamCo.fieldOfView, focuseFOV, Time.deltaTime * 0.2f);

			if (FocuseUp == false)
			{
				
				Vector3 World = transform.position;

				Vector3 newPosition = Vector3.SmoothDamp (World, aheadTargetPos + new Vector3(110,10,0), ref currentVelocity, damping);

				newPosition = new Vector3 (newPosition.x, Mathf.Clamp (newPosition.y, yPosRestriction, float.PositiveInfinity), newPosition.z);

				transform.position = newPosition;

			}

			if (FocuseUp)
			{
				
				Vector3 World = transform.position;

				Vector3 newPosition = Vector3.SmoothDamp (World, aheadTargetPos + new Vector3 (70, 40, 0), ref currentVelocity, damping);

				newPosition = new Vector3 (newPosition.x, Mathf.Clamp(newPosition.y, yPosRestriction, float.PositiveInfinity), newPosition.z);

				transform.position = newPosition;

			}

			// These two flags arm the one-time WaitDamping start that runs once Focus is cleared.
			lastTargetPosition = projectile.position;

			StartDampingCoroutine = true;

			DoTheDamping = true;

		}
		else
		{
            
            // The FOV flag keeps the view at focuseFOV outside Focus (see below); otherwise it
            // eases back to 70.
            if(!FOV){
			MCamCo.fieldOfView = Mathf.Lerp (MCamCo.fieldOfView, 70, Time.deltaTime * 0.2f);

            }
			// After Focus, damping drifts toward 0.7 at factor 0.05. The coroutine is started only
			// once because StartDampingCoroutine is cleared first.
			if (DoTheDamping == true) {

				damping = Mathf.Lerp (damping, 0.7f, Time.deltaTime * 0.05f);

				if (StartDampingCoroutine == true) {

					StartDampingCoroutine = false;
					StopCoroutine ("WaitDamping");
					StartCoroutine ("WaitDamping");
				}
			}
		}

        if(FOV){
            MCamCo.fieldOfView = Mathf.Lerp(MCamCo.fieldOfView, focuseFOV, Time.deltaTime * 0.2f);
        }

		// NO UP AND DOWN.
		if (rimaMovement.facingRight == true && Demo == false && rimaMovement.Blocked == false 
            && UpAndDown == false && DownView == false && Focus == false && rimaHealth.isDead == false) 
		{

			// Each frame at most one of the following branches moves the camera, since their flag
			// tests exclude each other. Example, facing right with defaults: target at (0,0) with
			// a lead of 3 gives the goal (38, 15, offsetZ), and the height is then clamped to at
			// least -1.
			Vector3 World = transform.position;

            Vector3 newPosition = Vector3.SmoothDamp(World, aheadTargetPos + new Vector3(XDistance, YDistance, 0), ref currentVelocity, damping);

			newPosition = new Vector3 (newPosition.x, Mathf.Clamp (newPosition.y, yPosRestriction, float.PositiveInfinity), newPosition.z); // Y Cam Clamp.

			transform.position = newPosition;

			lastTargetPosition = projectile.position;

		}
		if (rimaMovement.facingRight == false && Demo == false && rimaMovement.Blocked == false &&
            UpAndDown == false && DownView == false && Focus == false && rimaHealth.isDead == false) 
		{

			Vector3 World = transform.position;

			// Mirrors the branch above. Facing left while moving left, the goal x is 0 - 3 - 35 =
			// -38.
			Vector3 newPosition = Vector3.SmoothDamp(World, aheadTargetPos + new Vector3(-XDistance, YDistance, 0), ref currentVelocity, damping);

			newPosition = new Vector3 (newPosition.x, Mathf.Clamp (newPosition.y, yPosRestriction, float.PositiveInfinity), newPosition.z); // Y Cam Clamp.

			transform.position = newPosition;

			lastTargetPosition = projectile.position;

		}

		// UP AND DOWN.
		if (Demo == true || UpAndDown == true)
        {

			if (DownView == false && Focus == false && rimaHealth.isDead == false) { 

			Vector3 World = transform.position;

			// Demo or UpAndDown centres the camera on the led position and 15 above it, with no
			// side offset.
			Vector3 newPosition = Vector3.SmoothDamp(World, aheadTargetPos + new Vector3(0, 15, 0), ref currentVelocity, damping);

			newPosition = new Vector3 (newPosition.x, Mathf.Clamp (newPosition.y, yPosRestriction, float.PositiveInfinity), newPosition.z); // Y Cam Clamp.

			transform.position = newPosition;

			lastTargetPosition = projectile.position;
        }
		}

		// BlockedPosition Position.
		if (rimaMovement.Blocked == true && Demo == false && UpAndDown == false && DownView == false && Focus == false && rimaHealth.isDead == false) {

			Vector3 World = transform.position;

			// When the target is blocked, the side offset is dropped and only YDistance is kept.
			Vector3 newPosition = Vector3.SmoothDamp(World, aheadTargetPos + new Vector3(0, YDistance, 0), ref currentVelocity, damping);

			newPosition = new Vector3 (newPosition.x, Mathf.Clamp (newPosition.y, yPosRestriction, float.PositiveInfinity), newPosition.z); // Y Cam Clamp.

			transform.position = newPosition;

			lastTargetPosition = projectile.position;

		}

		// Down View Cam.
		if (DownView == true && Focus == false && rimaHealth.isDead == false) {

			Vector3 World = transform.position;

			// The down view aims 20 below, but the clamp still stops the camera at
			// yPosRestriction.
			Vector3 newPosition = Vector3.SmoothDamp(World, aheadTargetPos + new Vector3(0, -20, 0), ref currentVelocity, damping);

			newPosition = new Vector3 (newPosition.x, Mathf.Clamp (newPosition.y, yPosRestriction, float.PositiveInfinity), newPosition.z); // Y Cam Clamp.

			transform.position = newPosition;

			lastTargetPosition = projectile.position;

		}

    }


	/// <summary>
	/// The 20 seconds use scaled time; clearing the flag lets the faster ease toward 0.7 take over
	/// again.
	/// </summary>
	IEnumerator WaitDamping(){

		yield return new WaitForSeconds (20);
		DoTheDamping = false;
	}
}
