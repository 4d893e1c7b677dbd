/*
 * Pause menu: Show enables it, sets GameData.isStop and scales it up with a 0.3 s tween, while
 * Hide stops the tween, collapses it and clears isStop. Back and level-select handlers are
 * attached only while enabled; continue turns the stop toggle on, and retry resets GameData and
 * reloads the current scene.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour {
	public tk2dUIItem continueButton;
	public tk2dUIItem chooseButton;
	public tk2dUIItem retryButton;
	public tk2dUIItem backButton;
		public tk2dSprite textSprite;
	
	public tk2dUIToggleButton stopButton;
	private void OnEnable ()
	{
		backButton.OnClick += GameData.LoadStartSurface;
		chooseButton.OnClick += GameData.LoadChooseLevel ;
	}
	
	private void OnDisable ()
	{
		backButton.OnClick -= GameData.LoadStartSurface;
		chooseButton.OnClick -= GameData.LoadChooseLevel;
	}
	// Use this for initialization
	void Start () {
		continueButton.OnClick += ContinueGame;
		retryButton.OnClick += OnReset ;
		
		transform.localScale = new Vector3(0,0,1);
		gameObject.active = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnReset ()
	{
		GameData.Reset();

		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void Show ()
	{
		gameObject.active = true;
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = true;
		iTween.ScaleTo(gameObject,iTween.Hash("name","stopmenu","time",0.3,"x",1,"y",1,"EaseType","easeOutBack"));
	}
	
	void ContinueGame()
	{
		stopButton.IsOn = true;
	}
	
	public void Hide ()
	{
		// Stopping the tween first keeps it from writing the scale after it is reset here.
		iTween.Stop(gameObject);
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = false;
		gameObject.active = false;
	}
	
}
