/*
 * A stop area counts as reached once both trigger cubes have held a vehicle for over a second and
 * the vehicle faces within 20 degrees of the stop. It then enables the door toggle once: at the
 * boarding stop only for an empty bus, elsewhere only for a loaded one. The boarding stop
 * registers itself statically and hides four passengers on wake.
 */
using UnityEngine;

public class StopStage : MonoBehaviour
{

	public StopCube cube1;
	public StopCube cube2;
	
	public bool isGetOnArea;
	
	public bool isShowCube;
	
	public static StopStage getOnAreaInstance = null;
	
	public bool winOver = false;


	public GameObject[] passagersAll;
	public Spline[] walkPath;
	public float[] walkSpeed;
	
	private string notice;
	
	void Awake()
	{
		if(isGetOnArea)
		{
			getOnAreaInstance = this;
			
			int offset = Random.Range(0,passagersAll.Length * 10) % passagersAll.Length;
			for(int i = 0; i < 4; i++)
			{
				passagersAll[(i*2 + offset)%passagersAll.Length].SetActive(false);
			}
			
		}
		
		transform.position = new Vector3(transform.position.x,0.15f,transform.position.z);
	}

	// Use this for initialization
	void Start ()
	{
		
		if(!isShowCube) {
			cube2.renderer.enabled = false;
			cube1.renderer.enabled = false;
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		if(!winOver && !GameData.isGameOver && cube1.time > 1f && cube2.time > 1f){
			float angle = Mathf.Abs(transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y);
			// The test above 340 covers wrap-around: 355 and 5 differ by 350 yet are 10 degrees
			// apart.
			if(angle < 20 || angle > 340){
				winOver = true;
				
				if(isGetOnArea) {
					if(Car.GetInstance().emptyBus){
						GameMain.GetInstance().SetDoorToggleEnable(true);
					}
				}
				else {
					if(!Car.GetInstance().emptyBus){
						GameMain.GetInstance().SetDoorToggleEnable(true);
					}
				}
				
			}
		}
	}
}
