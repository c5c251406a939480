/*
 * Loads a StartApp ad at startup. On Escape, it quits the app when StartAppWrapper.onBackPressed
 * returns false.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {

	void Start () {
		StartAppWrapper.loadAd ();
	}

	void Update () {

		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (StartAppWrapper.onBackPressed (gameObject.name) == false) {
				exit ();
			}
		}
	}

	private void exit()
	{
		Application.Quit();
	}
}
