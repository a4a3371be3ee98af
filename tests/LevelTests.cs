/*
 * Level tests drive a running level through typed commands. They check state, animator flags and
 * the printed log for pausing, cover movement, weapon choice, game over, level completion, the
 * rate prompt, saved progress, screenshots, the frame-time label, bullet removal and the enemy
 * count. Each test starts from the menu with fresh PlayerPrefs and the statics that Play resets,
 * so values a test relies on, such as a finished tutorial or a saved weapon number, are set before
 * Start. Many checks only pass after "wait" commands, because panels, sounds and ads appear after
 * delays.
 */
using System.Linq;
using System.Text.RegularExpressions;
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Reads the game object name of the weapon the player's motor holds, so weapon checks compare
	/// names such as "Rifle" and "Pistol".
	/// </summary>
	static string Gun => Find("Player").GetComponent<CharacterMotor>().Gun.gameObject.name;

	static float Speed(string name) => Find(name).GetComponent<Animator>().speed;

	[Fact]
	public void Pause_menu_stops_the_characters_and_leaves_the_level()
	{
		// Without this flag, selecting a level loads scene 16 instead, as MenuTests shows.
		PlayerPrefs.SetInt("isTutorialCompleted", 1);
		Start("Menu.SelectLevel 3", "enter Player Cover1");
		UnityEngine.Object.Destroy(Find("Enemy2"));
		Run("Manager.PauseButton");
		Assert.True(PauseGame.isPause && Shown("PauseCanvas"));
		Assert.False(Shown("ControlCanvas"));
		// Adding the two animator speeds lets one comparison cover both the player and the
		// remaining enemy.
		Assert.Equal(0, Speed("Player") + Speed("Enemy1"));
		Run("Manager.ResumeButton");
		Assert.True(Shown("ControlCanvas"));
		Assert.False(PauseGame.isPause || Shown("PauseCanvas"));
		Assert.Equal(2, Speed("Player") + Speed("Enemy1"));
		// Restart logs a Retry event and then a new Start event for the same mission, and stays on
		// scene 3.
		var log = Run("Manager.Restart");
		Assert.Contains("analytics: Mission Status 03 | Retry | status | 1", log);
		Assert.Contains("analytics: Mission Status 03 | Start | status | 1", log);
		Assert.Equal(3, Scene);
		Run("Manager.LoadLevel1");
		Assert.Equal(1, Scene);
		Run("Manager.PauseButton", "Manager.LoadMainmenu");
		Assert.Equal(0, Scene);
		Assert.True(Shown("Part0Levels"));
		Run("Menu.Tutorial");
		Assert.False(PauseGame.isPause);
		// The tutorial pause sets the pause flag and stops the animators, but unlike the level
		// pause it leaves the pause canvas hidden.
		Run("Manager.PauseTutorial");
		Assert.True(PauseGame.isPause);
		Assert.False(Shown("PauseCanvas"));
		Assert.Equal(0, Speed("Player") + Speed("Enemy2"));
		Run("Manager.ResumeTutorial");
		Assert.False(PauseGame.isPause);
		Assert.Equal(2, Speed("Player") + Speed("Enemy2"));
	}

	[Fact]
	public void Double_tap_runs_to_cover_and_entering_it_arms_the_player()
	{
		// A single tap leaves the Run flag off, and only the second tap at the same point starts
		// the run.
		Start("Menu.LoadLevel 2", "tap 2 1");
		Assert.False(Flag("Player", "Run"));
		Run("tap 2 1");
		Assert.True(Flag("Player", "Run"));
		Run("wait 5");
		Assert.False(Flag("Player", "Run"));
		// After five seconds the run has ended at this exact position.
		Assert.Equal(new Vector3(2, 0, 4), Find("Player").transform.position);
		Run("enter Player Cover1");
		Assert.True(Shown("ControlCanvas"));
		// Entering a cover untags it and equips the saved weapon. Play sets that weapon number to
		// 1, which gives the rifle.
		Assert.Equal("Untagged", Find("Cover1").tag);
		Assert.Equal("Rifle", Gun);
		Run("Player.ChangeWeapon");
		Assert.Equal("Pistol", Gun);
		// After the change, the switch button shows the sprite of the weapon not held.
		Assert.Equal("rifle", Find("SwitchButton").GetComponent<Image>().sprite.name);
		Run("Player.Vault", "Manager.AimMode");
		Assert.True(Flag("Player", "IsVault"));
		Assert.False(ControllsHandler.isAiming);
		// These statics are set by hand before the double tap, which then sets MovingInCover and
		// an agent speed of 1.5.
		MovementList.isAiming = false;
		MobileController.isShooting = true;
		Run("tap 6 1", "tap 6 1", "wait 0.1");
		Assert.True(Flag("Player", "MovingInCover"));
		Assert.Equal(1.5f, Find("Player").GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
	}

	[Fact]
	public void Only_the_first_cover_equips_the_saved_gun_and_the_tutorial_saves_no_choice()
	{
		// Overrides Play's default of 1, so the first cover equips the pistol.
		MovementList.permanentWeaponNo = 0;
		Start("Menu.LoadLevel 2", "enter Player Cover1");
		Assert.Equal("Pistol", Gun);
		// After the weapon change, the second cover keeps the rifle, the double tap starts no run,
		// and the weapon number is saved as 1.
		Run("Player.ChangeWeapon", "enter Player Cover2", "tap 9 9", "tap 9 9");
		Assert.Equal("Rifle", Gun);
		Assert.False(Flag("Player", "Run"));
		Assert.Equal(1, MovementList.permanentWeaponNo);
		// Scene 16 is the tutorial, and a weapon change there leaves the saved number at 1.
		Run("Manager.LoadMainmenu", "Menu.LoadLevel 16", "Tutorial.StartTutorial", "enter Player Cover1", "Player.ChangeWeapon");
		Assert.Equal("Pistol", Gun);
		Assert.Equal(1, MovementList.permanentWeaponNo);
	}

	[Fact]
	public void Game_over_sounds_then_shows_the_panel_then_an_ad_but_not_after_a_completed_level()
	{
		PlayerPrefs.SetInt("isTutorialCompleted", 1);
		// At 0.5 s the game-over sound has played but the panel is hidden. By 1.5 s the panel and
		// the Fail event appear with no ad, and the ad follows within another second.
		var log = Start("Menu.SelectLevel 7", "Manager.activateGameoverPanel", "wait 0.5");
		Assert.Contains("sound: Gameover", log);
		Assert.False(Shown("GameoverPanel"));
		log = Run("wait 1");
		Assert.True(Shown("GameoverPanel"));
		Assert.Contains("analytics: Mission Status 07 | Fail - Dead | status | 1", log);
		Assert.DoesNotContain("ad:", log);
		Assert.Contains("ad: shown", Run("wait 1"));
		// Once the level is complete, a later game over prints no Fail event and shows no panel,
		// even after three seconds.
		Run("Manager.Restart", "Manager.ActivateLevelCompletePanel");
		Assert.DoesNotContain("Fail", Run("Manager.activateGameoverPanel", "wait 3"));
		Assert.False(Shown("GameoverPanel"));
	}

	[Fact]
	public void Level_complete_fades_the_music_saves_progress_then_shows_the_panel_and_an_ad()
	{
		PlayerPrefs.SetInt("isTutorialCompleted", 1);
		// By 2.5 s the sound has played, the music has stopped and 3 is saved as LevelState, yet
		// the panel stays hidden until the next 1.5 s.
		var log = Start("Menu.SelectLevel 3", "Manager.ActivateLevelCompletePanel", "wait 2.5");
		Assert.Contains("sound: LevelComplete", log);
		Assert.Contains("music: stops", log);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelState"));
		Assert.False(Shown("CompletePanel"));
		log = Run("wait 1.5");
		Assert.True(Shown("CompletePanel"));
		Assert.False(Shown("ControlCanvas") || Shown("RateItPanel"));
		Assert.Contains("ad: shown", log);
		Assert.Contains("analytics: Mission Status 03 | Pass | status | 1", log);
		log = Run("Manager.LoadNextLevel");
		// Contains is case-sensitive, so these must match the lowercase "next" and "start"
		// exactly, unlike the "Start" logged by level selection.
		Assert.Contains("analytics: Mission Status 03 | next | status | 1", log);
		Assert.Contains("analytics: Mission Status 04 | start | status | 1", log);
		Assert.Equal(4, Scene);
	}

	[Fact]
	public void Rate_prompt_comes_on_the_third_counted_completion_and_RateLater_puts_it_off()
	{
		PlayerPrefs.SetInt("sessionNo", 1);
		Start("Menu.LoadLevel 1");
		// Each of the first two completions ends with Restart, so level 1 is completed three times
		// in one run.
		for (int i = 0; i < 2; i++)
			Assert.Contains("ad: shown", Run("Manager.ActivateLevelCompletePanel", "wait 4", "Manager.Restart"));
		// The third completion reaches the target of 3 set by Play, and the rate panel shows in
		// place of the ad.
		Assert.DoesNotContain("ad:", Run("Manager.ActivateLevelCompletePanel", "wait 4"));
		Assert.True(Shown("RateItPanel"));
		Run("pointer RateLaterButton");
		Assert.False(Shown("RateItPanel"));
		// Rate later raises the target from 3 to 5.
		Assert.Equal(5, Mainmenu.rateTargetAttempt);
		Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.game&hl=en", Run("pointer RateUsButton"));
		// Rate us prints the store address and records isRated as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("isRated"));
	}

	[Fact]
	public void Progress_only_rises_and_stops_at_14_and_the_last_scenes_lead_to_the_menu_and_the_tutorial()
	{
		// Starting progress is 5, and completing level 3 and then level 15 both leave it at 5.
		PlayerPrefs.SetInt("LevelState", 5);
		Start("Menu.LoadLevel 3", "Manager.ActivateLevelCompletePanel", "Manager.LoadLevel1", "Manager.LoadMainmenu");
		Assert.Equal(5, PlayerPrefs.GetInt("LevelState"));
		// From scene 15, the next-level button logs the next event but no start event, and it
		// returns to the menu, scene 0.
		var log = Run("Menu.LoadLevel 15", "Manager.ActivateLevelCompletePanel", "Manager.LoadNextLevel");
		Assert.Equal(5, PlayerPrefs.GetInt("LevelState"));
		Assert.Contains("analytics: Mission Status 15 | next | status | 1", log);
		Assert.DoesNotContain("| start |", log);
		Assert.Equal(0, Scene);
		// From the tutorial, the next-level button loads scene 16 again.
		Run("Menu.Tutorial", "Manager.LoadNextLevel");
		Assert.Equal(16, Scene);
	}

	[Fact]
	public void Screenshots_are_numbered_on_and_force_time_scale_and_canvas()
	{
		// Time scale is forced to 0 before the key presses, so the check that follows shows the
		// screenshot key sets it back to 1.
		Start("Menu.LoadLevel 1", "Screenshots.SetActive true");
		Time.timeScale = 0;
		// The pattern captures the number in each screenshot file name. Two presses must give two
		// consecutive numbers, for example 7 and 8.
		var shots = Regex.Matches(Run("key P", "key P"), @"screenshot: F:\\(\d+)\.png x3").Select(m => int.Parse(m.Groups[1].Value)).ToList();
		Assert.Equal(2, shots.Count);
		Assert.Equal(shots[0] + 1, shots[1]);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("ControlCanvas"));
	}

	[Fact]
	public void FPS_label_shows_the_smoothed_frame_time_and_rate()
	{
		Start("Menu.LoadLevel 1", "wait 2");
		// The label pairs 20.0 ms per frame with 1000 / 20 = 50 frames per second.
		Assert.Equal("20.0 ms (50 fps)", Engine.labels.Single());
	}

	[Fact]
	public void Bullet_catcher_removes_bullets_only()
	{
		// The player and then a bullet enter the catcher. The player stays shown, and no live
		// object named Bullet remains.
		Start("Menu.LoadLevel 1", "enter BulletCatcher Player", "enter BulletCatcher Bullet");
		Assert.True(Shown("Player"));
		Assert.DoesNotContain(GameObject.all, g => g.name == "Bullet" && !g.Gone);
	}

	[Fact]
	public void Enemy_count_is_set_as_the_level_starts()
	{
		// The count is cleared first, so the value 2 can only come from starting level 1.
		TotalEnemies.currentEnemies = 0;
		Start("Menu.LoadLevel 1");
		Assert.Equal(2, TotalEnemies.currentEnemies);
	}
}
