/*
 * Times how long a car or trailer collider stays in this trigger, counting only unpaused time;
 * leaving resets the timer, disables the door toggle and clears the stage's winOver so the stop
 * must be made again.
 */
using UnityEngine;

public class StopCube : MonoBehaviour
{

	public float time = 0f;
	public GameObject hitObject = null;
	
	public StopStage stage;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameData.isStop == false && hitObject != null) {
			time += Time.deltaTime;
		}
	}
	
	void OnTriggerEnter(Collider other) {
			if (other.gameObject.name == "CarCollider" || other.gameObject.name == "TrailerCollider") {
					hitObject = other.gameObject.transform.root.gameObject;	
			}
	}
	
	void OnTriggerExit ( Collider other)
	{
		if (other.gameObject.name == "CarCollider" || other.gameObject.name == "TrailerCollider") {
				hitObject = null;
				time = 0;
				
				GameMain.GetInstance().SetDoorToggleEnable(false);
				stage.winOver = false;
		}
	}
	
}
