/*
 * Loops a loading bar: the tiled sprite's width starts at limit.x, grows by speed per second each
 * frame, and wraps to limit.x once it passes limit.y, while the object survives scene loads.
 */
using UnityEngine;

public class LoadingWidgetControl : MonoBehaviour {

	public float speed = 10;
	public Vector2 limit;

	public Vector2 dimensionsVector;

	public tk2dTiledSprite loading;
	public static LoadingWidgetControl instance;

	// Use this for initialization
	void Start () {
		AdmobAd.Instance().Init("ca-app-pub-0000000000000000/0000000000");
		AdmobAd.Instance().LoadInterstitialAd();

		dimensionsVector = loading.dimensions;
		dimensionsVector.x = limit.x;
		loading.dimensions = dimensionsVector;
		DontDestroyOnLoad(this.gameObject);

		instance = this;

	}
	
	// Update is called once per frame
	void Update () {
	
		dimensionsVector.x = dimensionsVector.x + speed * Time.deltaTime;

		// With speed 10 and limit (0, 100), one cycle takes about 10 seconds.
		if(dimensionsVector.x > limit.y)
		{
			dimensionsVector.x = limit.x;
		}

		loading.dimensions = dimensionsVector;

	}

}
