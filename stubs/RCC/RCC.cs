// Stand-in for the car physics and camera package (RCC): plain fields, no physics or camera.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_CameraConfig : MonoBehaviour
{
    public float distance, height;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning = true;
}
