/*
 * Shows a quit confirmation in menu or level scenes. ExitPanel freezes time, hides the controls
 * and whichever of the menu or levels canvas is showing, and remembers which one. NoFunction
 * restores that canvas and resumes; YesFunction records a session and quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class exitGame : MonoBehaviour {
	AudioManager AudioManagerComponent;
	public GameObject ControlCanvas;
	public GameObject mainmenu_canvas, gameExit_canvas, Levels_canvas;

    string disabledCanvas = string.Empty;

    // Use this for initialization
	void Start () {
		
	AudioManagerComponent = GetComponent<AudioManager>();
	}

    void Update ()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // In scene 0, Escape returns to the main menu panel through the Mainmenu on this
            // object.
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                GetComponent<Mainmenu>().LoadMainmenu();
            }
        }
    }

	public void ExitPanel () {

        DontDestroy.instance.gameObject.SetActive(false);
		AudioManagerComponent.ButtonTapSound();
		gameExit_canvas.SetActive (true);

        // The null check lets scenes without a ControlCanvas use this.
        if (ControlCanvas != null)
            ControlCanvas.SetActive(false);
		
        // This is cleared each time, so NoFunction reopens only the canvas hidden by this call, or
        // none.
        disabledCanvas = string.Empty;
        if (mainmenu_canvas.activeInHierarchy) {
			mainmenu_canvas.SetActive (false);
            disabledCanvas = "MainmenuCanvas";

        }
		
		else if (Levels_canvas.activeInHierarchy) {
			Levels_canvas.SetActive (false);
            disabledCanvas = "LevelsCanvas";
        }
            
        Time.timeScale = 0;
    }

	public void NoFunction () {
        DontDestroy.instance.gameObject.SetActive(true);
		AudioManagerComponent.ButtonTapSound();


		if (ControlCanvas != null)
			ControlCanvas.SetActive (true);
		
        if (disabledCanvas.Equals("MainmenuCanvas"))
        {
            mainmenu_canvas.SetActive(true);
        }
        else if (disabledCanvas.Equals("LevelsCanvas"))
        {
            Levels_canvas.SetActive(true);
        }
      
        gameExit_canvas.SetActive(false);
		Time.timeScale = 1;
    }

	public void YesFunction () {
        // LevelCompletion reads sessionNo ≥ 1 to start counting rating attempts.
        PlayerPrefs.SetInt("sessionNo", 1);
        AudioManagerComponent.ButtonTapSound();
		Time.timeScale = 1;
		Application.Quit();
	}
}
