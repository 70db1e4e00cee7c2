/*
 * Turns touch swipes into direction flags for the swipe battles. A swipe is one touch, from where
 * it began to where it ended, lasting less than maxTime and covering more than minSwipeDist; its
 * greater axis gives the direction. A direction is raised on every valid swipe during a swipe
 * battle, and stays raised until RimaSwipeController uses it: it does so only while the window
 * flag (RightSwipeTime and the rest, opened by a SwipeBattleController) is set, then clears both.
 */
using UnityEngine;
using System.Collections;

public class SwipeManager : MonoBehaviour
{
	//Check if it is a swipe battle.
	public bool SwipeBattle = false;

	private float startTime;							// stores the time of the touch start
	private float endTime;								// stores the time of the touch release
	private Vector3 startPos;							// stores the position of the swipe start
	private Vector3 endPos;								// stores the position of the swipe end
	private float swipeDistance;						// store the distance the swipe covered
	private float swipeTime;							// stores the time the swipe lasted

	public float maxTime = 0.5f;						// max time between start and end for a valid swipe
	public float minSwipeDist = 50f;					// min distance between start and end to register a swipe.
	public bool UpSwipe = false;						//used by other scripts
	public bool DownSwipe = false;						//used by other scripts
	public bool RightSwipe = false;						//used by other scripts
	public bool LeftSwipe = false;						//used by other scripts

	//Control swipe timing....
	public bool UpSwipeTime = false;
	public bool DownSwipeTime = false;
	public bool RightSwipeTime = false;
	public bool LeftSwipeTime = false;

	void Update ()
	{
		//mobile swipe
		if (Input.touchCount > 0 && SwipeBattle == true) {
			Touch touch = Input.GetTouch (0);					// Cache the first touch detected.
			if (touch.phase == TouchPhase.Began) {				// If it's the first time touching, record starting points.
				startTime = Time.time;
				startPos = touch.position;
			} else if (touch.phase == TouchPhase.Ended) {		// When you let go, record the ending points.
				endTime = Time.time;
				endPos = touch.position;
				swipeDistance = (endPos - startPos).magnitude;
				swipeTime = endTime - startTime;
				if (swipeTime < maxTime && swipeDistance > minSwipeDist) {	// Check if the swipe was quick enough and far enough.
					Vector2 distance = endPos - startPos;
					if (Mathf.Abs (distance.x) > Mathf.Abs (distance.y)) {		// Determine which axis had the greatest change.
						if (distance.x > 0) {									// Determine which direction.
							RightSwipe = true;
						}
						if (distance.x < 0) {
							LeftSwipe = true;
						}
					}
					if (Mathf.Abs (distance.x) < Mathf.Abs (distance.y)) {
						if (distance.y > 0) {
							UpSwipe = true;
						}
						if (distance.y < 0) {
							DownSwipe = true;
						}
					}
				}
			}
		}
	}
}
