/*
 * One of the cave door buttons of the third mission. It only holds whether it is pressed the
 * right way: TriggerM3rdCVDChanger sets Completed true on the right buttons and false on the wrong
 * ones as a pushed block comes in, and TriggerM3rdPuzzle sets it true when its target is pushed in.
 */
using UnityEngine;

public class CaveDoorButtun : MonoBehaviour {

	public bool Completed;
}
