// Stand-ins for the car-physics and racing-kit packages (RCC_ and HR_ classes): plain values that
// whoever plays the driving sets; no physics runs.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed, highspeedsteerAngle, brake;

    public void GetControllerType() => Debug.Log("RCC_CarControllerV3.GetControllerType: ControllerType " + PlayerPrefs.GetInt("ControllerType"));
}

public class RCC_UIController : MonoBehaviour
{
    public bool pressing;
}

public class HR_PlayerHandler : MonoBehaviour
{
    /// <summary>Speed in km/h, distance in km.</summary>
    public float speed, distance;
    public int score, nearMisses;
}
