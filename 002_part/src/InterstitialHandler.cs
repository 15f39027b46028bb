/*
 * Starts Chartboost in Start and caches the default interstitial on every launch except the first,
 * which a PlayerPrefs key tracks; DisplayInterstitial shows it only when one is cached.
 */
using UnityEngine;

public class InterstitialHandler : MonoBehaviour
{
	void Start()
	{
		Chartboost.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", "YOUR_CHARTBOOST_APP_ID_2", "YOUR_CHARTBOOST_APP_SIGNATURE_2" ,false);
		if(!PlayerPrefs.HasKey("InterStitialFirstLaunch"))
		{
			PlayerPrefs.SetInt("InterStitialFirstLaunch", 0);
		}
		else
		{
			Chartboost.cacheInterstitial("default");
		}
	}
	

	void DisplayInterstitial()
	{
		if(Chartboost.hasCachedInterstitial("default"))
		{
			Chartboost.showInterstitial("default");
		}
	}
}
