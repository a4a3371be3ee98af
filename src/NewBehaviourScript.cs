/*
 * Declares an empty MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;
using UnityEngine.SceneManagement;

public class NewBehaviourScript : MonoBehaviour
{

}
