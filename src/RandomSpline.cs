/*
 * Gives each passenger one set of boarding and leaving paths with their speeds, rotated by a
 * random offset; the four arrays are indexed in step, and passagers needs at least as many entries
 * as getOnSplines.
 */
using UnityEngine;

public class RandomSpline : MonoBehaviour
{

	public Spline[] getOnSplines;
	public Spline[] getOffSplines;
	
	public float[] getOnSpeed;
	public float[] getOffSpeed;
	
	public PassagerControl[] passagers;
	
	private static RandomSpline instance = null;
	public static RandomSpline GetInstance() {
			return instance;
	}
	
	void Awake()
	{
		instance = this;	
	}

	// Use this for initialization
	void Start ()
	{
		int offset = Random.Range(0,getOnSplines.Length - 1);
		int index = 0;
		for(int i = 0; i < getOnSplines.Length; ++i)
		{
			index = (i + offset) % getOnSplines.Length;
			passagers[i].InitSpline(getOnSplines[index], getOnSpeed[index],getOffSplines[index],getOffSpeed[index]);
			
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
}
