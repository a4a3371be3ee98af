using UnityEngine;

/// <summary>
/// Copies the number of enemies set for the scene into a static counter that other scripts can
/// read.
/// </summary>
public class TotalEnemies : MonoBehaviour
{
    public static int currentEnemies;

    public int totalEnemies;
    // Start is called before the first frame update
    void Start()
    {
        // Set in Start, so the counter resets per scene, and its value is undefined before any
        // instance runs Start.
        currentEnemies = totalEnemies;
    }
}
