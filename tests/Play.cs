using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new start of the example with PlayerPrefs of its own, played by typed commands
/// as a user plays it.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.Use(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
		Mainmenu.soundStatus = Mainmenu.musicStatus = true;
		Mainmenu.activateLevelSelect = false;
		Mainmenu.rateAttemptStatus = 0;
		Mainmenu.rateTargetAttempt = 3;
		MovementList.permanentWeaponNo = 1;
		PauseGame.isPause = false;
		CoverShooter.MobileController.isShooting = false;
	}

	/// <summary>Starts at the menu, then plays the commands; returns what was printed.</summary>
	protected static string Start(params string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		Scenes.Start();
		return output + Run(commands);
	}

	protected static string Run(params string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (var command in commands)
			Commands.Run(command);
		Assert.DoesNotContain("error:", output.ToString());
		return output.ToString();
	}

	protected static GameObject Find(string name) => GameObject.all.Single(g => g.name == name && !g.Gone);

	protected static bool Shown(string name) => Find(name).activeInHierarchy;

	protected static bool Flag(string name, string flag) => Find(name).GetComponent<Animator>().GetBool(flag);

	protected static string Text(string name) => Find(name).GetComponent<Text>().text;

	protected static bool Open(string name) => Find(name).GetComponent<Button>().interactable;

	protected static int Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
}
