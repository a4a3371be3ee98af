/*
 * Runs a step-by-step tutorial whose stages follow the number in tutorialStatus. StartTutorial
 * begins stage 1. Each later stage starts when the saved proceedTutorial key is 1, which Update
 * sets back to 0 while raising the stage by one. Each stage shows or hides cover, text, the shoot
 * button or the enemy, mostly through Invoke calls delayed by 1.3 or 2 seconds. Once stage 6 saves
 * isTutorialCompleted as 1, Update returns at once in every later frame.
 */
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Static copy of the stage, raised together with tutorialStatus, so other scripts can read it.
    /// </summary>
    public static int currentTutorialPart = 0;
    int isTutorialCompleted = 0;
    int tutorialStatus;

    [Header("Raycast Settings:")]
    [Space(3)]
    public Button shootButton;
    public GameObject TutorialPanel;
    public GameObject controlPanel;
    public GameObject TutorialCompletePanel;
    public GameObject pauseButton;
    public GameObject firstCover;
    public GameObject secondCover;

    [Header("TutorialParts:")]
    [Space(3)]
    public GameObject FirstCoverText;
    public Text aimText;
    public Text shootText;
    public GameObject secondCoverText;
    public Text finalMsgText;
    
    [Header("GameObjects:")]
    [Space(3)]
    public GameObject enemy;
    public GameObject playerCover1;
    public GameObject playerCover2;

    /// <summary>
    /// Alternates so each stage acts once: odd stages need it false and set it true, even stages
    /// need it true and set it false.
    /// </summary>
    bool executed = false;
    // Start is called before the first frame update
    void Start()
    {
        shootButton.gameObject.SetActive(false);
        enemy.SetActive(false);
        playerCover1.SetActive(false);
        playerCover2.SetActive(false);
        FirstCoverText.SetActive(false);
        aimText.gameObject.SetActive(false);
        shootText.gameObject.SetActive(false);
        secondCoverText.SetActive(false);
        finalMsgText.gameObject.SetActive(false);
        isTutorialCompleted = PlayerPrefs.GetInt("isTutorialCompleted");
    }

    public void StartTutorial()
    {
        pauseButton.SetActive(true);
        TutorialPanel.SetActive(false);
        // Clearing executed lets the stage 1 branch run on the next Update.
        currentTutorialPart = tutorialStatus = 1;
        executed = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("isTutorialCompleted") == 1)
        {
            return;
        }

        // Resetting the key here means one ProceedTutorial call advances exactly one stage.
        if (PlayerPrefs.GetInt("proceedTutorial") == 1)
        {
            PlayerPrefs.SetInt("proceedTutorial", 0);
            tutorialStatus++;
            currentTutorialPart++;
        }

        if (tutorialStatus == 1 && !executed)
        {
            executed = true;
            playerCover1.SetActive(true);
            FirstCoverText.SetActive(true);
        }
        else if (tutorialStatus == 2 && executed)
        {
            executed = false;
            Invoke("activateShooting", 1.3f);
        }
        else if (tutorialStatus == 3 && !executed)
        {
            shootButton.GetComponent<Animator>().SetBool("isPlaying", false);
            executed = true;
            Invoke("activateAiming", 1.3f);
        }
        else if (tutorialStatus == 4 && executed)
        {
            executed = false;
            Invoke("activateSecondCover", 1.3f);
        }
        else if (tutorialStatus == 5 && !executed)
        {
            // Hides the fourth child of the second cover before the enemy appears.
            playerCover2.transform.GetChild(3).gameObject.SetActive(false);
            executed = true;
            enemy.SetActive(true);
            secondCoverText.SetActive(false);
            finalMsgText.gameObject.SetActive(true);
            Invoke("RemoveText", 2.0f);
        }else if(tutorialStatus == 6 && executed)
        {
            executed = false;
            isTutorialCompleted = 1;
            PlayerPrefs.SetInt("isTutorialCompleted", 1);
            // Completion is saved at once; the delayed call then pauses the game through
            // PauseGame.isPause and swaps the control panel for the completion panel.
            Invoke("activateTutorialComplete", 2.0f);
        }
    }

    void activateSecondCover()
    {
        aimText.gameObject.SetActive(false);
        secondCoverText.SetActive(true);
        secondCover.SetActive(true);
    }

    void activateAiming()
    {
        aimText.gameObject.SetActive(true);
        shootText.gameObject.SetActive(false);
    }

    void activateShooting()
    {
        FirstCoverText.SetActive(false);
        shootButton.gameObject.SetActive(true);
        shootText.gameObject.SetActive(true);
    }

    void activateTutorialComplete()
    {
        PauseGame.isPause = true;
        TutorialCompletePanel.SetActive(true);
        controlPanel.SetActive(false);
    }

    void ProceedTutorial()
    {
        PlayerPrefs.SetInt("proceedTutorial", 1);
    }

    void RemoveText()
    {
        finalMsgText.text = string.Empty;
        finalMsgText.gameObject.SetActive(false);
    }
}
