// Stand-in for the Cover Shooter asset (namespace CoverShooter): the gun and motor the player
// holds, and the asset's static input flags. The asset's shooting and camera code is not here.
namespace CoverShooter
{
    public class Gun : UnityEngine.MonoBehaviour { }

    public class CharacterMotor : UnityEngine.MonoBehaviour
    {
        public Gun Gun { get; set; }
    }

    public class MobileController : UnityEngine.MonoBehaviour
    {
        public static bool isShooting;
    }

    public class ThirdPersonCamera : UnityEngine.MonoBehaviour
    {
        public static bool isAimMoving;
    }
}

// The asset's minimap; MovementList names the namespace and uses nothing in it.
namespace CoverShooter.MinimapSystem
{
    class Minimap { }
}
