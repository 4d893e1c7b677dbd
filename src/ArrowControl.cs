/*
 * Scrolls a material's texture vertically each frame by a fixed step, wrapping the offset to zero
 * at one, and keeps the first instance in a static field.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour {

	
	public Material arrow;
	public float offsetSpeed;

	public Vector2 materialOffset;

	

	private static ArrowControl instance=null;
	
	
	public static ArrowControl GetInstance()
	{
		
		return instance;
	}
	
	private bool moveMaterial;

	void Awake()
	{
		if(instance==null)
		{
			instance=this;
			moveMaterial=true;
			materialOffset=Vector2.zero;
			arrow.mainTextureOffset=materialOffset;
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		if(moveMaterial)
		{
			materialOffset.y+=offsetSpeed;
			
			if(materialOffset.y>=1)
			{
				// Resets to exactly zero, so any overshoot past one is dropped.
				materialOffset.y=0;
			}
			arrow.mainTextureOffset=materialOffset;
		}
	}
}
