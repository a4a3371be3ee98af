/*
 * Drives the main menu scene: sound and music toggles, switching between the menu, level select,
 * upgrade and exit panels, paging through four level groups, and loading levels. Its static fields
 * hold settings and counters that other scenes read and write during the session. Start restores
 * the toggle icons. When activateLevelSelect was set before the scene loaded, Start reopens the
 * level group that holds the saved progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mainmenu : MonoBehaviour
{
    /// <summary>
    /// These are the completions counted toward a rating prompt and the count that triggers it.
    /// LevelCompletion increments, compares and resets them, and RateLater raises the target to 5.
    /// </summary>
    public static int rateAttemptStatus;
	public static int rateTargetAttempt = 3;
    public static int levelLaunched;
    /// <summary>
    /// Gameover and LevelCompletion increment this on a death or a win outside the last scene.
    /// </summary>
    public static int adAttempts = 0;

    public static int selectedWorld;
	public static int selectedLevel;

    AudioManager AudioManagerComponent;

	/// <summary>
	/// AudioManager reads this before every clip and BGMusic reads the music flag; both start true
	/// at launch.
	/// </summary>
	public static bool soundStatus = true;
	public static bool musicStatus = true;

	public BGMusic BGMusicComponent;

	
	public GameObject LevelSelectPanel;
	public GameObject MainmenuPanel;
	public GameObject upgradesPanel;

	public GameObject Part0Levels;
	public GameObject Part1Levels;
	public GameObject Part2Levels;
	public GameObject Part3Levels;
	[Space(3)]
	public GameObject ExitPanel;

	[Space(3)]
	public GameObject SoundOn;
	public GameObject SoundOff;
	public GameObject MusicOn;
	public GameObject MusicOff;

	/// <summary>
	/// LoadLevelSelection and PauseGame.LoadMainmenu set this, and the next Start consumes and
	/// clears it.
	/// </summary>
	public static bool activateLevelSelect;
    public static bool alternateAd;

    int getCompletedLevels;
    // Use this for initialization
    void Start()
    {
        // Resets Time.timeScale, which exitGame.ExitPanel sets to 0.
        Time.timeScale = 1;

        selectedWorld = selectedLevel = 0;

        AudioManagerComponent = GetComponent<AudioManager>();

        if (soundStatus)
        {
            SoundOff.SetActive(false);
            SoundOn.SetActive(true);
        }
        else
        {
            SoundOff.SetActive(true);
            SoundOn.SetActive(false);
        }

        if (musicStatus)
        {
            MusicOff.SetActive(false);
            MusicOn.SetActive(true);
        }
        else
        {
            MusicOff.SetActive(true);
            MusicOn.SetActive(false);
        }
       
        

        // Part0Levels is not hidden here, so it keeps the state set in the scene.
        Part3Levels.SetActive(false);
        Part2Levels.SetActive(false);
        Part1Levels.SetActive(false);

        if (activateLevelSelect)
        {
            // DontDestroy.instance's object is shown here and hidden when a level loads or the
            // character panel opens.
            DontDestroy.instance.gameObject.SetActive(true);
            activateLevelSelect = false;
            MainmenuPanel.SetActive(false);
            int LevelState = PlayerPrefs.GetInt("LevelState");

            // The ranges are 0–8, 9–16, 17–24 and 25–31, so LevelState 12 opens Part1Levels and a
            // value above 31 opens none.
            if (LevelState <= 8)
            {
                Part0Levels.SetActive(true);
            }
            else if (LevelState <= 16)
            {
                Part1Levels.SetActive(true);
            }
            else if (LevelState <= 24)
            {
                Part2Levels.SetActive(true);
            }
            else if (LevelState <= 31)
            {
                Part3Levels.SetActive(true);
            }
          
        }
    }
	public void characterSelectionPanel ()
	{
		
		DontDestroy.instance.gameObject.SetActive(false);
		MainmenuPanel.SetActive (false);
		LevelSelectPanel.SetActive (false);
    }

	/// <summary>
	/// The else-if chain moves only one page per call, and on the last page nothing changes.
	/// </summary>
	public void NextLevelCanvas ()
	{
		if (Part0Levels.activeInHierarchy)
		{
			Part0Levels.SetActive (false);
			Part1Levels.SetActive (true);
		}
		else if (Part1Levels.activeInHierarchy)
		{
			Part1Levels.SetActive (false);
			Part2Levels.SetActive (true);
		}
		else if (Part2Levels.activeInHierarchy)
		{
			Part1Levels.SetActive(false);
			Part2Levels.SetActive(false);
			Part3Levels.SetActive(true);
		}
	
	}
	public void PreviousLevelCanvas ()
	{
		if (Part3Levels.activeInHierarchy)
		{
			Part3Levels.SetActive (false);
			Part2Levels.SetActive (true);
			Part1Levels.SetActive (false);
		}
		else if (Part2Levels.activeInHierarchy)
		{
			Part2Levels.SetActive(false);
			Part1Levels.SetActive(true);
		}
		else if (Part1Levels.activeInHierarchy)
		{
			Part1Levels.SetActive(false);
			Part0Levels.SetActive(true);
		}
	}
          
	public void SelectLevel(int levelNo)
	{
		DontDestroy.instance.gameObject.SetActive(false);
		// Until isTutorialCompleted is 1, any level choice loads the last scene in build settings
		// instead, and selectedLevel keeps its old value.
		if (PlayerPrefs.GetInt("isTutorialCompleted") == 1)
        {
            selectedLevel = levelNo;
            SceneManager.LoadScene(levelNo);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.sceneCountInBuildSettings -1);
        }


		// Indexes up to 9 get a leading zero, e.g. 5 logs Mission Status 05.
		if (levelNo > 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status " + levelNo, "Start", "status", 1);
		}
		else if (levelNo <= 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status 0" + levelNo , "Start", "status", 1);
		}

	}

	public void LoadMainmenu()
	{
	
			DontDestroy.instance.gameObject.SetActive(true);
		
		AudioManagerComponent.ButtonTapSound();
		LevelSelectPanel.SetActive(false);
		upgradesPanel.SetActive (false);
		MainmenuPanel.SetActive (true);
        ExitPanel.SetActive(false);
		Part3Levels.SetActive(false);
		Part2Levels.SetActive(false);
		Part1Levels.SetActive(false);
		Part0Levels.SetActive(false);
	}

	public void LoadLevelSelection()
	{
		activateLevelSelect = true;
			DontDestroy.instance.gameObject.SetActive(true);
		AudioManagerComponent.ButtonTapSound();
		LevelSelectPanel.SetActive (true);
		upgradesPanel.SetActive (false);
		MainmenuPanel.SetActive(false);
        ExitPanel.SetActive(false);
	
	}

    public void Tutorial()
    {
        
        SceneManager.LoadScene(SceneManager.sceneCountInBuildSettings -1);
    }

    public void ExitGame()
    {
        upgradesPanel.SetActive(false);
        LevelSelectPanel.SetActive(false);
        MainmenuPanel.SetActive(false);
        ExitPanel.SetActive(true);
    }

	public void rateIt()
	{
		AudioManagerComponent.ButtonTapSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game&hl=en");
	}

	public void MoreGames()
	{
		AudioManagerComponent.ButtonTapSound();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
	}

	
	public void Music() {
		// BackgroundMusic reads the flipped flag, so it plays when enabling and stops when
		// disabling.
		musicStatus = !musicStatus;
		if (musicStatus) {
			AudioManagerComponent.OnButtonSound ();
			MusicOff.SetActive (false);
			MusicOn.SetActive (true);
			BGMusicComponent.BackgroundMusic ();
		}
		else {
			MusicOff.SetActive (true);
			MusicOn.SetActive (false);
			AudioManagerComponent.OffButtonSound ();
			BGMusicComponent.BackgroundMusic ();
		}
	}

	public void Sound() {
		// The flag flips first, so OnButtonSound is heard when enabling, while OffButtonSound is
		// gated by the already-false flag.
		soundStatus = !soundStatus;
		if (soundStatus) {
			AudioManagerComponent.OnButtonSound ();
			SoundOff.SetActive (false);
			SoundOn.SetActive (true);
		}
		else  {
			SoundOff.SetActive (true);
			SoundOn.SetActive (false);
			AudioManagerComponent.OffButtonSound ();
		}
	}
}
