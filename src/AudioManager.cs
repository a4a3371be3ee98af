/*
 * Plays one-shot interface and game-state clips through the AudioSource on the same GameObject.
 * Every play method first checks the shared Mainmenu.soundStatus flag, so turning sound off in the
 * menu silences all of them. PlayOneShot lets clips overlap instead of cutting each other off.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	AudioSource source;

	public AudioClip ButtonTap;
	public AudioClip On;
	public AudioClip Off;

	public AudioClip ExitSoundEffect;
	public AudioClip LevelSelectSoundEffect;

	public AudioClip Gameover;
	public AudioClip LevelComplete;

	[Space(3)]
	public AudioClip EnemyAttack;
	public AudioClip PlayerShoot;
	public AudioClip Hurt;
	public AudioClip Death;


	// Use this for initialization
	void Start () {
		// An AudioSource must be on this object, and the play methods assume Start has already
		// run.
		source = GetComponent<AudioSource> ();
	}

	public void ButtonTapSound()
	{
		if (Mainmenu.soundStatus)
            source.PlayOneShot(ButtonTap);
	}
	public void OnButtonSound()
	{
		if (Mainmenu.soundStatus)
            source.PlayOneShot(On);

	}
	public void OffButtonSound()
	{
		if (Mainmenu.soundStatus)
            source.PlayOneShot(Off);
	}

	public void ExitSound()
	{
		if (Mainmenu.soundStatus)
            source.PlayOneShot(ExitSoundEffect);

	}

	public void LevelSelectSound()
	{
		if (Mainmenu.soundStatus)
            source.PlayOneShot(LevelSelectSoundEffect);

	}

	public void GameoverSound()
	{
		if (Mainmenu.soundStatus)
            source.PlayOneShot(Gameover);
	}

	public void LevelCompleteSound()
	{
		if (Mainmenu.soundStatus)
            source.PlayOneShot(LevelComplete);
	}
	
}
