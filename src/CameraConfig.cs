using UnityEngine;

public class CameraConfig : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Forces a fixed 5:3 aspect ratio whatever the screen shape.
		camera.aspect = 1.6666f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
