using UnityEngine;

public class MouseOverControl : MonoBehaviour {

	public GameObject spriteGameObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows the linked sprite while the pointer is over this object's collider, and hides it again
	/// on exit.
	/// </summary>
	public void OnMouseEnter() 
	{
		spriteGameObject.SetActive(true);
	}
	
	public void OnMouseExit() 
	{
		spriteGameObject.SetActive(false);
	}
}
