/*
 * Drives the vehicle and level selection screens through the Play harness with text commands and
 * checks the visible result. At stores a coin balance, opens a scene through UiManager.Play and
 * runs further commands; ActiveOf reports which numbered objects are shown. The tests cover
 * wrapping in both directions, prices, stat bars, lock pictures, buying at the exact price, the
 * store panel, the rating link, the escape key and the scene each selection loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests
{
	/// <summary>
	/// The balance is written before the scene is opened, so the screen starts with it; commands
	/// run in the order given.
	/// </summary>
	static Play At(string scene, int coins, params string[] commands)
	{
		var play = new Play();
		PlayerPrefs.SetInt("CoinsEarned", coins);
		play.Run("click UiManager.Play " + scene);
		play.Run(commands);
		return play;
	}

	/// <summary>
	/// Checks indices 0 to 8 as name plus index and returns the active ones in ascending order, or
	/// an empty array when none is shown.
	/// </summary>
	static int[] ActiveOf(string name) { return Enumerable.Range(0, 9).Where(i => Play.Find(name + i).activeSelf).ToArray(); }

	[Fact]
	public void TheCarsWrapBothWaysWithOneShownAndItsBarsAndPrice()
	{
		// Previous from the first car, index 0, wraps round to the last, index 8.
		var play = At("VehicleSelection", 0, "click VehicleSelectionScript.PreviousVehicle");
		Assert.Equal(new[] { 8 }, ActiveOf("Vehicle"));
		Assert.Equal("5,00,000", Play.Text("VehiclePrice"));
		// The bar sizes are compared in the order listed, for car 8.
		Assert.Equal(new[] { 0.75f, 1f, 1f, 0.75f }, new[] { "TopSpeedBar", "DriftBar", "AccelerationBar", "ControlBar" }
			.Select(n => Play.Find(n).GetComponent<Scrollbar>().size));
		Assert.True(Play.Find("BuyButton").activeSelf);
		// Two clicks of Next from index 8 go to 0 and then to 1, so the wrap also works forwards.
		play.Run("click VehicleSelectionScript.NextVehicle", "click VehicleSelectionScript.NextVehicle");
		Assert.Equal(new[] { 1 }, ActiveOf("Vehicle"));
		Assert.Equal("40,000", Play.Text("BuyVehiclePrice"));
		Assert.True(Play.Find("SelectBtnPanel").activeSelf);
	}

	[Theory]
	[InlineData("VehicleSelection", 2, "IsVehicle3Bought?", 50000, "50,000")]
	[InlineData("LevelSelection", 3, "IsLevel4Bought?", 45000, "45,000")]
	public void ACarOrLevelIsBoughtWithExactlyTheShownPriceButNotWithLess(string scene, int next, string key, int price, string shown)
	{
		// The same purchase runs one coin short and then with exactly enough, for example 49999
		// and then 50000.
		foreach (var coins in new[] { price - 1, price })
		{
			bool bought = coins == price;
			// Each Next click from index 0 moves one step, so two clicks reach the third car,
			// which is why the key says 3. The level screen uses the same method names.
			var play = At(scene, coins, Enumerable.Repeat("click " + scene + "Script.NextVehicle", next).ToArray());
			Assert.Equal(shown, Play.Text("VehiclePrice"));
			Assert.Equal(shown, Play.Text("BuyVehiclePrice"));
			play.Run("click " + scene + "Script.BuyVehicle");
			// A purchase made with exactly the price leaves 0 coins. A refused one leaves the
			// balance as it was.
			Assert.Equal(bought ? 0 : coins, PlayerPrefs.GetInt("CoinsEarned"));
			Assert.Equal((bought ? 0 : coins).ToString(), Play.Text("CoinsTxt"));
			Assert.Equal(bought ? 1 : 0, PlayerPrefs.GetInt(key));
			Assert.Equal(!bought, Play.Find("NotEnoughMoney").activeSelf);
			Assert.Equal(bought, Play.Find("SelectBtnPanel").activeSelf);
		}
	}

	[Fact]
	public void TheVehicleScreenSelectsACarOpensTheStoreAndThePage()
	{
		var play = At("VehicleSelection", 0, "click VehicleSelectionScript.Store");
		Assert.True(Play.Find("storePic1").activeSelf);
		play.Run("click VehicleSelectionScript.StoreCancel", "click VehicleSelectionScript.RateUs");
		Assert.False(Play.Find("storePic1").activeSelf);
		// The only sign of RateUs is this news entry.
		Assert.Contains("Open URL: ", play.News());
		play.Run("click VehicleSelectionScript.NextVehicle", "click VehicleSelectionScript.SelectVehicle");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicle"));
		// Selecting car index 1 stores it and loads scene 2.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TheLevelsWrapBothWaysFlashingTheChosenOneAndShowLocks()
	{
		var play = At("LevelSelection", 0, "click LevelSelectionScript.PreviousVehicle");
		var image = Play.Find("LevelImages8").GetComponent<Image>();
		Assert.Equal(new[] { 8 }, ActiveOf("LevelImages"));
		// The chosen level image starts blue and has turned white after the 1.6 second wait.
		Assert.Equal(Color.blue, image.color);
		Assert.Equal(new[] { 8 }, ActiveOf("pic"));
		Assert.Equal("1,50,000", Play.Text("VehiclePrice"));
		Assert.True(Play.Find("BuyButton").activeSelf);
		play.Run("wait 1.6");
		Assert.Equal(Color.white, image.color);
		play.Run("click LevelSelectionScript.NextVehicle");
		Assert.Equal(Color.blue, Play.Find("LevelImages0").GetComponent<Image>().color);
		Assert.Equal(new[] { 0 }, ActiveOf("LevelImages"));
		// Level 8 shows its lock picture and level 0 shows none.
		Assert.Empty(ActiveOf("pic"));
		Assert.True(Play.Find("SelectBtnPanel").activeSelf);
	}

	[Fact]
	public void TheLevelScreenSelectsALevelOpensTheStoreAndGoesBackOnEscape()
	{
		var play = At("LevelSelection", 0, "click LevelSelectionScript.Store");
		Assert.True(Play.Find("storePic").activeSelf);
		play.Run("click LevelSelectionScript.StoreCancel");
		Assert.False(Play.Find("storePic").activeSelf);
		// Holding Escape for 0.1 seconds returns to scene 0, so the level screen is opened again
		// before a level is selected.
		play.Run("hold Escape 0.1");
		Assert.Equal(0, Application.loadedLevel);
		play.Run("click UiManager.Play LevelSelection", "click LevelSelectionScript.NextVehicle", "click LevelSelectionScript.SelectVehicle");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
		// Selecting level 1 loads scene 4, which shows a single lap.
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("Lap: 1/1", Play.Text("LapNoTxt"));
	}
}
