// Stand-in for the AdMob ad plug-in (global namespace). The ad service is not rebuilt: requests are
// logged and no ad is shown.
using UnityEngine;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance () => instance;

	public void Init (string adUnitId) => Debug.Log("AdmobAd.Init " + adUnitId);

	public void LoadInterstitialAd () => Debug.Log("AdmobAd.LoadInterstitialAd: no ad is shown");
}
