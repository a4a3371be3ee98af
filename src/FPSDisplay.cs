/*
 * Draws a smoothed frame time and frame rate across the top of the screen, with the font sized at
 * 5% of screen height.
 */
using UnityEngine;


public class FPSDisplay : MonoBehaviour
{

    private float deltaTime = 0.0f;

    void Update()
    {
        // Moves the average 10% toward each new frame time: a 0.020 s average and a 0.030 s frame
        // give 0.021 s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {

        int w = Screen.width, h = Screen.height;

      

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperCenter;
        style.fontSize = h * 5 / 100;
     
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }

}
