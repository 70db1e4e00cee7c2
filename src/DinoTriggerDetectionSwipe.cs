/*
 * Does the same trigger and visibility work for a DinoMoveSwipeBattle raptor, with no Do gate and
 * no pause checks in its timers. When SwipeTime is set, leaving the trigger also stops the swipe
 * battle's WaitTimeScale coroutine and deactivates that object.
 */
using UnityEngine;
using System.Collections;

public class DinoTriggerDetectionSwipe : MonoBehaviour 
{
	public GameObject Raptor;
	public GameObject RaptorAnim;
	private DinoMoveSwipeBattle dinoMove;
	private Animator DinoAnim;
	public string ColObject = "Rima";
	public bool SwipeTime;
	public SwipeBattleController SwipeBattle;

	/// <summary>
	/// References are taken in Start, so trigger or visibility callbacks that arrive before it
	/// would find them unset.
	/// </summary>
	void Start ()
	{
		dinoMove = Raptor.GetComponent<DinoMoveSwipeBattle>();
		DinoAnim = RaptorAnim.GetComponent<Animator>();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.name == ColObject && dinoMove.currentHealth > 0)
		{
			dinoMove.TimeToRoar = false;
			dinoMove.TriggerIn = true;
			StopCoroutine("TimeToRoarWait");
			dinoMove.RimaIn = true;
			StartCoroutine(WaitMove());
			DinoAnim.SetBool("RimaIn",true);
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.name == ColObject && dinoMove.currentHealth > 0)
		{
			if(SwipeTime)
			{
				// Stops WaitTimeScale on the SwipeBattle component itself, which only works if
				// that coroutine was started by name there.
				SwipeBattle.StopCoroutine("WaitTimeScale");
				SwipeBattle.gameObject.SetActive(false);
			}
				dinoMove.RimaIn = false;
				// TimeToRoar holds the dinosaur's flips and chase branches until TimeToRoarWait
				// clears it 1.2 seconds later.
				dinoMove.TimeToRoar = true;
				dinoMove.TriggerIn = false;
				dinoMove.hInput = 0;
				StopCoroutine("TimeToRoarWait");
				StartCoroutine("TimeToRoarWait");
				DinoAnim.SetBool("RimaIn", false);
		}
	}
	void OnBecameVisible()
	{
		if(dinoMove.currentHealth > 0 )
		{
			DinoAnim.enabled = true;
			Raptor.SetActive(true);
		}
		dinoMove.enabled = true;
	}
	void OnBecameInvisible ()
	{
		if(!dinoMove.RimaIn)
		{
			if(dinoMove.currentHealth > 0 )
			{
				Raptor.SetActive(false);
			}
			dinoMove.enabled = false;
			DinoAnim.enabled = false;
			Raptor.SetActive(false);
			dinoMove.MoveAllowene = false;
		}
		// Health strictly below zero removes both the raptor and this detector.
		if(dinoMove.currentHealth < 0)
		{
			Destroy(Raptor);
			Destroy(gameObject);
		}
	}

	IEnumerator WaitMove()
	{
		yield return new WaitForSeconds(2);
		dinoMove.MoveAllowene = true;
	}
	IEnumerator TimeToRoarWait()
	{
		yield return new WaitForSeconds(1.2f);
		dinoMove.TimeToRoar = false;
	}
}
