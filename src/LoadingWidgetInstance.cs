using UnityEngine;

public class LoadingWidgetInstance : MonoBehaviour {

	public GameObject loadingPlayerPrefs;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Writes a log line every frame while this component is enabled.
		Debug.Log("Update Instantiate");
	}
}
