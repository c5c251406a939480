/*
 * Drives the main menu through the host's commands and checks the printed output, which panels are
 * shown, the audio and steering settings, scene loads and quitting. Each test starts a fresh
 * launch through Play.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Reports whether each named object is active, in the order given, so a panel state compares
	/// as one array.
	/// </summary>
	static bool[] Shown(params string[] names) { return names.Select(n => Play.Find(n).activeSelf).ToArray(); }

	[Fact]
	public void TheHostStartsInTheMenuAndReportsWhatItCannotDo()
	{
		var play = new Play("show");
		Assert.Contains("Scene 0 Menu", play.News());
		// "UiManager.Play" fails without an argument because it takes one. The menu has no car, so
		// "enter Finish" says so, and "Shift" is not a KeyCode.
		play.Run("jump", "click Nobody.Play", "click UiManager.Fly", "click UiManager.Play", "enter Finish", "hold Shift 1");
		Assert.Equal(new[] { "Unknown command: jump", "No script Nobody in this scene", "No button UiManager.Fly",
			"No button UiManager.Play", "No car in this scene", "Unknown key: Shift", "" }, play.News().Split(Environment.NewLine));
	}

	[Fact]
	public void TheMainMenuShowsABannerLogsItsScreenOpensPagesAndQuits()
	{
		var play = new Play();
		var start = play.News();
		Assert.Contains("Unity Ads: banner shown", start);
		Assert.Contains("Analytics: screen Main Menu", start);
		// "Nowhere" is not one of the scene names, so the load is refused with an error and the
		// menu, level 0, stays loaded.
		play.Run("click UiManager.RateUs", "click UiManager.OtherGame", "click UiManager.MoreGames", "click UiManager.Play Nowhere");
		var news = play.News();
		Assert.Equal(3, Regex.Matches(news, "Open URL: https://play.google.com/store/apps/").Count);
		Assert.Contains("Error: Scene 'Nowhere' couldn't be loaded", news);
		Assert.Equal(0, Application.loadedLevel);
		play.Run("click UiManager.Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheBackKeyShowsTheLoadedStartAppAdThenQuits()
	{
		var play = new Play();
		Assert.Contains("StartApp: ad loaded", play.News());
		play.Run("hold Escape 0.1", "wait 0.1");
		Assert.Contains("StartApp: back ad shown", play.News());
		Assert.False(Engine.quit);
		// No ad is loaded now, so this second back press quits the game.
		play.Run("hold Escape 0.1", "wait 0.1");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AudioSettingsTogglesTheSoundAndTheChoiceHoldsAfterALoad()
	{
		// Reloading the menu after the toggle checks that the choice survives a scene load.
		var play = new Play("click UiFunctions.AudioSettings", "click UiFunctions.StartLevel Menu");
		Assert.False(Play.Find("TickObject").activeSelf);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		play.Run("click UiFunctions.AudioSettings");
		Assert.True(Play.Find("TickObject").activeSelf);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
	}

	[Fact]
	public void SteerSettingsStepsThroughTheThreeControlsAndStartRestoresThem()
	{
		var play = new Play("click UiFunctions.SteerSettings");
		// One click moves the controls from buttons (0) to the accelerometer (1). "Butttons" is
		// the object's name as the scenes create it.
		Assert.Equal(new[] { false, true, false }, Shown("Butttons", "Accelorometer", "Steering"));
		Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
		// A second click selects the steering wheel (2). Reloading the menu shows that Start
		// applies the saved choice.
		play.Run("click UiFunctions.SteerSettings", "click UiFunctions.StartLevel Menu");
		Assert.Equal(2, PlayerPrefs.GetInt("controls"));
		Assert.Equal(new[] { false, false, true }, Shown("Butttons", "Accelorometer", "Steering"));
		Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
		// A third click wraps around to 0, back to the buttons.
		play.Run("click UiFunctions.SteerSettings");
		Assert.Equal(0, PlayerPrefs.GetInt("controls"));
		Assert.Equal(new[] { true, false, false }, Shown("Butttons", "Accelorometer", "Steering"));
		Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
	}

	[Fact]
	public void TheSettingsAndStorePanelsOpenAndCloseAndTheButtonsOpenPagesAndLevels()
	{
		var play = new Play("click UiFunctions.ShowSettings", "click UiFunctions.ShowStore");
		Assert.Equal(new[] { true, true }, Shown("settingBackground", "store"));
		// RateUs and MoreGames each print one "Open URL" line, giving the count of 2 below.
		play.Run("click UiFunctions.HideSettings", "click UiFunctions.HideStore", "click UiFunctions.RateUs", "click UiFunctions.MoreGames");
		Assert.Equal(new[] { false, false }, Shown("settingBackground", "store"));
		Assert.Equal(2, Regex.Matches(play.News(), "Open URL: ").Count);
		play.Run("click UiFunctions.StartLevel LevelSelection");
		Assert.Equal(2, Application.loadedLevel);
	}
}
