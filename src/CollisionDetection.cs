using UnityEngine;

/// <summary>
/// On the car. A collision while the drift text is showing spoils that drift: NoDrifting stays set
/// until LapManager has shown the points in red and clears it.
/// </summary>
public class CollisionDetection : MonoBehaviour {

	public static bool NoDrifting;

	void OnCollisionEnter(Collision collision)
	{
		if(RCC_CarControllerV3.NowShowDriftingText==true)
		{
			NoDrifting=true;
		}
	}
}
