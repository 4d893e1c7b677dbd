/*
 * Places a wheel mesh on its WheelCollider each frame: a downward ray from the collider center
 * puts the wheel one radius above the hit, or at full suspension drop on a miss, and its rotation
 * combines body, steer angle and spin.
 */
using UnityEngine;

public class wheelbang : MonoBehaviour
{
	private float rotationValue = 0.0f;
	
	public WheelCollider CorrespondingCollider;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		RaycastHit hit;
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

		if (Physics.Raycast(ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit,
		                        CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}

		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler (rotationValue,
		                                                          CorrespondingCollider.steerAngle, 90.0f);
		// Multiplying rpm by 6 gives degrees per second: 10 rpm adds 60 degrees each second.
		rotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;

	}
	
}
