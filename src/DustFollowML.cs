/*
 * Moves this object after the projectile with a smoothed follow that leads in the direction of
 * travel, then eases the DustHolder child between two local positions depending on CoolDown. Each
 * Update steers this transform toward the projectile plus a sideways lead and a fixed
 * XDistance/YDistance offset, and keeps its height at or above yPosRestriction. Setting
 * StartCoolDown from outside launches WaitCoolDown, which clears CoolDown three seconds after any
 * pause ends.
 */
using UnityEngine;
using System.Collections;

public class DustFollowML : MonoBehaviour {
	public Transform projectile;
	public float damping = 1.0f;
	public float lookAheadFactor = 3f;
	public float lookAheadReturnSpeed = 0.5f;
	public float lookAheadMoveThreshold = 0.1f;
	public float yPosRestriction = -1;
	public float XDistance = 35; public float YDistance = 15;
	private float offsetZ;
	private Vector3 lastTargetPosition;
	private Vector3 currentVelocity;
	private Vector3 lookAheadPos;
	public Transform DustHolder;
	private RimaMovement rimaMovement;
	public bool CoolDown; public bool StartCoolDown;
	private PauseMenu pauseMenu;

	void Awake() {
		pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu> ();
		lastTargetPosition = projectile.position;
		offsetZ = (transform.position - projectile.position).z;
		// Detaching keeps the follow in world space, so a moving parent cannot add to the
		// SmoothDamp result; offsetZ keeps the starting depth gap.
		transform.parent = null;
	}
	
	// Update is called once per frame
	void Update () {
		// only update lookahead pos if accelerating or changed direction
		float xMoveDelta = (projectile.position - lastTargetPosition).x;
		
		bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;
		
		if (updateLookAheadTarget) {
			// For example, a 0.3 step to the right is over the 0.1 threshold and sets the lead to
			// (3,0,0); smaller steps shrink the lead toward zero at 0.5 units per second.
			lookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
		} else {
			lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
		}
		
		Vector3 aheadTargetPos = projectile.position + lookAheadPos + Vector3.forward * offsetZ;
		Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos + new Vector3(XDistance, YDistance, 0), ref currentVelocity, damping);
		
		newPos = new Vector3(newPos.x, Mathf.Clamp(newPos.y, yPosRestriction, Mathf.Infinity),newPos.z);
		
		transform.position = newPos;
		
		lastTargetPosition = projectile.position;

		if (!CoolDown) {
			// Lerp by deltaTime*0.15 closes a small part of the gap each frame, so DustHolder
			// rises toward (0,87,0) gradually and more slowly than the 0.4 return to zero.
			DustHolder.localPosition = Vector3.Lerp (DustHolder.localPosition,new Vector3(0,87,0),Time.deltaTime * 0.15f);
		} else {
			DustHolder.localPosition = Vector3.Lerp (DustHolder.localPosition,new Vector3(0,0,0),Time.deltaTime * 0.4f);
		}
		// The flag is cleared before the coroutine starts, so each request starts only one
		// coroutine.
		if (StartCoolDown) {StartCoolDown = false; StartCoroutine ("WaitCoolDown");}
	}

	public IEnumerator WaitCoolDown() {
		// The three-second wait begins only once the pause has ended.
		while (pauseMenu.IsPuased) {yield return null;}
		yield return new WaitForSeconds (3f);
		CoolDown = false;
	}
}
