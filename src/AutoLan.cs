using UnityEngine;

public class AutoLan : MonoBehaviour {

	private float angle=220;
	public float speed=20;
	private int dir=1;

	// Use this for initialization
	void Start () {

		angle=Random.Range(220,300);
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.localRotation=Quaternion.Euler(new Vector3(0,angle,0));


		// Clamp to 220–300 degrees and reverse, so the yaw swings back and forth.
		if(angle<220)
		{
			dir=1;
			angle=220;
		}

		if(angle>300)
		{
			dir=-1;
			angle=300;
		}

		angle+=dir*speed*Time.deltaTime;
	

	}
}
