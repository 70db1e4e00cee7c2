/*
 * Runs in edit mode too, fixing this camera's aspect and using orthographic transparency sorting.
 */
using UnityEngine;

[ExecuteInEditMode]
public class OrthoCam : MonoBehaviour {


	// Use this for initialization
	void Start () {
		GetComponent<Camera>().aspect = 1.8285714f;
		GetComponent<Camera>().transparencySortMode = TransparencySortMode.Orthographic;

	}
}
