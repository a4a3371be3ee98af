using System.Collections.Generic;
using System.Linq;
using CoverShooter;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the engine's scene files would hold: each scene's objects, built in code when it loads,
/// with the names, components and inspector fields the scripts expect.
/// </summary>
public static class Scenes
{
	public const int Count = 17;
	const int CoverLayer = 8;

	/// <summary>A new start: the engine emptied, the build settings set, the menu loaded.</summary>
	public static void Start()
	{
		Engine.Reset();
		SceneManager.sceneLoaded -= Build;
		SceneManager.sceneLoaded += Build;
		SceneManager.sceneCountInBuildSettings = Count;
		SceneManager.LoadScene(0);
		Engine.Frame();
	}

	static void Build(Scene scene, LoadSceneMode mode)
	{
		if (scene.buildIndex == 0)
			Menu();
		else
			Level(scene.buildIndex == Count - 1);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject(name);
		if (parent != null)
			made.transform.parent = parent.transform;
		made.SetActive(active);
		return made;
	}

	static Text Label(string name, GameObject parent = null)
	{
		var text = Make(name, parent).AddComponent<Text>();
		text.text = name;
		return text;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static Sprite Picture(string name) => new Sprite { name = name };

	static void Sounds(GameObject owner)
	{
		owner.AddComponent<AudioSource>();
		var audio = owner.AddComponent<AudioManager>();
		audio.ButtonTap = Clip("ButtonTap");
		audio.On = Clip("On");
		audio.Off = Clip("Off");
		audio.Gameover = Clip("Gameover");
		audio.LevelComplete = Clip("LevelComplete");
	}

	static void Menu()
	{
		var menu = Make("Menu");
		var main = menu.AddComponent<Mainmenu>();
		Sounds(menu);
		var exit = menu.AddComponent<exitGame>();
		var unlocker = menu.AddComponent<LevelsUnlocker>();
		menu.AddComponent<TestLevels>();

		var music = Make("BG_Music");
		music.AddComponent<AudioSource>().clip = Clip("MainmenuMusic");
		main.BGMusicComponent = music.AddComponent<BGMusic>();
		main.BGMusicComponent.MainmenuMusic = music.GetComponent<AudioSource>().clip;

		main.MainmenuPanel = exit.mainmenu_canvas = Make("MainmenuPanel");
		main.LevelSelectPanel = exit.Levels_canvas = Make("LevelSelectPanel", active: false);
		main.upgradesPanel = Make("UpgradesPanel", active: false);
		main.ExitPanel = exit.gameExit_canvas = Make("ExitPanel", active: false);
		main.Part0Levels = Make("Part0Levels", active: false);
		main.Part1Levels = Make("Part1Levels", active: false);
		main.Part2Levels = Make("Part2Levels", active: false);
		main.Part3Levels = Make("Part3Levels", active: false);
		for (int i = 1; i <= 15; i++)
			unlocker.LevelList.Add(Make("Level" + i, i <= 8 ? main.Part0Levels : main.Part1Levels).AddComponent<Button>());
		main.SoundOn = Make("SoundOn");
		main.SoundOff = Make("SoundOff");
		main.MusicOn = Make("MusicOn");
		main.MusicOff = Make("MusicOff");
		Make("DontDestroy").AddComponent<DontDestroy>();
		Shop(main.upgradesPanel);
	}

	static void Shop(GameObject panel)
	{
		var shop = panel.AddComponent<WeaponUpgrades>();
		var pistol = Make("PistolPanel", panel);
		var rifle = Make("RiflePanel", panel, false);
		shop.weaponsPanels = new List<GameObject> { Make("WeaponsPanel", panel), pistol, rifle };
		shop.fillSprites = Enumerable.Range(0, 6).Select(i => Picture("fill" + i)).ToList();
		shop.playerPointText = Label("PointsText", panel);
		(shop.pistol_Firerate, shop.pistol_FirerateText) = Bar("PistolFireRate", pistol);
		(shop.pistol_Damage, shop.pistol_DamageText) = Bar("PistolDamage", pistol);
		(shop.pistol_Reload, shop.pistol_ReloadText) = Bar("PistolReload", pistol);
		(shop.rifle_Firerate, shop.rifle_FirerateText) = Bar("RifleFireRate", rifle);
		(shop.rifle_Damage, shop.rifle_DamageText) = Bar("RifleDamage", rifle);
		(shop.rifle_Reload, shop.rifle_ReloadText) = Bar("RifleReload", rifle);
	}

	static (GameObject, Text) Bar(string name, GameObject panel)
	{
		var bar = Make(name + "Bar", panel);
		bar.AddComponent<Image>();
		return (bar, Label(name + "Price", panel));
	}

	/// <summary>A cover at world x, at the screen point (x, 1); its first child is the stand point.</summary>
	static GameObject Cover(string name, float x, int children)
	{
		var cover = Make(name);
		cover.tag = "Cover";
		cover.layer = CoverLayer;
		cover.transform.position = new Vector3(x, 1, 5);
		cover.AddComponent<Collider>();
		Make(name + "Stand", cover).transform.position = new Vector3(x, 0, 4);
		for (int i = 1; i < children; i++)
			Make(name + "Mark" + i, cover);
		return cover;
	}

	static void Level(bool tutorial)
	{
		var manager = Make("Manager");
		var pause = manager.AddComponent<PauseGame>();
		var gameover = manager.AddComponent<Gameover>();
		var completion = manager.AddComponent<LevelCompletion>();
		Sounds(manager);
		manager.AddComponent<Reward>();
		manager.AddComponent<TotalEnemies>().totalEnemies = 2;
		manager.AddComponent<ControllsHandler>();

		var music = Make("BG_Music").AddComponent<AudioSource>();
		music.clip = Clip("LevelMusic");
		music.isPlaying = true;

		var controls = Make("ControlCanvas", active: false);
		pause.ControlCanvas = gameover.ControlCanvas = completion.ControlCanvas = controls;
		var switchButton = Make("SwitchButton", controls).AddComponent<Button>();
		switchButton.gameObject.AddComponent<Image>().sprite = Picture("pistol");
		pause.PauseCanvas = Make("PauseCanvas", active: false);
		completion.CompletePanel = Make("CompletePanel", active: false);
		gameover.gameoverPanel = Make("GameoverPanel", active: false);
		if (!tutorial)
		{
			var rate = Make("RateItPanel");
			foreach (var name in new[] { "RateUsButton", "RateLaterButton" })
			{
				var button = Make(name, rate);
				button.AddComponent<Button>();
				button.AddComponent<EventTrigger>();
			}
		}

		var player = Make("Player");
		player.tag = "Player";
		var movement = player.AddComponent<MovementList>();
		player.AddComponent<NavMeshAgent>();
		player.AddComponent<CharacterMotor>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Collider>();
		movement.gunPistol = Make("Pistol", player).AddComponent<Gun>();
		movement.gunRifle = Make("Rifle", player).AddComponent<Gun>();
		movement.controlCanvas = controls;
		movement.hitLayers = 1 << CoverLayer;
		movement.switchButton = switchButton;
		movement.pistolImage = Picture("pistol");
		movement.rifleImage = Picture("rifle");
		movement.tapSound = Clip("Tap");
		movement.switchSound = Clip("Switch");

		var cover1 = Cover("Cover1", 2, 1);
		var cover2 = Cover("Cover2", 6, tutorial ? 4 : 1);
		pause.player = player;
		pause.enemies = new List<GameObject> { Make("Enemy1"), Make("Enemy2") };
		pause.enemies.ForEach(e => e.AddComponent<Animator>());

		var camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		var catcher = Make("BulletCatcher");
		catcher.AddComponent<Destroyer>();
		catcher.AddComponent<Collider>();
		var bullet = Make("Bullet");
		bullet.tag = "Bullet";
		bullet.AddComponent<Collider>();
		Make("FPS").AddComponent<FPSDisplay>();
		Make("Screenshots", active: false).AddComponent<CaptureScreenshot>().mainCanvas = controls;

		if (!tutorial)
			return;
		cover1.AddComponent<CoverStatus>();
		cover2.AddComponent<CoverStatus>();
		var steps = Make("Tutorial").AddComponent<Tutorial>();
		steps.TutorialPanel = Make("TutorialPanel");
		steps.TutorialCompletePanel = Make("TutorialCompletePanel", active: false);
		steps.shootButton = Make("ShootButton").AddComponent<Button>();
		steps.shootButton.gameObject.AddComponent<Animator>().SetBool("isPlaying", true);
		steps.pauseButton = Make("PauseButton", active: false);
		steps.controlPanel = controls;
		steps.firstCover = steps.playerCover1 = cover1;
		steps.secondCover = steps.playerCover2 = cover2;
		steps.FirstCoverText = Label("FirstCoverText").gameObject;
		steps.aimText = Label("AimText");
		steps.shootText = Label("ShootText");
		steps.secondCoverText = Label("SecondCoverText").gameObject;
		steps.finalMsgText = Label("FinalMsgText");
		steps.enemy = pause.enemies[0];
	}
}
