/*
 * Makes level buttons 1 through LevelState interactable and disables the rest, leaving index 0
 * untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelsUnlocker : MonoBehaviour {

	int LevelState;
	public List<Button> LevelList = new List<Button> ();

	// Use this for initialization
	void Start () {
		LevelState = PlayerPrefs.GetInt ("LevelState");

		for (int i = 1; i < LevelList.Count; i++) {
					// LevelState 3 disables 1 and 2, then enables 3 down to 1. A value of 0, or
					// one at or above Count, enables none.
					if (i == LevelState)
					{
				for (int j = LevelState; j >= 1; j--)
				{
					LevelList[j].interactable = true;
				}
				
			}
			else
			{
				LevelList[i].interactable = false;
			}
				}		
	}
}
