using UnityEngine;

/// <summary>
/// Counters are static and are never reset here, so they add up across scenes unless cleared
/// elsewhere.
/// </summary>
public class Reward : MonoBehaviour {

	public static int bulletsHit;
	public static int bulletFired;
	// Use this for initialization
	void Start () {
	}
}
