/*
 * Handles a won level. ActivateLevelCompletePanel fades the music, marks the level complete, plays
 * the sound and saves progress. Then, 2.8 seconds later, activateLevelComplete shows the panel and
 * either a rating prompt or an ad call. Static counters shared with Mainmenu and the PlayerPrefs
 * keys isRated, sessionNo and LevelState decide which. The last scene in build settings, which
 * Mainmenu.Tutorial loads, skips the rating setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;

public class LevelCompletion : MonoBehaviour
{

	/// <summary>
	/// Gameover.activateGameoverPanel reads this to ignore a death after the win, and Start resets
	/// it in each scene.
	/// </summary>
	public static bool isLevelCompleted;

	public static int remainingHits;
    Reward rewardComponent;

	AudioSource BGMusicComponent;

	AudioManager AudioManagerComponent;
	public GameObject ControlCanvas;
	public GameObject CompletePanel;
	GameObject RateItPanel;

	[Space(3)]
	Button rateUsButton;
	Button rateLaterButton;


	int LevelState;
	int playerScore;

    private void Awake()
    {
       
        // GameObject.Find only finds active objects, so the rating panel and its buttons must
        // start active; the panel is hidden right after.
        if (SceneManager.GetActiveScene().buildIndex != SceneManager.sceneCountInBuildSettings - 1)
        {
            RateItPanel = GameObject.Find("RateItPanel");

            rateUsButton = GameObject.Find("RateUsButton").GetComponent<Button>();
            rateLaterButton = GameObject.Find("RateLaterButton").GetComponent<Button>();
            RateItPanel.SetActive(false);
        }

        BGMusicComponent = GameObject.Find("BG_Music").GetComponent<AudioSource>();
        
    }
    void Start()
	{
        

		AudioManagerComponent = GetComponent<AudioManager>();
        rewardComponent = GetComponent<Reward>();
		isLevelCompleted = false;

        if (SceneManager.GetActiveScene().buildIndex != SceneManager.sceneCountInBuildSettings - 1)
        {
            EventTrigger rateEventTrigger = rateUsButton.GetComponent<EventTrigger>();
            EventTrigger rateLaterEventTrigger = rateLaterButton.GetComponent<EventTrigger>();

            EventTrigger.Entry enterRateButtonTrigger = new EventTrigger.Entry();
            enterRateButtonTrigger.eventID = EventTriggerType.PointerEnter;
            // These fire on PointerEnter, not on click, so touching or hovering over a button is
            // enough to run RateIt or RateLater.
            enterRateButtonTrigger.callback.AddListener((data) => { RateIt((PointerEventData)data); });

            EventTrigger.Entry enterRateLaterButtonTrigger = new EventTrigger.Entry();
            enterRateLaterButtonTrigger.eventID = EventTriggerType.PointerEnter;
            enterRateLaterButtonTrigger.callback.AddListener((data) => { RateLater((PointerEventData)data); });

          
                rateEventTrigger.triggers.Add(enterRateButtonTrigger);
                rateLaterEventTrigger.triggers.Add(enterRateLaterButtonTrigger);
            

          
        }
        
	}
    
	public void RateIt (PointerEventData data)
	{
		// After this, later completions go straight to the ad call.
		Mainmenu.rateAttemptStatus = 0;
		RateItPanel.SetActive (false);
		ControlCanvas.SetActive(false);
		PlayerPrefs.SetInt("isRated", 1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game&hl=en");
	}

	public void RateLater (PointerEventData data)
	{
		// Raises the prompt threshold from 3 to 5; the value is static and not saved.
		Mainmenu.rateTargetAttempt = 5;
		RateItPanel.SetActive (false);
		ControlCanvas.SetActive(false);
	}

	public void ActivateLevelCompletePanel()
	{
		StartCoroutine(FadeOut());

		// sessionNo is 0 until exitGame.YesFunction stores 1, so completions count toward the
		// prompt only from a later session.
		if (PlayerPrefs.GetInt ("sessionNo") >= 1) {
			if (SceneManager.GetActiveScene().buildIndex != SceneManager.sceneCountInBuildSettings - 1)
            {
                Mainmenu.rateAttemptStatus++;
            }
		}

		isLevelCompleted = true;
      
        AudioManagerComponent.LevelCompleteSound();
        UnlockNextLevel ();


        Invoke("activateLevelComplete", 2.8f);
	}

	public IEnumerator FadeOut()
	{
		float startVolume = BGMusicComponent.volume;
		while (BGMusicComponent.volume > 0)
		{
			// Removes startVolume × deltaTime / 0.1 each frame. At volume 1 and 0.02 s frames that
			// is 0.2 per frame, so the fade is done in 5 frames.
			BGMusicComponent.volume -= startVolume * Time.deltaTime / 0.1f;
			yield return null;
		}
		BGMusicComponent.Stop();
		// The volume is restored after Stop so the next Play uses the original level.
		BGMusicComponent.volume = startVolume;
	}

	void ShowRatePanel () 
	{
		RateItPanel.SetActive (true);
	}


	void activateLevelComplete()
	{
		if (SceneManager.GetActiveScene().buildIndex != SceneManager.sceneCountInBuildSettings - 1)
        {
            Mainmenu.adAttempts++;
        }
		

		CompletePanel.SetActive(true);
		ControlCanvas.SetActive(false);

		// When unrated, the first session calls LoadAd. In later sessions, once rateAttemptStatus
		// reaches rateTargetAttempt (3 of 3), the counter resets and the rating panel replaces the
		// ad. When rated, it calls LoadAd.
		if (PlayerPrefs.GetInt ("isRated") == 0) {
			if (PlayerPrefs.GetInt ("sessionNo") == 0)
				Invoke ("LoadAd", 1);
			else if (Mainmenu.rateAttemptStatus >= Mainmenu.rateTargetAttempt) {
				Mainmenu.rateAttemptStatus = 0;
				Invoke ("ShowRatePanel", 0.5f);
			} else
				Invoke ("LoadAd", 1);
		} else if (PlayerPrefs.GetInt ("isRated") == 1)
			Invoke ("LoadAd", 1);


		if (SceneManager.GetActiveScene().buildIndex > 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status " + SceneManager.GetActiveScene().buildIndex, "Pass", "status", 1);
		}
		else if (SceneManager.GetActiveScene().buildIndex <= 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status 0" + SceneManager.GetActiveScene().buildIndex, "Pass", "status", 1);
		}	
	}

	void LoadAd()
	{
        adsmanager.instance.ShowAds();
		GoogleAnalyticsV4.instance.LogEvent("Ad Watched", "Complete Panel", "placement", 1);
	}

	public void LoadNextLevel()
	{
		AudioManagerComponent.ButtonTapSound();
		// With 32 scenes, indexes below 30 load the next one, 31 (the last) reloads itself, and 30
		// returns to scene 0.
		if (SceneManager.GetActiveScene().buildIndex < SceneManager.sceneCountInBuildSettings - 2)
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
		}
		else if (SceneManager.GetActiveScene().buildIndex == SceneManager.sceneCountInBuildSettings - 1)
		{
			SceneManager.LoadScene(SceneManager.sceneCountInBuildSettings - 1);
		}
		else
		{
			SceneManager.LoadScene(0);
		}
	
		// LoadScene finishes on a later frame, so the active index here is still the finished
		// level's.
		if (SceneManager.GetActiveScene().buildIndex > 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status " + SceneManager.GetActiveScene().buildIndex, "next", "status", 1);
		}
		else if (SceneManager.GetActiveScene().buildIndex<= 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status 0" + SceneManager.GetActiveScene().buildIndex, "next", "status", 1);
		}
		if (SceneManager.GetActiveScene().buildIndex +1 <= SceneManager.sceneCountInBuildSettings -2)
		{
			if (SceneManager.GetActiveScene().buildIndex + 1 > 9)
			{
				GoogleAnalyticsV4.instance.LogEvent("Mission Status " + (SceneManager.GetActiveScene().buildIndex + 1), "start", "status", 1);
			}
			else if (SceneManager.GetActiveScene().buildIndex + 1 <= 9)
			{
				GoogleAnalyticsV4.instance.LogEvent("Mission Status 0" + (SceneManager.GetActiveScene().buildIndex + 1), "start", "status", 1);
			}
		}
	}

	public void UnlockNextLevel ()
	{
		LevelState = PlayerPrefs.GetInt ("LevelState");


		// Saves the current index only when it is higher than the stored one and below 15. Stored
		// 3 and index 5 loop i = 3..5 and save 5; index 20 matches no i.
		if (SceneManager.GetActiveScene().buildIndex > LevelState)
		{
			for (int i = LevelState; i < 15; i++)
			{
				if (SceneManager.GetActiveScene().buildIndex == i)
				{
					PlayerPrefs.SetInt("LevelState", i);
					break;
				}
			}
		}

	}
}
