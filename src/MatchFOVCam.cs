using UnityEngine;

public class MatchFOVCam : MonoBehaviour {
    Camera cam;
    void Start () {
        cam = GetComponent<Camera>();

    }
	
	// Update is called once per frame
	void Update () {
        cam.fieldOfView = Camera.main.fieldOfView;
    }
}
