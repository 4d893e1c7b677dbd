/*
 * Places the camera level with the car's god point and within changeValue of it on x and z, pulls
 * it in to any obstacle between the car's target point and that spot, then aims at the target.
 * Start does this once and destroys the loading widget. LateUpdate repeats it each frame, but only
 * after SetIn has been called and isGod is set. Start reads the Car singleton, which Car assigns
 * in Awake.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public GameObject target;
	public GameObject godPoint;
	public bool isGod=false;
	bool hasPoint=false;

	public float changeValue=1.0f;

	// Use this for initialization
	void Start () {
	
		
		target=Car.GetInstance().targetPoint;
		godPoint=Car.GetInstance().godPoint;


		Vector3 temp=Vector3.zero;


		//只发生在车上下走
		temp.y=godPoint.transform.position.y;
		temp.x=transform.position.x;
		temp.z=transform.position.z;
		
		// Example: with changeValue 1, camera x 5 and god point x 3, the difference is 2, so x is
		// clamped to 4.
		if(transform.position.x-godPoint.transform.position.x>changeValue)
		{
			temp.x=godPoint.transform.position.x+changeValue;
		}
		
		if(transform.position.x-godPoint.transform.position.x<-changeValue)
		{
			temp.x=godPoint.transform.position.x-changeValue;
		}

		
		if(transform.position.z-godPoint.transform.position.z>changeValue)
		{
			temp.z=godPoint.transform.position.z+changeValue;
		}
		
		if(transform.position.z-godPoint.transform.position.z<-changeValue)
		{
			temp.z=godPoint.transform.position.z-changeValue;
		}


		
		RaycastHit hitInfo=new RaycastHit();
		
		if(Physics.Linecast(target.transform.position,temp,out hitInfo))
		{
			// Hits whose root object is the target itself are ignored; any other hit moves the
			// camera to the hit point so it sits in front of the obstruction.
			if (hitInfo.collider.gameObject.transform.root.gameObject != target)
			{
				temp=hitInfo.point;				
			}
		}


		transform.position=temp;
		transform.LookAt(target.transform);

		if(LoadingWidgetControl.instance!=null&&LoadingWidgetControl.instance.gameObject!=null)
		{
			Object.Destroy(LoadingWidgetControl.instance.gameObject);
		}
	}

	public void SetIn()
	{
		hasPoint=true;
	}


	void LateUpdate()
	{

		if(hasPoint&&isGod)
		{

			Vector3 temp=Vector3.zero;
		
		
		//只发生在车上下走
		temp.y=godPoint.transform.position.y;
		temp.x=transform.position.x;
		temp.z=transform.position.z;
		
		if(transform.position.x-godPoint.transform.position.x>changeValue)
		{
			temp.x=godPoint.transform.position.x+changeValue;
		}
		
		if(transform.position.x-godPoint.transform.position.x<-changeValue)
		{
			temp.x=godPoint.transform.position.x-changeValue;
		}
		
		
		if(transform.position.z-godPoint.transform.position.z>changeValue)
		{
			temp.z=godPoint.transform.position.z+changeValue;
		}
		
		if(transform.position.z-godPoint.transform.position.z<-changeValue)
		{
			temp.z=godPoint.transform.position.z-changeValue;
		}



		RaycastHit hitInfo=new RaycastHit();
		
		if(Physics.Linecast(target.transform.position,temp,out hitInfo))
		{
			if (hitInfo.collider.gameObject.transform.root.gameObject != target)
			{
				temp=hitInfo.point;
				
			}
		}


		
		transform.position=temp;
		transform.LookAt(target.transform);

		}
	
	}

}
