using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// The lap triggers in the order a lap needs: both subpoints, then the finish line.
	/// </summary>
	const string Lap = "enter SubPoint|enter SubPoint2|enter Finish";

	[Fact]
	public void ALapCountsOnlyThroughBothSubPointsAndTheLevelSetsLapsAndTimeLimit()
	{
		var play = new Play();
		PlayerPrefs.SetInt("SelectedLevel", 4);
		play.Run("click UiManager.Play Level5");
		Assert.Equal("Lap: 1/2", Play.Text("LapNoTxt"));
		Assert.Equal(620, LapManager.MaxFinishTime);
		// Each of these sequences misses a subpoint, so neither finish counts as a lap.
		play.Run("enter SubPoint2", "enter Finish", "enter SubPoint", "enter Finish");
		Assert.Equal("Lap: 1/2", Play.Text("LapNoTxt"));
		play.Run(Lap.Split('|'));
		Assert.Equal("Lap: 2/2", Play.Text("LapNoTxt"));
		// Only the first of two laps is done, so the race camera is still on.
		Assert.True(Play.Find("RccCamera").activeSelf);

		// Race makes a fresh launch without setting SelectedLevel, so Level1 comes up with its own
		// lap count and time limit.
		Play.Race();
		Assert.Equal("Lap: 1/1", Play.Text("LapNoTxt"));
		Assert.Equal(400, LapManager.MaxFinishTime);
	}

	[Theory]
	[InlineData(50, "", 400)]
	[InlineData(125, "x2", 3000)]
	[InlineData(250, "x3", 8000)]
	[InlineData(375, "x3", 9000)]
	[InlineData(500, "x4", 16000)]
	[InlineData(625, "x5", 25000)]
	public void ADriftBanksItsPointsWithTheMultiplierOfItsBand(int frames, string multiplier, int banked)
	{
		// The hold is given in seconds as frames/60. For example, 125 frames is 2.0833… s, which
		// Frames rounds back to exactly 125 frames.
		var play = Play.Race("wait 0.5", "hold Space " + (frames / 60.0).ToString(CultureInfo.InvariantCulture));
		// This asserts 8 points per held frame, for example 125 frames shows "+1000".
		Assert.Equal("+" + frames * 8, Play.Text("TempDriftCounterTxt"));
		Assert.Equal(multiplier, Play.Text("Xstate"));
		play.Run("wait 1");
		Assert.Equal("Drift: " + banked, Play.Text("DriftCounterTxt"));
	}

	[Fact]
	public void ACollisionSpoilsOnlyADriftThatIsShowing()
	{
		// Space is not held, so the drift text is off and the collision changes nothing.
		var play = Play.Race("hit");
		Assert.False(CollisionDetection.NoDrifting);
		// NowShowDriftingText was set during the hold's last frame. "hit" sends the collision
		// before the next Update clears it, so the drift counts as showing.
		play.Run("hold Space 2", "hit");
		Assert.True(CollisionDetection.NoDrifting);
		Assert.Equal(Color.red, Play.Find("TempDriftCounterTxt").GetComponent<UnityEngine.UI.Text>().color);
		play.Run("wait 1");
		// The spoiled drift banks nothing.
		Assert.Equal("Drift: 0", Play.Text("DriftCounterTxt"));
		play.Run("hold Space 2", "wait 1");
		Assert.Equal("Drift: 2880", Play.Text("DriftCounterTxt"));
	}

	[Fact]
	public void TheFirstFinishRecordsItsTimeScoresAndPaysCoinsThenOpensTheResults()
	{
		// The wait of 3 seconds covers the level's countdown (its timer is set to 3 when the level
		// is built) before the drift and the lap.
		var play = Play.Race("wait 3", "hold Space 2", "wait 1");
		play.Run(Lap.Split('|'));
		// The camera switches as soon as the finish is crossed, and the results panel opens only
		// after the wait of 2 seconds.
		Assert.False(Play.Find("RccCamera").activeSelf);
		Assert.True(Play.Find("MainCamera").activeSelf);
		Assert.False(Play.Find("LevelComplete").activeSelf);
		play.News();
		play.Run("wait 2");
		Assert.True(Play.Find("LevelComplete").activeSelf);
		Assert.Contains("Unity Ads: video ad shown", play.News());
		Assert.Equal(new[] { "2880", "120", "0", "0", "2880", "2880", "120" }, new[] { "LevDriftScore", "LevDriftCoins",
			"LevTimeScore", "LevTimeCoins", "LevTotalScore", "LevelBestScore", "LevCoinsEarned" }.Select(Play.Text));
		Assert.True(Play.Find("New").activeSelf);
		Assert.Matches(@"^\d\d : \d\d : \d\d$", Play.Text("LevFinishTime"));
		Assert.Equal("120", Play.Text("TotalCoinsEarnedTxt"));
		Assert.Equal(120, PlayerPrefs.GetInt("CoinsEarned"));
		Assert.Equal(2880, PlayerPrefs.GetInt("BestScoreLevel1"));
		Assert.Equal(6, PlayerPrefs.GetInt("BestFinishTimeLevel1"));
		// Escape after the finish leaves the coins at 120, so they are not paid a second time.
		play.Run("hold Escape 0.1");
		Assert.Equal(120, PlayerPrefs.GetInt("CoinsEarned"));
	}

	[Fact]
	public void ALaterFinishEarns5000AWholeSecondUnderTheBestAndAnOldBestScoreStands()
	{
		var play = new Play();
		// The prefs are set before the level loads. With a best time of 10 and a finish time of 3,
		// the 7 whole seconds under the best give 7 × 5000 = 35000.
		PlayerPrefs.SetInt("BestFinishTimeLevel1", 10);
		PlayerPrefs.SetInt("BestScoreLevel1", 1000000);
		play.Run(Play.ToLevel1);
		play.Run("wait 3");
		// No drift is made, so the whole score comes from time.
		play.Run(Lap.Split('|'));
		play.Run("wait 2");
		Assert.Equal(3, PlayerPrefs.GetInt("BestFinishTimeLevel1"));
		Assert.Equal(new[] { "35000", "1458", "35000", "1000000", "1458" }, new[] { "LevTimeScore", "LevTimeCoins",
			"LevTotalScore", "LevelBestScore", "LevCoinsEarned" }.Select(Play.Text));
		Assert.False(Play.Find("New").activeSelf);
		Assert.Equal(1458, PlayerPrefs.GetInt("CoinsEarned"));
		play.Run("click UiFunctions.Home");
		// Going home after the finish adds no more coins.
		Assert.Equal(1458, PlayerPrefs.GetInt("CoinsEarned"));
	}

	[Fact]
	public void EscapeBanksTheDriftCoinsAndLeavesForTheVehicleSelection()
	{
		// Escape during a race loads the vehicle selection (scene 1) and banks the 120 drift
		// coins.
		var play = Play.Race("wait 0.5", "hold Space 2", "wait 1", "hold Escape 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(120, PlayerPrefs.GetInt("CoinsEarned"));
		Assert.Equal("120", Play.Text("CoinsTxt"));
	}

	[Fact]
	public void PauseStopsGameTimeUntilResume()
	{
		// Pause sets timeScale to 0, which makes each frame's deltaTime 0, so game time and
		// TimeTxt stand still.
		var play = Play.Race("wait 1", "click UiFunctions.Pause");
		var shown = Play.Text("TimeTxt");
		play.Run("wait 1");
		Assert.Equal(shown, Play.Text("TimeTxt"));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Play.Find("RccCamera").activeSelf);
		Assert.True(Play.Find("Camera").activeSelf);
		Assert.True(RCC_Camera.IsPause);
		play.Run("click UiFunctions.Resume", "wait 1");
		Assert.NotEqual(shown, Play.Text("TimeTxt"));
		Assert.True(Play.Find("RccCamera").activeSelf);
		Assert.False(Play.Find("Camera").activeSelf);
		Assert.False(RCC_Camera.IsPause);
	}

	[Fact]
	public void RestartAndHomeGiveTheDriftCoins()
	{
		// Restart reloads Level1 (scene 3) with the drift counter at 0, after banking the coins.
		var play = Play.Race("wait 0.5", "hold Space 2", "wait 1", "click UiFunctions.Restart");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal("Drift: 0", Play.Text("DriftCounterTxt"));
		Assert.Equal(120, PlayerPrefs.GetInt("CoinsEarned"));
		play.Run("wait 0.5", "hold Space 2", "wait 1", "click UiFunctions.Home");
		Assert.Equal(1, Application.loadedLevel);
		// The two banked drifts add up to 120 + 120.
		Assert.Equal(240, PlayerPrefs.GetInt("CoinsEarned"));
	}

	[Fact]
	public void TheCountdownShowsItsCanvasWhenItsTimerRunsOut()
	{
		// 2.9 s is 174 frames, and the canvas is still hidden. 0.2 s more makes 186 frames in all,
		// past the countdown's timer of 3, and the canvas shows.
		var play = Play.Race("wait 2.9");
		Assert.False(Play.Find("Canvas").activeSelf);
		play.Run("wait 0.2");
		Assert.True(Play.Find("Canvas").activeSelf);
	}
}
