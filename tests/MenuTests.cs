/*
 * Menu tests start from the main menu with fresh PlayerPrefs. They check which panels show after
 * each button, what the sound and music switches print, how level buttons unlock from saved
 * progress, when a chosen level runs as the tutorial instead, the store links, the exit dialog,
 * and the upgrade shop's prices and points. A later Start in the same test restarts from the menu
 * but keeps the PlayerPrefs file, which is how saved values are checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Menu_starts_on_the_main_panel_and_switches_panels()
	{
		Start();
		Assert.True(Shown("MainmenuPanel") && Shown("SoundOn") && Shown("MusicOn") && Shown("DontDestroy"));
		Assert.False(Shown("SoundOff") || Shown("MusicOff") || Shown("Part0Levels") || Shown("Part1Levels"));
		Run("Menu.LoadLevelSelection");
		Assert.True(Shown("LevelSelectPanel"));
		Assert.False(Shown("MainmenuPanel"));
		Run("Menu.characterSelectionPanel");
		// The character selection panel also hides DontDestroy, which Escape on the exit panel
		// brings back.
		Assert.False(Shown("LevelSelectPanel") || Shown("DontDestroy"));
		Run("Menu.ExitGame");
		Assert.True(Shown("ExitPanel"));
		Run("key Escape");
		Assert.True(Shown("MainmenuPanel") && Shown("DontDestroy"));
		Assert.False(Shown("ExitPanel"));
	}

	[Fact]
	public void Sound_and_music_switches_follow_their_flags()
	{
		Start();
		// With sound off, rateIt prints no sound line, and turning sound back on prints "sound:
		// On".
		var silent = Run("Menu.Sound", "Menu.rateIt");
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("SoundOn"));
		Assert.DoesNotContain("sound:", silent);
		Assert.Contains("sound: On", Run("Menu.Sound"));
		Assert.Contains("music: stops", Run("Menu.Music"));
		Assert.True(Shown("MusicOff"));
		// Loading scene 0 while music is off must not start the music, and the off switch stays
		// shown.
		Assert.DoesNotContain("music: plays", Run("Menu.LoadLevel 0"));
		Assert.True(Shown("MusicOff"));
		Assert.Contains("music: plays MainmenuMusic", Run("Menu.Music"));
	}

	[Fact]
	public void Level_select_pages_and_locks_follow_LevelState()
	{
		// With no saved progress, only Level1 is open.
		Start("Menu.LoadLevelSelection", "Part0Levels.SetActive true");
		Assert.True(Open("Level1"));
		Assert.False(Open("Level2"));
		PlayerPrefs.SetInt("isTutorialCompleted", 1);
		PlayerPrefs.SetInt("LevelState", 10);
		Start("Menu.LoadLevelSelection", "Part0Levels.SetActive true");
		// A LevelState of 10 opens buttons up to Level11, one past the saved value, and keeps
		// Level12 onward locked.
		Assert.True(Open("Level1") && Open("Level2") && Open("Level11"));
		Assert.False(Open("Level12") || Open("Level15"));
		Run("Menu.NextLevelCanvas");
		Assert.True(Shown("Part1Levels"));
		Assert.False(Shown("Part0Levels"));
		Run("Menu.PreviousLevelCanvas");
		Assert.True(Shown("Part0Levels"));
		// Going back to the menu from a level reopens the level page last shown, Part1Levels,
		// instead of the main panel.
		Run("Menu.SelectLevel 4", "Manager.LoadMainmenu");
		Assert.Equal(0, Scene);
		Assert.True(Shown("Part1Levels") && Shown("DontDestroy"));
		Assert.False(Shown("MainmenuPanel") || Shown("Part0Levels"));
	}

	[Fact]
	public void A_level_starts_as_the_tutorial_until_the_tutorial_is_done()
	{
		// The Start event is logged for mission 07 even though scene 16 loads while the tutorial
		// is unfinished.
		Assert.Contains("analytics: Mission Status 07 | Start | status | 1", Start("Menu.SelectLevel 7"));
		Assert.Equal(16, Scene);
		PlayerPrefs.SetInt("isTutorialCompleted", 1);
		Assert.Contains("analytics: Mission Status 12 | Start | status | 1", Start("Menu.SelectLevel 12"));
		Assert.Equal(12, Scene);
		Assert.False(Shown("DontDestroy"));
		Start("Menu.Tutorial");
		Assert.Equal(16, Scene);
		Start("Menu.LoadLevel 5");
		Assert.Equal(5, Scene);
	}

	[Fact]
	public void Rate_and_more_games_open_the_store()
	{
		var log = Start("Menu.rateIt", "Menu.MoreGames");
		Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.game&hl=en", log);
		Assert.Contains("url: https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en", log);
	}

	[Fact]
	public void Exit_dialog_freezes_time_No_brings_back_the_hidden_panel_and_Yes_quits()
	{
		Start("Menu.ExitPanel");
		// The exit dialog sets time scale to 0 and hides the menu. No restores time and whichever
		// panel the dialog hid.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Shown("MainmenuPanel") || Shown("DontDestroy"));
		Run("Menu.NoFunction");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("MainmenuPanel") && Shown("DontDestroy"));
		Assert.False(Shown("ExitPanel"));
		Run("Menu.LoadLevelSelection", "Menu.ExitPanel", "Menu.NoFunction");
		Assert.True(Shown("LevelSelectPanel"));
		Assert.False(Shown("MainmenuPanel"));
		Assert.Contains("quit", Run("Menu.ExitPanel", "Menu.YesFunction"));
		// After quitting, sessionNo reads 1, starting from the empty PlayerPrefs file each test
		// gets.
		Assert.Equal(1, PlayerPrefs.GetInt("sessionNo"));
	}

	[Fact]
	public void Five_purchases_of_an_upgrade_charge_its_five_prices_once_each_and_the_sixth_is_refused()
	{
		Start("UpgradesPanel.SetActive true");
		// Points start at 9000. Five pistol fire-rate purchases leave 4700, so the five prices add
		// up to 4300, the first being 200. After that the price text is empty, the bar shows
		// fill5, and a sixth purchase charges nothing.
		Assert.Equal("available   points  : 9000", Text("PointsText"));
		Assert.Equal("200", Text("PistolFireRatePrice"));
		Run(Enumerable.Repeat("UpgradesPanel.PurchaseUpgrade 1", 5).ToArray());
		Assert.Equal(4700, PlayerPrefs.GetInt("totalPlayersPoint"));
		Assert.Equal("", Text("PistolFireRatePrice"));
		Assert.Equal("fill5", Find("PistolFireRateBar").GetComponent<Image>().sprite.name);
		Run("UpgradesPanel.PurchaseUpgrade 1");
		Assert.Equal(4700, PlayerPrefs.GetInt("totalPlayersPoint"));
		// The damage purchase made in one start shows up in the next. 4700 − 4400 = 300 was
		// charged, and the next damage price reads 500.
		Start("UpgradesPanel.SetActive true", "UpgradesPanel.PurchaseUpgrade 2");
		Start("UpgradesPanel.SetActive true");
		Assert.Equal("available   points  : 4400", Text("PointsText"));
		Assert.Equal("500", Text("PistolDamagePrice"));
	}

	[Fact]
	public void Shop_switches_weapons_and_refuses_a_price_the_points_only_equal()
	{
		Start("UpgradesPanel.SetActive true", "UpgradesPanel.nextWeapon", "UpgradesPanel.nextWeapon");
		Assert.True(Shown("RiflePanel"));
		Assert.False(Shown("PistolPanel"));
		Run(Enumerable.Repeat("UpgradesPanel.PurchaseUpgrade 2", 5).Append("UpgradesPanel.PurchaseUpgrade 1").ToArray());
		// After five rifle damage purchases its price text is empty, and the fire-rate price then
		// reads 400.
		Assert.Equal("", Text("RifleDamagePrice"));
		Assert.Equal("400", Text("RifleFireRatePrice"));
		Run("UpgradesPanel.previousWeapon", "UpgradesPanel.previousWeapon");
		Assert.True(Shown("PistolPanel"));
		// Four pistol damage purchases leave exactly 200 points, equal to the first fire-rate
		// price. That purchase is refused, so its status stays 0.
		Run(Enumerable.Repeat("UpgradesPanel.PurchaseUpgrade 2", 4).Append("UpgradesPanel.PurchaseUpgrade 1").ToArray());
		Assert.Equal("available   points  : 200", Text("PointsText"));
		Assert.Equal(0, PlayerPrefs.GetInt("pistolFireRateStatus"));
	}
}
