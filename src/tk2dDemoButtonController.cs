/*
 * Rotates the object about its up axis at 4 or -4 degrees per second, or stops it, as UI events
 * select.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour {
	float spinSpeed = 0;

	void Update() {
		transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
	}

	// functions via UI events
	void SpinLeft() { spinSpeed = 4; }
	void SpinRight() { spinSpeed = -4; }
	void StopSpinning() { spinSpeed = 0; }
}
