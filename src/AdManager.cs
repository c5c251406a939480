using UnityEngine;
using UnityEngine.Advertisements;
using StartApp;

/// <summary>
/// Shows the game's ads through Unity Ads and StartApp. One AdManager lives for the whole run: it
/// is made by Instance on first use and kept across scene loads. Once PlayerPrefs "AdsRemovel" is 1
/// (the no-ads purchase) no ad of any kind is shown.
/// </summary>
public class AdManager : MonoBehaviour {

	private static AdManager instance;

	public static AdManager Instance
	{
		get
		{
			if(instance==null)
			{
				instance=new GameObject("AdManager").AddComponent<AdManager>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	bool AdsRemoved()
	{
		return PlayerPrefs.GetInt("AdsRemovel")==1;
	}

	public void ShowBanner()
	{
		if(!AdsRemoved())
			Advertisement.Banner.Show();
	}

	public void BannerStartApp()
	{
		if(!AdsRemoved())
			StartAppWrapper.addBanner();
	}

	public void ShowInterstitail()
	{
		if(!AdsRemoved())
			Advertisement.Show("interstitial");
	}

	public void InterStartApp()
	{
		if(!AdsRemoved())
			StartAppWrapper.showAd();
	}

	public void ShowUnityAds()
	{
		if(!AdsRemoved())
			Advertisement.Show();
	}
}
