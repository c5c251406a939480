using UnityEngine;
using Xunit;

public class AdTests
{
	[Fact]
	public void AdManagerShowsEveryKindOfAdUntilAdsAreRemoved()
	{
		var play = new Play();
		// Clears the startup output, such as the menu's banner, so that only ShowAll's prints are
		// compared.
		play.News();
		string ShowAll()
		{
			AdManager.Instance.ShowBanner();
			AdManager.Instance.BannerStartApp();
			AdManager.Instance.ShowInterstitail();
			AdManager.Instance.InterStartApp();
			AdManager.Instance.ShowUnityAds();
			return play.News();
		}
		// The final empty entry comes from the newline that ends the last print.
		Assert.Equal(new[] { "Unity Ads: banner shown", "StartApp: banner shown", "Unity Ads: interstitial ad shown",
			"StartApp: interstitial shown", "Unity Ads: video ad shown", "" }, ShowAll().Split(System.Environment.NewLine));
		PlayerPrefs.SetInt("AdsRemovel", 1);
		Assert.Equal("", ShowAll());
	}

	[Theory]
	[InlineData("Menu", "AdObject")]
	[InlineData("VehicleSelection", "AdObject|Noads")]
	[InlineData("LevelSelection", "AdObject|Noads")]
	public void TheScreensHideTheirAdObjectsOnceAdsAreRemoved(string scene, string adObjects)
	{
		var play = new Play();
		PlayerPrefs.SetInt("AdsRemovel", 1);
		// StartLevel loads the named scene, and its objects are checked after that load.
		play.Run("click UiFunctions.StartLevel " + scene);
		foreach (var name in adObjects.Split('|'))
			Assert.False(Play.Find(name).activeSelf);
	}
}
