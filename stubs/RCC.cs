// Stand-in for the car-physics asset (RCC): no car physics here, only the plain fields that the
// game's scripts set and read; each instance is taken in Awake.
using UnityEngine;

public class RCC_Settings
{
    static RCC_Settings instance;

    public static RCC_Settings Instance { get { return instance ?? (instance = new RCC_Settings()); } }

    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public static RCC_CarControllerV3 instance;
    public bool canControl = true;
    public float speed;

    void Awake() { instance = this; }
}

public class RCC_Camera : MonoBehaviour
{
    public static RCC_Camera instance;
    public RCC_CarControllerV3 playerCar;
    public float distance;
    public float height;

    void Awake() { instance = this; }
}
