/*
 * Shows, hides and resets a raptor driven by DinoMove as its trigger and renderer visibility
 * change. Becoming visible arms it through Do when Rima is playable or MultiAttak is set, and
 * entering the trigger with the ColObject collider starts the chase and updates Rima's targeting
 * flags. Leaving makes it roar and sets a 1.2-second roar timer. Going off screen while Rima is
 * out of range puts it back at its first position and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class DinoTriggerDetection : MonoBehaviour 
{
	public GameObject Raptor;
	public GameObject RaptorAnim;
	private DinoMove dinoMove;
	private Animator DinoAnim;
	public string ColObject = "Rima";

	private PauseMenu pauseMenu;
	private RimaMovement rimaMovement;

		/// <summary>
		/// Raptor position captured in Awake, used to put it back once it goes off screen.
		/// </summary>
		private Vector3 FirstPos;
		bool Do;
		public bool MultiAttak;

	void Awake ()
	{
		// Captured before anything moves the raptor, so it is the scene's starting position.
		FirstPos = Raptor.transform.position;

		pauseMenu = GameObject.Find("PuaseCanvas").GetComponent<PauseMenu>();
		dinoMove = Raptor.GetComponent<DinoMove>();
		DinoAnim = RaptorAnim.GetComponent<Animator>();
		rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
	}
	void OnBecameVisible()
	{
			if(dinoMove.currentHealth > 0 )
			{
				if(rimaMovement.Playable || MultiAttak)
				{
					Do = true;
					Raptor.SetActive(true);
					DinoAnim.enabled = true;
				}
			}
		// DinoMove is enabled on every visibility change, even when the raptor stays inactive.
		dinoMove.enabled = true;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.name == ColObject && dinoMove.currentHealth > 0)
		{
			if(Do || MultiAttak)
			{
					if(!Raptor.activeInHierarchy)
					{
						Raptor.SetActive(true);
						DinoAnim.enabled = true;
						dinoMove.enabled = true;
					}
				dinoMove.TriggerIn = true;
				if(dinoMove.facingRight )
				{
					// The model's yaw is set from facingRight: -90 degrees when facing right, -270
					// when facing left.
					RaptorAnim.transform.eulerAngles = new Vector3(RaptorAnim.transform.eulerAngles.x, -90f, RaptorAnim.transform.eulerAngles.z);
				}
				if(!dinoMove.facingRight )
				{
					RaptorAnim.transform.eulerAngles = new Vector3(RaptorAnim.transform.eulerAngles.x, -270f, RaptorAnim.transform.eulerAngles.z);
				}
				
				rimaMovement.SearchForEnemy = true;
				// If Rima could already shoot, another enemy is in range; AnotherEnemy remembers
				// this so that leaving one trigger does not clear Shootable.
				if(rimaMovement.Shootable)
				{
					rimaMovement.AnotherEnemy = true;
				}
				rimaMovement.Shootable = true;
				dinoMove.TimeToRoar = false;
					if(dinoMove.RepIntro.enabled && dinoMove.RepIntro.isActiveAndEnabled )
					{
						dinoMove.RepIntro.Play();
					}
				// Stops only this component's TimeToRoarWait, which OnTriggerExit2D starts by
				// name.
				StopCoroutine("TimeToRoarWait");
				dinoMove.RimaIn = true;
				// MoveAllowene is restored two seconds after entry, with the wait held off while
				// the game is paused.
				StartCoroutine(WaitMove());
				if(Raptor.activeInHierarchy)
				{
					DinoAnim.SetBool("RimaIn",true);
				}
			}
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.name == ColObject && dinoMove.currentHealth > 0)
		{
			if(Do || MultiAttak)
			{
				dinoMove.TriggerIn = false;
				rimaMovement.SearchForEnemy = true;
				// Shootable is cleared only when no second enemy was counted, and AnotherEnemy is
				// then reset either way.
				if(!rimaMovement.AnotherEnemy)
				{
					rimaMovement.Shootable = false;
				}
				rimaMovement.AnotherEnemy = false;
				dinoMove.RimaIn = false;
				dinoMove.TimeToRoar = true;
				dinoMove.hInput = 0;
					if(dinoMove.RoarAudio.enabled)
					{
						dinoMove.RoarAudio.Play();
					}
				DinoAnim.CrossFade("Roar", 0.1f);

				StopCoroutine("TimeToRoarWait");
				StartCoroutine("TimeToRoarWait");
				if(Raptor.activeInHierarchy)
				{
					DinoAnim.SetBool("RimaIn", false);
				}
			}
		}
	}
		void OnBecameInvisible ()
		{
				if(Do)
				{
					Do = false;
				}
			if(!dinoMove.RimaIn)
			{
				Raptor.transform.position = FirstPos;
				dinoMove.enabled = false;
				DinoAnim.enabled = false;
				Raptor.SetActive(false);
				dinoMove.MoveAllowene = false;
			}
			// Only health strictly below zero destroys the raptor and this detector; a value of
			// exactly zero leaves both in place.
			if(dinoMove.currentHealth < 0)
			{
				Destroy(Raptor);
				Destroy(gameObject);
			}
		}

	IEnumerator WaitMove()
	{
			while(pauseMenu.IsPuased)
			{
				yield return null;
			}
		yield return new WaitForSeconds(2);
		dinoMove.MoveAllowene = true;
	}
	IEnumerator TimeToRoarWait()
	{
			while(pauseMenu.IsPuased)
			{
				yield return null;
			}
		yield return new WaitForSeconds(1.2f);
		dinoMove.TimeToRoar = false;
	}
}
