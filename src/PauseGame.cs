/*
 * Pauses and resumes a level by setting the Animator speed of the player and listed enemies to 0
 * or 1, leaving Time.timeScale at 1. The button versions also swap the control and pause canvases
 * and play a tap sound; the tutorial versions only change animators and isPause. The remaining
 * methods reload or leave the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class PauseGame : MonoBehaviour {
	public static bool isPause = false;
	AudioManager AudioManagerComponent;
	public GameObject ControlCanvas;
	public GameObject PauseCanvas;
	[Space(2)]
	public GameObject player;
	[Space(3)]
	public List<GameObject> enemies;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		AudioManagerComponent = GetComponent<AudioManager>();
		// Every scene, the tutorial too, starts unpaused, whatever the scene before it left.
		isPause = false;
		
	}

	public void PauseTutorial () 
	{
		isPause = true;
		// The player must have an Animator.
		player.GetComponent<Animator>().speed = 0;
		for (int i=0; i< enemies.Count; i++)
		{
			// Destroyed enemies compare equal to null in Unity and are skipped.
			if (enemies[i] != null)
			{
				enemies[i].GetComponent<Animator>().speed = 0;	
			}
		}
	}

	public void ResumeTutorial ()
	{
			player.GetComponent<Animator>().speed = 1;
		for (int i = 0; i < enemies.Count; i++)
		{
			if (enemies[i] != null)
			{
				enemies[i].GetComponent<Animator>().speed = 1;
			}
		}
	
		isPause = false;
	}

	public void PauseButton() {
		isPause = true;
		player.GetComponent<Animator>().speed = 0;
		for (int i=0; i< enemies.Count; i++)
		{
			if (enemies[i] != null)
			{
				enemies[i].GetComponent<Animator>().speed = 0;	
			}
		}
		AudioManagerComponent.ButtonTapSound();
		ControlCanvas.SetActive (false);
		PauseCanvas.SetActive (true);
	} 

	public void ResumeButton () {
		player.GetComponent<Animator>().speed = 1;
		for (int i = 0; i < enemies.Count; i++)
		{
			if (enemies[i] != null)
			{
				enemies[i].GetComponent<Animator>().speed = 1;
			}
		}
		AudioManagerComponent.ButtonTapSound();
		isPause = false;
		ControlCanvas.SetActive (true);
		PauseCanvas.SetActive (false);
	}

	public void LoadMainmenu () {
        // This makes the main menu open on the level group of the saved progress instead of the
        // menu panel.
        Mainmenu.activateLevelSelect = true;
        AudioManagerComponent.ButtonTapSound();
        SceneManager.LoadScene (0);
	}

    public void LoadLevel1() {
        SceneManager.LoadScene(1);
    }

    public void Restart () {
		AudioManagerComponent.ButtonTapSound();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		// LoadScene finishes on a later frame, so this still reads the current index; indexes up
		// to 9 get a leading zero.
		if (SceneManager.GetActiveScene().buildIndex > 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status " + SceneManager.GetActiveScene().buildIndex, "Retry", "status", 1);
			GoogleAnalyticsV4.instance.LogEvent("Mission Status " + SceneManager.GetActiveScene().buildIndex, "Start", "status", 1);
		}
		else if (SceneManager.GetActiveScene().buildIndex <= 9)
		{
			GoogleAnalyticsV4.instance.LogEvent("Mission Status 0" + SceneManager.GetActiveScene().buildIndex, "Retry", "status", 1);
			GoogleAnalyticsV4.instance.LogEvent("Mission Status 0" + SceneManager.GetActiveScene().buildIndex, "Start", "status", 1);

		}
		
	}
}
