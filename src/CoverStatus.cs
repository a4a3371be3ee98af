/*
 * Stores proceedTutorial = 1 in PlayerPrefs the first time the player enters this trigger.
 */
using UnityEngine;

public class CoverStatus : MonoBehaviour
{
    bool isDone;
 
    void OnTriggerEnter (Collider col)
    {
        if (col.tag.Equals("Player") && !isDone)
        {
            PlayerPrefs.SetInt("proceedTutorial", 1);
            isDone = true;
        }
    }
}
