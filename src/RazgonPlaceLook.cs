/*
 * Tells a RazgonEye which place Rima reached. On entry it sets the eye's place flag matching this
 * trigger's own flag and clears the other two. If several own flags are set, the later checks win,
 * so ThirdPlace beats SecondPlace and SecondPlace beats FirstPlace.
 */
using UnityEngine;

public class RazgonPlaceLook : MonoBehaviour
{
	public bool FirstPlace;
	public bool SecondPlace;
	public bool ThirdPlace;

	public RazgonEye RazEye;
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.name == "Rima" && FirstPlace) {

			RazEye.FirstPlace = true;
			RazEye.SecondPlace = false;
			RazEye.ThirdPlace = false;
		
		}
			
		if (col.gameObject.name == "Rima" && SecondPlace) {

			RazEye.FirstPlace = false;
			RazEye.SecondPlace = true;
			RazEye.ThirdPlace = false;

		}

		if (col.gameObject.name == "Rima" && ThirdPlace) {

			RazEye.FirstPlace = false;
			RazEye.SecondPlace = false;
			RazEye.ThirdPlace = true;

		}
	}
}
