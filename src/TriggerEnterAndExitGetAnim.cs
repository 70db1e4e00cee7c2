/*
 * Plays Anim on this object's Animation, and its AudioSource if it has one, both when "Rima"
 * enters the trigger and when it leaves.
 */
using UnityEngine;

public class TriggerEnterAndExitGetAnim : MonoBehaviour {
	public string Anim = string.Empty;
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.name == "Rima") {
						gameObject.GetComponent<Animation> ().Play (Anim);
						if (gameObject.GetComponent<AudioSource>() != null)
						gameObject.GetComponent<AudioSource>().Play ();
				}
		
	}
			
			/// <summary>
			/// Repeats the enter logic, so leaving restarts the same clip and sound.
			/// </summary>
			void OnTriggerExit2D(Collider2D col)
			{
		if (col.gameObject.name == "Rima") {
						gameObject.GetComponent<Animation> ().Play (Anim);
						if (gameObject.GetComponent<AudioSource>() != null)
						gameObject.GetComponent<AudioSource>().Play ();
				}
			}
	}
