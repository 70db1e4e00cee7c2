/*
 * Keeps seven shared materials' "_Brightness" property in step with a menu slider whose
 * whole-number steps 0 to 5 each move brightness by 0.01. Starter loads the saved step from
 * GameControl.control into the slider. It then works back from each material's present brightness
 * to a baseline for step 1 and stores that in the CurrentBightness fields. Initiate writes
 * baseline plus the step's offset. Starter must run first, because it assigns the slider and the
 * baselines that Initiate reads; after that Initiate can be called again whenever the slider
 * moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBrightness : MonoBehaviour {

	/// <summary>
	/// The materials are changed directly, so every renderer that shares one of them sees the new
	/// brightness.
	/// </summary>
	public Material One, Two, Three, Four, Five, Six, Seven;
	[HideInInspector]
	public Slider slider;
	/// <summary>
	/// Baseline brightness per material, equal to what that material shows at slider step 1; only
	/// Starter writes these.
	/// </summary>
	public float CurrentBightness1, CurrentBightness2, CurrentBightness3, CurrentBightness4, CurrentBightness5, CurrentBightness6, CurrentBightness7;
	
	public void Starter () {
		slider = GetComponent<Slider>();
		// The comparisons below are exact, so a value that is not a whole number from 0 to 5
		// matches no branch and leaves the baselines as they were.
		slider.value = GameControl.control.SliderValue ;
		// 1 To 7.
		if(slider.value == 0){
			CurrentBightness1 = One.GetFloat("_Brightness") + 0.01f;
			CurrentBightness2 = Two.GetFloat("_Brightness") + 0.01f;
			CurrentBightness3 = Three.GetFloat("_Brightness") + 0.01f;
			CurrentBightness4 = Four.GetFloat("_Brightness") + 0.01f;
			CurrentBightness5 = Five.GetFloat("_Brightness") + 0.01f;
			CurrentBightness6 = Six.GetFloat("_Brightness") + 0.01f;
			CurrentBightness7 = Seven.GetFloat("_Brightness") + 0.01f;
		
		}
		if(slider.value == 1){
			CurrentBightness1 = One.GetFloat("_Brightness");
			CurrentBightness2 = Two.GetFloat("_Brightness");
			CurrentBightness3 = Three.GetFloat("_Brightness");
			CurrentBightness4 = Four.GetFloat("_Brightness");
			CurrentBightness5 = Five.GetFloat("_Brightness");
			CurrentBightness6 = Six.GetFloat("_Brightness");
			CurrentBightness7 = Seven.GetFloat("_Brightness");
		}
		
		if(slider.value == 2){
			CurrentBightness1 = One.GetFloat("_Brightness") - 0.01f;
			CurrentBightness2 = Two.GetFloat("_Brightness") - 0.01f;
			CurrentBightness3 = Three.GetFloat("_Brightness") - 0.01f;
			CurrentBightness4 = Four.GetFloat("_Brightness") - 0.01f;
			CurrentBightness5 = Five.GetFloat("_Brightness") - 0.01f;
			CurrentBightness6 = Six.GetFloat("_Brightness") - 0.01f;
			CurrentBightness7 = Seven.GetFloat("_Brightness") - 0.01f;
		}
		
		if(slider.value == 3){
			CurrentBightness1 = One.GetFloat("_Brightness") - 0.02f;
			CurrentBightness2 = Two.GetFloat("_Brightness") - 0.02f;
			CurrentBightness3 = Three.GetFloat("_Brightness") - 0.02f;
			CurrentBightness4 = Four.GetFloat("_Brightness") - 0.02f;
			CurrentBightness5 = Five.GetFloat("_Brightness") - 0.02f;
			CurrentBightness6 = Six.GetFloat("_Brightness") - 0.02f;
			CurrentBightness7 = Seven.GetFloat("_Brightness") - 0.02f;
		}
		
		if(slider.value == 4){
			CurrentBightness1 = One.GetFloat("_Brightness") - 0.03f;
			CurrentBightness2 = Two.GetFloat("_Brightness") - 0.03f;
			CurrentBightness3 = Three.GetFloat("_Brightness") - 0.03f;
			CurrentBightness4 = Four.GetFloat("_Brightness") - 0.03f;
			CurrentBightness5 = Five.GetFloat("_Brightness") - 0.03f;
			CurrentBightness6 = Six.GetFloat("_Brightness") - 0.03f;
			CurrentBightness7 = Seven.GetFloat("_Brightness") - 0.03f;
		}
		
		if(slider.value == 5){
			CurrentBightness1 = One.GetFloat("_Brightness") - 0.04f;
			CurrentBightness2 = Two.GetFloat("_Brightness") - 0.04f;
			CurrentBightness3 = Three.GetFloat("_Brightness") - 0.04f;
			CurrentBightness4 = Four.GetFloat("_Brightness") - 0.04f;
			CurrentBightness5 = Five.GetFloat("_Brightness") - 0.04f;
			CurrentBightness6 = Six.GetFloat("_Brightness") - 0.04f;
			CurrentBightness7 = Seven.GetFloat("_Brightness") - 0.04f;
		}
		
		// Applying at once, with the same offset Starter just removed, leaves the materials where
		// they were, so loading a saved step causes no visible jump.
		Initiate ();
		
	}
	/// <summary>
	/// Writes baseline plus (step - 1) x 0.01 to each material; a baseline of 0.48 gives 0.47 at
	/// step 0, 0.48 at step 1 and 0.52 at step 5. If no step matches, nothing is written.
	/// </summary>
	public void Initiate () {		
		
		if (slider.value == 0) {
			One.SetFloat ("_Brightness", CurrentBightness1 - 0.01f);
			Two.SetFloat ("_Brightness", CurrentBightness2 - 0.01f);
			Three.SetFloat ("_Brightness", CurrentBightness3 - 0.01f);
			Four.SetFloat ("_Brightness", CurrentBightness4 - 0.01f);
			Five.SetFloat ("_Brightness", CurrentBightness5 - 0.01f);
			Six.SetFloat ("_Brightness", CurrentBightness6 - 0.01f);
			Seven.SetFloat ("_Brightness", CurrentBightness7 - 0.01f);
		
		}
		if (slider.value == 1) {
			One.SetFloat ("_Brightness", CurrentBightness1);
			Two.SetFloat ("_Brightness", CurrentBightness2);
			Three.SetFloat ("_Brightness", CurrentBightness3);
			Four.SetFloat ("_Brightness", CurrentBightness4);
			Five.SetFloat ("_Brightness", CurrentBightness5);
			Six.SetFloat ("_Brightness", CurrentBightness6);
			Seven.SetFloat ("_Brightness", CurrentBightness7);
		}
		if (slider.value == 2) {
			One.SetFloat ("_Brightness", CurrentBightness1 + 0.01f);
			Two.SetFloat ("_Brightness", CurrentBightness2 + 0.01f);
			Three.SetFloat ("_Brightness", CurrentBightness3 + 0.01f);
			Four.SetFloat ("_Brightness", CurrentBightness4 + 0.01f);
			Five.SetFloat ("_Brightness", CurrentBightness5 + 0.01f);
			Six.SetFloat ("_Brightness", CurrentBightness6 + 0.01f);
			Seven.SetFloat ("_Brightness", CurrentBightness7 + 0.01f);
		}
		if (slider.value == 3) {
			One.SetFloat ("_Brightness", CurrentBightness1 + 0.02f);
			Two.SetFloat ("_Brightness", CurrentBightness2 + 0.02f);
			Three.SetFloat ("_Brightness", CurrentBightness3 + 0.02f);
			Four.SetFloat ("_Brightness", CurrentBightness4 + 0.02f);
			Five.SetFloat ("_Brightness", CurrentBightness5 + 0.02f);
			Six.SetFloat ("_Brightness", CurrentBightness6 + 0.02f);
			Seven.SetFloat ("_Brightness", CurrentBightness7 + 0.02f);
		}
		if (slider.value == 4) {
			One.SetFloat ("_Brightness", CurrentBightness1 + 0.03f);
			Two.SetFloat ("_Brightness", CurrentBightness2 + 0.03f);
			Three.SetFloat ("_Brightness", CurrentBightness3 + 0.03f);
			Four.SetFloat ("_Brightness", CurrentBightness4 + 0.03f);
			Five.SetFloat ("_Brightness", CurrentBightness5 + 0.03f);
			Six.SetFloat ("_Brightness", CurrentBightness6 + 0.03f);
			Seven.SetFloat ("_Brightness", CurrentBightness7 + 0.03f);
		}
		if (slider.value == 5) {
			One.SetFloat ("_Brightness", CurrentBightness1 + 0.04f);
			Two.SetFloat ("_Brightness", CurrentBightness2 + 0.04f);
			Three.SetFloat ("_Brightness", CurrentBightness3 + 0.04f);
			Four.SetFloat ("_Brightness", CurrentBightness4 + 0.04f);
			Five.SetFloat ("_Brightness", CurrentBightness5 + 0.04f);
			Six.SetFloat ("_Brightness", CurrentBightness6 + 0.04f);
			Seven.SetFloat ("_Brightness", CurrentBightness7 + 0.04f);
		}
	}
}
