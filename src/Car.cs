/*
 * Runs the bus-stop passenger sequence. Start gathers every object tagged Passager and gives each
 * one a get-on path from the stop area and a get-off path. OpenDoor then starts boarding when the
 * bus is empty, or alighting otherwise. Passengers go one at a time: the Next methods start the
 * following passenger and the End methods count finished ones. When all have boarded, the door
 * toggle is enabled; when all have left, the game is flagged won and a win menu is shown.
 */
using UnityEngine;

public class Car :  MonoBehaviour{
	
	public float maxSteer = 30.0f;
	public float maxMoto = 10.0f;
	public float carBreakToque=5.0f;

	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;
	
	public bool emptyBus=true;
	
	public Light rightLight;
	public Light leftLight;
	
	public float nowCarBreakToque=0;
	
	public AudioSource motoSound;
	


	public GameObject godPoint;
	public Camera fistCamera;
	public GameObject targetPoint;
	
	static Car instance;

	public GameObject[] passagers;

	public int currentPassagerIndex=0;

	public int endPassagerIndex=0;



	public PassagerControl[] passagerControls;



	public Spline[] getOffPath;
	public float[] getOffSpeed;
	public Spline[] getOnPath;
	public float[] getOnSpeed;

	public bool inGetOffArea=false;
	
	public static Car GetInstance()
	{
		return instance;
	}
	
	void Awake()
	{
		transform.parent=null;
		gameObject.name="Car";
		instance=this;



		// In a debug build in the Windows editor, the level number is parsed from the scene name
		// after its first five characters, e.g. Level12 gives 12.
		if (GameData.isDebugVersion && Application.platform ==RuntimePlatform.WindowsEditor && Application.loadedLevelName.Contains ("Level")) {

			GameData.currentLevel=int.Parse(Application.loadedLevelName.Substring(5));
			Debug.Log("Debug Level "+GameData.currentLevel);
		}
	}
	
	void Start () {
		
		nowCarBreakToque=carBreakToque;
		
		if(StopStage.getOnAreaInstance==null)
		{
			Debug.LogError("getOnAreaInstance is null");

		}

		getOnPath=StopStage.getOnAreaInstance.walkPath;
		getOnSpeed=StopStage.getOnAreaInstance.walkSpeed;






		passagers=GameObject.FindGameObjectsWithTag("Passager");


		if(passagers.Length>0)
		{
			passagerControls=new PassagerControl[passagers.Length];

			for(int i=0;i<passagerControls.Length;i++)
			{
				passagerControls[i]=passagers[i].GetComponent<PassagerControl>();
			}

			SetPaths();

		}
		else
		{
			Debug.LogError("Get Passagers Error");
		}


		
		motoSound.mute=!GameData.isOnSound;
		motoSound.volume=GameData.soundValue;
		
		
	}
	
	
	void Update () {

	}

	public void OpenDoor()
	{

		if(emptyBus)
		{
			BeginGetOnCar();
		}
		else
		{
			BeginGetOffCar();
		}
	}

	public void CloseDoor()
	{

	}



	public void SetPaths()
	{
		// Random.Range on ints excludes its upper bound, so with 3 paths this yields 1 to 29, and
		// the modulo turns that into 0, 1 or 2.
		int onPathIndex=Random.Range(1,getOnPath.Length*10)%getOnPath.Length;
		int pathIndex=0;
		for(int i=0;i<passagerControls.Length;i++)
		{
			pathIndex=(onPathIndex+i)%getOffPath.Length;
			// The index wraps on getOffPath's length but also indexes getOnPath and both speed
			// arrays. Example with four off paths, four passengers and start 1: passengers 2, 3,
			// 0, 1 get paths 1, 2, 3, 0.
			passagerControls[(i+2*onPathIndex)%passagerControls.Length].InitSpline(getOnPath[pathIndex],getOnSpeed[pathIndex],getOffPath[pathIndex],getOffSpeed[pathIndex]);

			Debug.Log("passager Index : "+(i+2*onPathIndex)%passagerControls.Length);

		}
	}

	public void BeginGetOnCar()
	{
		currentPassagerIndex=0;
		endPassagerIndex=0;

		passagerControls[currentPassagerIndex].BeginGetOnCar();

	}

	public void NextPassagerGetOn()
	{

		// Once set, the next OpenDoor starts alighting instead of boarding.
		emptyBus=false;
		currentPassagerIndex++;


		if(currentPassagerIndex<passagers.Length)
		{
			passagerControls[currentPassagerIndex].BeginGetOnCar();
		}
		else
		{

		}
	}


	public void EndGetOn()
	{
		endPassagerIndex++;
		if(endPassagerIndex<passagers.Length)
		{

		}
		else
		{
			//控制门后开启
			GameMain.GetInstance().SetDoorToggleEnable(true);
		}
	}

	public void BeginGetOffCar()
	{
		currentPassagerIndex=0;
		endPassagerIndex=0;
		passagerControls[currentPassagerIndex].gameObject.transform.parent.gameObject.transform.parent=null;
		passagerControls[currentPassagerIndex].BeginGetOffCar();
	}


	public void NextPassagerGetOff()
	{
		currentPassagerIndex++;
		if(currentPassagerIndex<passagers.Length)
		{
			passagerControls[currentPassagerIndex].gameObject.SetActive(true);
			passagerControls[currentPassagerIndex].BeginGetOffCar();
		}
		
	}

	public void EndGetOff()
	{
		endPassagerIndex++;
		if(endPassagerIndex<passagers.Length)
		{
			
		}
		else
		{

			// Play stops and the win is recorded before the win menu prefab is loaded and parented
			// under tk2dUIManager.
			GameData.isStop=true;
			GameData.isWin=true;
			GameObject uiParent=GameObject.Find("tk2dUIManager");
			GameObject winMenu=(GameObject)Instantiate(Resources.Load("Prefab/WinMenu"));
			winMenu.transform.parent=uiParent.transform;
		}
		
	}
}
