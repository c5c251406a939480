// Stand-in for the RCC car physics asset (RCC_CarControllerV3, RCC_Camera, RCC_Settings), which can't
// be had here: the car drifts, and NowShowDriftingText is true, while the handbrake key (Space) is
// held; the camera's pause flag and the two steering settings are plain values.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public static bool NowShowDriftingText;

	void Update() { NowShowDriftingText = Input.GetKey(KeyCode.Space); }
}

public class RCC_Camera
{
	public static bool IsPause;
}

public class RCC_Settings
{
	public static RCC_Settings Instance = new RCC_Settings();
	public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}
