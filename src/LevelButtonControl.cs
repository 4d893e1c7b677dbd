using UnityEngine;

public class LevelButtonControl : MonoBehaviour {

	public int level;

	// Use this for initialization
	void Start () {
		GetComponent<tk2dUIItem>().OnClick += OnClick;
	}

	// The loading widget is shown, then the Loading scene loads this level.
	void OnClick()
	{
		GameData.currentLevel=level;
		Instantiate(GameData.loadingPlayerPrefs);
		changeScene.changeSceneName="Level"+level;
		Application.LoadLevel("Loading");
	}
}
