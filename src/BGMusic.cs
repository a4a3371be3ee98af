/*
 * Starts or stops this object's AudioSource from Mainmenu.musicStatus at Start, and again on each
 * BackgroundMusic call after that flag changes.
 */
using UnityEngine;

public class BGMusic : MonoBehaviour {
	AudioSource source;
	public AudioClip MainmenuMusic;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
		if (Mainmenu.musicStatus)
			source.Play ();
		else 
			source.Stop ();
	}

	public void BackgroundMusic () {
		if (Mainmenu.musicStatus)
			source.Play ();
		else 
			source.Stop();
	}
}
