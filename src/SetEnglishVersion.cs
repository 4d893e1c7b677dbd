using UnityEngine;

/// <summary>
/// Holds a sprite reference; Start and Update do nothing.
/// </summary>
public class SetEnglishVersion : MonoBehaviour {
	tk2dSprite sprite;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
