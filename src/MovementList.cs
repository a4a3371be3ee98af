/*
 * Moves the player's NavMeshAgent to cover points picked by a double tap, keeps the Run and
 * MovingInCover animator flags in step with the agent's path, and swaps the player's gun between a
 * pistol and a rifle. Update runs DoubleClick each frame, and its tap flags gate a raycast against
 * hitLayers. A hit on a Cover-tagged object sends the agent to that object's first child. Entering
 * a Cover trigger marks the player as in cover and aiming, shows the control canvas and equips the
 * gun saved in permanentWeaponNo. The static flags are shared with other scripts and reset in
 * Start.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using CoverShooter;
using UnityEngine.UI;
using CoverShooter.MinimapSystem;

public class MovementList : MonoBehaviour
{
    public static bool isMoving;
    public static bool inCover;
    public static bool isAiming;
    public static bool isVault;
    /// <summary>
    /// Static, so it keeps its value across scene loads: 1 means the rifle and 0 the pistol, as
    /// ChangeWeapon and OnTriggerEnter read it.
    /// </summary>
    public static int permanentWeaponNo = 1;
    public static Vector3 tapPoint;
    private int weaponNo;
    /// <summary>
    /// Set on the first Cover trigger after Start, so only that entry equips a gun; Start clears it
    /// again.
    /// </summary>
    static bool isTakenOut;

    [Tooltip("Gun object whose ammo is displayed on the ammo bar.")]
    public Gun gunPistol;

    public Gun gunRifle;

    [Space(2)]
    public GameObject controlCanvas;

    [Space(2)]
    public LayerMask hitLayers;

    private CharacterMotor playerMotorComponent;
    private NavMeshAgent agent;

    [Space(2)]
    public Button switchButton;

    public Sprite pistolImage;
    public Sprite rifleImage;

    /// <summary>
    /// DoubleClick sets these flags and advances currentTapTime; Update consumes the pair and
    /// clears it after its raycast.
    /// </summary>
    private bool isFirstTapped;
    private bool isSecondTapped;
    private float setTime;
    private float currentTapTime;

    AudioSource source;

    public AudioClip tapSound;
    public AudioClip switchSound;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        playerMotorComponent = GetComponent<CharacterMotor>();
        source = GetComponent<AudioSource>();

        // The local weapon starts from the saved choice, so the first ChangeWeapon toggles away
        // from it.
        weaponNo = permanentWeaponNo;
        isVault = isAiming = inCover = isMoving = isTakenOut = false;
    }

    // Update is called once per frame
    void Update()
    {
        // While paused, agent speed is held at zero and all input is skipped, so the agent freezes
        // mid-path instead of losing its destination. Only the resume sets full speed again, so the
        // slow in-cover speed set below holds.
        if (PauseGame.isPause)
        {
            agent.speed = 0;
            return;
        }
        else if (agent.speed == 0)
        {
            agent.speed = 3.5f;
        }

        if (!LevelCompletion.isLevelCompleted && !Gameover.isGameover)
        {
            DoubleClick();
        }

        // The flags are cleared after the raycast whether or not it hit cover, so each double tap
        // is used once.
        if (isFirstTapped && isSecondTapped)
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100, hitLayers))
            {
                // A Cover hit while neither shooting nor aim-moving runs the agent at 3.5 to the
                // cover's first child; failing that, a Cover hit while in cover and not aiming
                // walks it there at 1.5.
                if (hit.transform.tag.Equals("Cover") && !MobileController.isShooting && !ThirdPersonCamera.isAimMoving)
                {
                    source.PlayOneShot(tapSound);
                    agent.speed = 3.5f;
                    GetComponent<Animator>().SetBool("Run", true);
                    agent.destination = hit.transform.GetChild(0).position;
                }
                else if (hit.transform.tag.Equals("Cover") && (!isAiming && inCover))
                {
                    source.PlayOneShot(tapSound);
                    agent.speed = 1.5f;
                    GetComponent<Animator>().SetBool("MovingInCover", true);
                    agent.destination = hit.transform.GetChild(0).position;
                }
            }
            isSecondTapped = isFirstTapped = false; //restore
            currentTapTime = 0;
        }

        // Within stopping distance both movement flags drop; otherwise only the flag matching
        // inCover is set.
        if (!(agent.remainingDistance > agent.stoppingDistance))
        {
            GetComponent<Animator>().SetBool("Run", false);
            GetComponent<Animator>().SetBool("MovingInCover", false);
        }
        else
        {
            if (!inCover)
            {
                GetComponent<Animator>().SetBool("Run", true);
            }
            else
            {
                GetComponent<Animator>().SetBool("MovingInCover", true);
            }
        }
    }

    /// <summary>
    /// The window is counted in calls, not seconds: each call adds 0.01 toward setTime 2, so a
    /// second tap must come within 200 frames of the first or both flags reset.
    /// </summary>
    void DoubleClick()
    {
        if (isFirstTapped)
        {
            //set third click
            if (currentTapTime < setTime)
            {
                currentTapTime += .01f;
            }
            else
            {
                isSecondTapped = isFirstTapped = false;
                currentTapTime = 0;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            //checks whether double tapped or not
            if (!isFirstTapped)
            {
                isFirstTapped = true;
                setTime = 2;
            }
            //check if second tap occurs before time reaches setTime
            else if (isFirstTapped && currentTapTime < setTime)
            {
                isSecondTapped = true;
            }
        }
    }

    /// <summary>
    /// Toggles weaponNo between 0 and 1, and does nothing without a CharacterMotor. The button
    /// shows the other weapon: switching to the rifle shows pistolImage.
    /// </summary>
    public void ChangeWeapon()
    {
        if (weaponNo == 0)
        {
            if (playerMotorComponent != null)
            {
                source.PlayOneShot(switchSound);
                switchButton.GetComponent<Image>().sprite = pistolImage;
                playerMotorComponent.Gun = gunRifle;
                weaponNo = 1;
                // The choice is saved to the static only when the active scene is not the last one
                // in build settings.
                if (SceneManager.GetActiveScene().buildIndex != SceneManager.sceneCountInBuildSettings - 1)
                {
                    permanentWeaponNo = 1;
                }
            }
        }
        else if(weaponNo == 1 && playerMotorComponent != null)
        {
            switchButton.GetComponent<Image>().sprite = rifleImage;
            playerMotorComponent.Gun = gunPistol;
            weaponNo = 0;
            source.PlayOneShot(switchSound);
            if (SceneManager.GetActiveScene().buildIndex != SceneManager.sceneCountInBuildSettings - 1)
            {
                permanentWeaponNo = 0;
            }
        }
    }

    public void Vault()
    {
        GetComponent<Animator>().SetBool("IsVault", true);
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.tag.Equals("Cover"))
        {
            if (playerMotorComponent != null)
            {

                if (!isTakenOut && permanentWeaponNo == 1)
                {
                    isTakenOut = true;
                    playerMotorComponent.Gun = gunRifle;
                }
                else if (!isTakenOut && permanentWeaponNo == 0)
                {
                    isTakenOut = true;
                    playerMotorComponent.Gun = gunPistol;
                }
            }

            isSecondTapped = isFirstTapped = false; //restore
            currentTapTime = 0;
            inCover = true;
            isAiming = true;
            controlCanvas.SetActive(true);
            // Retagging keeps this collider from running this block again.
            col.tag = "Untagged";
        }
    }
}
