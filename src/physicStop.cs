/*
 * Freezes this rigidbody while GameData.isStop is set by saving its velocities and making it
 * kinematic, then restores both on resume; hasSave makes each switch happen once.
 */
using UnityEngine;

public class physicStop : MonoBehaviour {

	
	Vector3 saveVelocity;
	Vector3 saveAngleVelocity;
	
	bool hasSave;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameData.isStop && !hasSave)
		{
			hasSave =true ;
			saveVelocity = rigidbody.velocity;
			saveAngleVelocity = rigidbody.angularVelocity;
			rigidbody.isKinematic = true;
		}
		
		if(!GameData.isStop && hasSave)
		{
			rigidbody.isKinematic = false;
			hasSave =false ;
			rigidbody.velocity = saveVelocity;
			rigidbody.angularVelocity = saveAngleVelocity;
			
		}

	}
	
	void FixUpdate()
	{
		
		
	}
	
	
}
