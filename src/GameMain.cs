using UnityEngine;

public class GameMain : MonoBehaviour {

	public tk2dUIToggleButton doorToggle;
	public StopMenu stopMenu;

	static GameMain instance;

	public static GameMain GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance=this;
	}

	// Use this for initialization
	void Start () {
		doorToggle.OnToggle += OnDoorToggle;
		stopMenu.stopButton.OnToggle += OnStopToggle;

		// The door can be pressed only once the bus waits at a stop.
		SetDoorToggleEnable(false);
	}

	void OnDoorToggle(tk2dUIToggleButton toggle)
	{
		SetDoorToggleEnable(false);
		if(toggle.IsOn)
		{
			Car.GetInstance().OpenDoor();
		}
		else
		{
			Car.GetInstance().CloseDoor();
		}
	}

	// ContinueGame sets IsOn to true, which hides the menu.
	void OnStopToggle(tk2dUIToggleButton toggle)
	{
		if(toggle.IsOn)
		{
			stopMenu.Hide();
		}
		else
		{
			stopMenu.Show();
		}
	}

	public void SetDoorToggleEnable(bool enable)
	{
		doorToggle.gameObject.SetActive(enable);
	}
}
