/*
 * Tests the Purchaser buttons against the Store stub, whose Pays flag decides whether the store
 * answers paid. Unpaid, each of the five products fails with PaymentDeclined and nothing is saved.
 * Paid, a coin pack adds its coins, and no-ads sets its flag and hides the Noads objects.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
	[Fact]
	public void EveryProductReachesTheStoreWhichAnswersUnpaid()
	{
		var play = new Play();
		Assert.Contains("OnInitialized: PASS", play.News());
		play.Run("click Purchaser.BuyNoAds", "click Purchaser.BuyOneDollor", "click Purchaser.BuyTwoDollor",
			"click Purchaser.BuyThreeDollor", "click Purchaser.BuyFourDollor");
		// Each of the five clicks must produce its own failure line.
		Assert.Equal(5, Regex.Matches(play.News(), "OnPurchaseFailed: FAIL. Product: '\\w+', PurchaseFailureReason: PaymentDeclined").Count);
		Assert.Empty(PlayerPrefs.values);
		Assert.Equal("", Play.Text("purchaseDone"));
	}

	[Theory]
	[InlineData("BuyOneDollor", 50000)]
	[InlineData("BuyTwoDollor", 100000)]
	[InlineData("BuyThreeDollor", 200000)]
	[InlineData("BuyFourDollor", 500000)]
	public void APaidCoinPackAddsItsCoins(string button, int coins)
	{
		var play = new Play();
		// Starting from 7 shows that a pack adds to the balance and does not replace it, for
		// example 7 + 50000 = 50007.
		PlayerPrefs.SetInt("CoinsEarned", 7);
		Store.Pays = true;
		play.Run("click Purchaser." + button);
		Assert.Equal(coins + 7, PlayerPrefs.GetInt("CoinsEarned"));
		Assert.Equal("Purchase completed :-)", Play.Text("purchaseDone"));
	}

	[Fact]
	public void APaidNoAdsPurchaseRemovesTheAds()
	{
		var play = new Play();
		Store.Pays = true;
		play.Run("click Purchaser.BuyNoAds");
		var purchaser = Play.Script<Purchaser>();
		Assert.Equal(1, PlayerPrefs.GetInt("AdsRemovel"));
		// Both Noads objects, reached through the purchaser's VSS and LSS members, must be hidden.
		Assert.False(purchaser.VSS.Noads.activeSelf);
		Assert.False(purchaser.LSS.Noads.activeSelf);
		Assert.Equal("Purchase completed :-)", Play.Text("purchaseDone"));
	}
}
