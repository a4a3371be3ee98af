using UnityEngine;

/// <summary>
/// Kept across scene loads, so the menu and the levels show and hide the same object through
/// instance. A later copy, such as the one the menu scene brings again, destroys itself.
/// </summary>
public class DontDestroy : MonoBehaviour {

	public static DontDestroy instance;

	void Awake () {
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
		else if (instance != this)
			Destroy (gameObject);
	}
}
