/*
 * Computes ray origins and spacing on a BoxCollider2D that is shrunk by skinWidth on every side,
 * for subclasses to cast rays against collisionMask. Start is virtual and must run first so that
 * Bcollider is cached and the spacing is set. UpdateRaycastOrigins copies the current bounds, so
 * it has to be called again after every move.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider2D))]
public class RaycastController : MonoBehaviour {

	public LayerMask collisionMask;

	public const float skinWidth = .015f;

	// Number of rays horizontal and vertical.
	public int horizontalRayCount = 4;
	public int verticalRayCount = 4;

	[HideInInspector]
	public float horizontalRaySpacing;
	[HideInInspector]
	public float verticalRaySpacing;

	[HideInInspector]
	public BoxCollider2D Bcollider;
	public RaycastOrigins raycastOrigins;



	public virtual void Start () {
		Bcollider = GetComponent<BoxCollider2D> ();
		CalculateRaySpacing ();
	}

	public void UpdateRaycastOrigins() {
		Bounds bounds = Bcollider.bounds;
		// Expanding by -0.03 shrinks each side by 0.015, so the rays start just inside the
		// collider.
		bounds.Expand (skinWidth * -2);

		raycastOrigins.bottomLeft = new Vector2 (bounds.min.x, bounds.min.y);
		raycastOrigins.bottomRight = new Vector2 (bounds.max.x, bounds.min.y);
		raycastOrigins.topLeft = new Vector2 (bounds.min.x, bounds.max.y);
		raycastOrigins.topRight = new Vector2 (bounds.max.x, bounds.max.y);

		raycastOrigins.bottomMiddle = new Vector2 (bounds.center.x, bounds.min.y);
	}

	public void CalculateRaySpacing(){
		Bounds bounds = Bcollider.bounds;
		bounds.Expand (skinWidth * -2);


		// At least 2 rays keeps the count-1 divisor above zero. Example: a height of 1.03 shrinks
		// to 1.0, and 4 rays give a spacing of 1/3. The spacing is not recomputed if the collider
		// changes size.
		horizontalRayCount = Mathf.Clamp (horizontalRayCount, 2, int.MaxValue);
		verticalRayCount = Mathf.Clamp (verticalRayCount, 2, int.MaxValue);

		horizontalRaySpacing = bounds.size.y / (horizontalRayCount - 1);
		verticalRaySpacing = bounds.size.x / (verticalRayCount -1);
	}

	public struct RaycastOrigins{
	public Vector2 topLeft, topRight;
	public Vector2 bottomLeft, bottomRight;
	public Vector2 bottomMiddle;

}
		
}
