/*
 * Exercises the main menu level: the first-run defaults written to PlayerPrefs, the music and
 * sound switches and their persistence across restarts, the settings and quit panels, the store
 * links and starting play. Ads are detected through the console line the AdmobAd stub prints when
 * it shows a readied interstitial.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void FirstRunSeedsTheSaveAndALaterStartKeepsIt()
	{
		// AdmobAd is one shared static object, so this clears any ad left ready by an earlier test
		// before ads are counted.
		AdmobAd.Instance().ShowInterstitialAd();
		string output = Run("frames 1");
		Assert.Contains("[analytics] screen MainMenu", output);
		// The first run stores sound and music on, 0 dollars, a play count of 1 and task 1.
		Assert.Equal(new[] { 1, 1, 0, 1, 1 }, new[] { "BtnSound", "BGMusic", "Dollars", "PlayCount", "Task" }.Select(PlayerPrefs.GetInt));
		Assert.Equal("0", Text("DollarsText"));
		Assert.Contains("[ad] interstitial", Run("click Setting_Fnc"));

		PlayerPrefs.SetInt("Dollars", 300);
		PlayerPrefs.SetInt("Task", 4);
		// Playing and returning raises no play count and keeps the saved task and balance.
		Run("click Start_GamePlay_Fnc", "frames 1", "click MainMenu_Fnc", "frames 1");
		Assert.Equal("300", Text("DollarsText"));
		Assert.Equal(new[] { 1, 4 }, new[] { "PlayCount", "Task" }.Select(PlayerPrefs.GetInt));
	}

	[Theory]
	[InlineData("Music", "BGMusic")]
	[InlineData("Sound", "BtnSound")]
	public void OnButtonSwitchesOffOffButtonSwitchesOnAndTheNextStartShowsIt(string name, string key)
	{
		Run("frames 1");
		Assert.Contains("[ad] interstitial", Run("click " + name + "ON_Fnc"));
		for (int start = 0; start < 2; start++)
		{
			Assert.Equal(0, PlayerPrefs.GetInt(key));
			Assert.Equal(new[] { false, false, true }, new[] { name, name + "ON", name + "OFF" }.Select(Active));
			// Program.Begin rebuilds the menu from scratch, so only the prefs file carries the
			// switch into the new start.
			Program.Begin();
			Run("frames 1");
		}
		Run("click " + name + "OFF_Fnc");
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal(new[] { true, true, false }, new[] { name, name + "ON", name + "OFF" }.Select(Active));
	}

	[Fact]
	public void SettingsShowInsteadOfTheMainPanelUntilBack()
	{
		Run("frames 1", "click Setting_Fnc");
		Assert.True(Active("SettingPanel"));
		Assert.False(Active("MainPanel"));
		Run("click BackfromSetting_Fnc");
		Assert.False(Active("SettingPanel"));
		Assert.True(Active("MainPanel"));
	}

	[Fact]
	public void BackKeyAsksToQuitFromTheMainPanelOnly()
	{
		// Escape held while settings are open does nothing. Once the main panel is back, the
		// still-held key opens the quit panel.
		Run("frames 1", "click Setting_Fnc", "press Escape", "frames 1");
		Assert.False(Active("QuitPanel"));
		Run("click BackfromSetting_Fnc", "frames 1");
		Assert.True(Active("QuitPanel"));
		Assert.False(Active("MainPanel"));
		Run("release Escape", "click No_Fnc", "frames 1");
		Assert.False(Active("QuitPanel"));
		Assert.True(Active("MainPanel"));

		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader("frames 1\nclick Yes_Fnc\nshow\n"));
		// Main stops reading once Yes_Fnc sets Engine.Quit, so the queued show never runs and the
		// output ends with [quit].
		Program.Main();
		Assert.EndsWith("[quit]" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void EachStoreButtonOpensItsOwnPage()
	{
		Run("frames 1");
		string[] pages = new[] { "RateUs_Fnc", "Extreme_Fnc", "Lone_Fnc", "Bottle_Fnc", "MoreGames" }.Select(button => Run("click " + button)).ToArray();
		Assert.All(pages, page => Assert.StartsWith("[url] https://", page));
		// Five buttons must open five different URLs.
		Assert.Equal(5, pages.Distinct().Count());
	}

	[Fact]
	public void PlayShowsLoadingAndOpensTheCityAtTheFirstTask()
	{
		Run("frames 1");
		GameObject loading = Find("LoadingText");
		Run("click Start_GamePlay_Fnc", "frames 1");
		// The loading object was found before the level change and stays reachable even though
		// Load clears Engine.Objects.
		Assert.True(loading.activeSelf);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(new[] { "Ware_1" }, ActiveMarkers());
	}
}
