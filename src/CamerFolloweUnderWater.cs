/*
 * The camera follow of the underwater scenes, the swimming sibling of ProjectileFollow1: moves
 * this camera rig toward the swimming Rima (projectile) plus a horizontal lead in the way she
 * swims, keeping its own depth, smoothed with SmoothDamp. EndWater switches it off when she swims
 * out, and the camera then stays where it is.
 */
using UnityEngine;

public class CamerFolloweUnderWater : MonoBehaviour
{
    public Transform projectile;
    public float damping = 0.7f;
    public float lookAheadFactor = 3f;
    public float lookAheadReturnSpeed = 0.5f;
    public float lookAheadMoveThreshold = 0.1f;

    private float offsetZ;
    private Vector3 lastTargetPosition;
    private Vector3 currentVelocity;
    private Vector3 lookAheadPos;

    void Start()
    {
        lastTargetPosition = projectile.position;
        offsetZ = (transform.position - projectile.position).z;
        transform.parent = null;
    }

    void Update()
    {
        float xMoveDelta = (projectile.position - lastTargetPosition).x;
        if (Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold)
        {
            lookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
        }
        else
        {
            lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
        }
        Vector3 aheadTargetPos = projectile.position + lookAheadPos + Vector3.forward * offsetZ;
        transform.position = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref currentVelocity, damping);
        lastTargetPosition = projectile.position;
    }
}
