/*
 * Moves its object by casting rays from the edges of its BoxCollider2D against collisionMask:
 * a move is cut short at whatever the rays hit, and collisions records which sides touched
 * something during the last Move. RimaAngle is the slope angle under the feet, in degrees, for
 * tilting the model. A caller standing on a moving platform passes standingOnPlatform so that
 * it still counts as grounded.
 */
using UnityEngine;

public class Controller2D : RaycastController {

	public CollisionInfo collisions;
	[HideInInspector]
	public float RimaAngle;

	public override void Start () {
		base.Start ();
	}

	public void Move(Vector3 moveAmount, bool standingOnPlatform = false) {
		UpdateRaycastOrigins ();
		collisions.Reset ();

		if (moveAmount.x != 0) {
			HorizontalCollisions (ref moveAmount);
		}
		if (moveAmount.y != 0) {
			VerticalCollisions (ref moveAmount);
		}

		transform.Translate (moveAmount, Space.World);

		if (standingOnPlatform) {
			collisions.below = true;
		}
	}

	void HorizontalCollisions(ref Vector3 moveAmount) {
		float directionX = Mathf.Sign (moveAmount.x);
		float rayLength = Mathf.Abs (moveAmount.x) + skinWidth;

		for (int i = 0; i < horizontalRayCount; i ++) {
			Vector2 rayOrigin = (directionX == -1) ? raycastOrigins.bottomLeft : raycastOrigins.bottomRight;
			rayOrigin += Vector2.up * (horizontalRaySpacing * i);
			RaycastHit2D hit = Physics2D.Raycast (rayOrigin, Vector2.right * directionX, rayLength, collisionMask);

			if (hit) {
				moveAmount.x = (hit.distance - skinWidth) * directionX;
				rayLength = hit.distance;

				collisions.left = directionX == -1;
				collisions.right = directionX == 1;
			}
		}
	}

	void VerticalCollisions(ref Vector3 moveAmount) {
		float directionY = Mathf.Sign (moveAmount.y);
		float rayLength = Mathf.Abs (moveAmount.y) + skinWidth;

		for (int i = 0; i < verticalRayCount; i ++) {
			Vector2 rayOrigin = (directionY == -1) ? raycastOrigins.bottomLeft : raycastOrigins.topLeft;
			rayOrigin += Vector2.right * (verticalRaySpacing * i + moveAmount.x);
			RaycastHit2D hit = Physics2D.Raycast (rayOrigin, Vector2.up * directionY, rayLength, collisionMask);

			if (hit) {
				moveAmount.y = (hit.distance - skinWidth) * directionY;
				rayLength = hit.distance;

				collisions.below = directionY == -1;
				collisions.above = directionY == 1;
			}
		}

		// The slope under the middle of the feet, signed by the way it rises.
		RaycastHit2D ground = Physics2D.Raycast (raycastOrigins.bottomMiddle, Vector2.down, skinWidth * 2 + Mathf.Abs (Mathf.Min (moveAmount.y, 0)), collisionMask);
		if (ground) {
			RimaAngle = Vector2.Angle (ground.normal, Vector2.up) * -Mathf.Sign (ground.normal.x);
		}
	}

	public struct CollisionInfo {
		public bool above, below;
		public bool left, right;

		public void Reset() {
			above = below = false;
			left = right = false;
		}
	}

}
