/*
 * Keeps a static aiming flag, true at each scene start and flipped by AimMode.
 */
using UnityEngine;

public class ControllsHandler : MonoBehaviour {

	public static bool isAiming;

	// Use this for initialization
	void Start () {
		isAiming = true;
	}

	public void AimMode () {
		isAiming = !isAiming;
	}
}
