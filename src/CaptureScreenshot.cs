/*
 * Forces Time.timeScale to the inspector value every frame, which overrides other scripts.
 * Pressing P saves a numbered screenshot at three times screen resolution. The canvas's active
 * state follows enableCanvas.
 */
using UnityEngine;

public class CaptureScreenshot : MonoBehaviour 
{
    private static int number = 1;

    [Space(5)]
    public GameObject mainCanvas;

    [Range (0, 5)]
    public float timeScaler = 1;

    [Space(2)]
    public bool enableCanvas = true; 
  

    void Update() {

        Time.timeScale = timeScaler;
 
     

        if (Input.GetKeyDown(KeyCode.P)) 
        { 
           Application.CaptureScreenshot("F:\\" + number + ".png", 3);
            number++;
        }


        if (enableCanvas == true)
        {
            mainCanvas.SetActive(true);
        }
        else
        {
            mainCanvas.SetActive(false);
        }
    }
}
