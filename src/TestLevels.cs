/*
 * Loads a scene by build index, such as from a UI button passing its number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestLevels : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void LoadLevel (int levelBuildNo)
    {
        SceneManager.LoadScene(levelBuildNo);
    }
}
