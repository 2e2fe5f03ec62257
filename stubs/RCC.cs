// Stand-in for the car-physics asset: the shared steering settings and the player car's speed.
// Car physics is not rebuilt; the example's `speed` command sets the speed.
using UnityEngine;

public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();
    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>The player car's speed in km/h.</summary>
    public static float myspeed;
}
