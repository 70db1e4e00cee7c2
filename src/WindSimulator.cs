/*
 * When play mode starts, three wind values are written into the assigned material's shader
 * properties.
 */
using UnityEngine;

[ExecuteInEditMode]

public class WindSimulator : MonoBehaviour {

	public Material Mat;

	public float WindSpeedPlayMode = 1.5f;
	public float ShakeTimePlayMode = 2.0f;
	public float ShakeBendingPlayMode = 2.5f;

	// Use this for initialization
	void Start () {
		// ExecuteInEditMode makes Start run in the editor as well. This check limits the writes to
		// play mode.
		if (Application.isPlaying) {

			Mat.SetFloat("_ShakeWindspeed",WindSpeedPlayMode);
			Mat.SetFloat("_ShakeTime",ShakeTimePlayMode);
			Mat.SetFloat("_ShakeBending",ShakeBendingPlayMode);

		}
	}


}
