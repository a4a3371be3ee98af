/*
 * Runs the death sequence. activateGameoverPanel, which does nothing after a win, counts an ad
 * attempt and plays the sound. One second later it hides the controls and shows the panel, and a
 * second after that it calls ShowAds. Start clears the static isGameover flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Gameover : MonoBehaviour {

	public static bool isGameover;
	AudioManager AudioManagerComponent;
	public GameObject ControlCanvas;

	public GameObject gameoverPanel;
	// Use this for initialization
	void Start () {
		AudioManagerComponent = GetComponent<AudioManager>();
		isGameover = false;
	}

	public void activateGameoverPanel () {
		if (!LevelCompletion.isLevelCompleted)
        {
           Mainmenu.adAttempts++;
            isGameover = true;
            AudioManagerComponent.GameoverSound();
            Invoke("loadGameoverPanel", 1);
        }
	}

	void loadGameoverPanel () 
	{
        ControlCanvas.SetActive(false);
		gameoverPanel.SetActive (true);
		Invoke("LoadAd", 1);
		// Indexes up to 9 get a leading zero, so 7 logs Mission Status 07 and 12 logs Mission
		// Status 12.
		if (SceneManager.GetActiveScene().buildIndex > 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status " + SceneManager.GetActiveScene().buildIndex, "Fail - Dead", "status", 1);
		}
		else if (SceneManager.GetActiveScene().buildIndex <= 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status 0" + SceneManager.GetActiveScene().buildIndex, "Fail - Dead", "status", 1);
		}
	}
	
	void LoadAd()
	{
        adsmanager.instance.ShowAds();
		GoogleAnalyticsV4.instance.LogEvent("Ad Watched", "gameover", "placement", 1);
	}
}
