using UnityEngine;
using UnityEngine.UI;

public class WaitScript : MonoBehaviour {

	public GameObject Canvas;
	public float timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Counts down in scaled time. Once the timer drops below zero, Canvas is activated on
		// every frame after that.
		timer-=Time.deltaTime;

		if(timer<0)
		{
			Canvas.SetActive(true);
		}
	}
}
