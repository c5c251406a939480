/*
 * Tracks two checkpoints in order through static flags that survive scene loads. The second counts
 * only after the first, and UiFunctions clears both.
 */
using UnityEngine;

public class SubPointsScript : MonoBehaviour {


	public static bool FirstSubPoint=false,SecondSubPoint;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter(Collider other)
	{
		// The tag checked belongs to this trigger object, not to the collider that entered it.
		if(gameObject.tag=="SubPoint")
		{
			Debug.Log ("1");
			FirstSubPoint=true;
		}
		if(gameObject.tag=="SubPoint2")
		{
			if(FirstSubPoint==true)
			{
				Debug.Log ("2");
				SecondSubPoint=true;
			}
		}
	}
}
