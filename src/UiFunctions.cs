/*
 * Drives the in-game and menu buttons. Awake restores the saved sound setting and hides the ad
 * object when ads are removed. Start logs the scene to analytics and applies the saved control
 * scheme ("controls": 0 buttons, 1 accelerometer, 2 steering wheel) to both the on-screen panels
 * and RCC_Settings. Pause and Resume swap cameras and toggle Time.timeScale and
 * RCC_Camera.IsPause. Restart and Home pay out coins, reset static race flags, restore the time
 * scale and load a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UiFunctions : MonoBehaviour {
	public GameObject store;
	public GameObject AdObject;
	public GameObject skidmarks;
	public GameObject RccCamera;
	public GameObject Camera;

	public GameObject TickObject;
	public GameObject LoadImage;
	public AudioClip ButtonClickSound;
	public AudioSource audio;

	public GameObject Steering;
	public GameObject Accelorometer;
	public GameObject Butttons;
	private int Music;
	public GameObject settingBackground;
	void Start () {
		if (GoogleAnalytics.instance) { 
			// Maps build indexes 2 to 10 to "level1" to "level9". Index 1 logs nothing.
			if (Application.loadedLevel == 0)
				GoogleAnalytics.instance.LogScreen ("Main Menu");
			else if (Application.loadedLevel == 2)

				GoogleAnalytics.instance.LogScreen ("level1");
			else if (Application.loadedLevel == 3)

				GoogleAnalytics.instance.LogScreen ("level2");
			else if (Application.loadedLevel == 4)

				GoogleAnalytics.instance.LogScreen ("level3");
			else if (Application.loadedLevel == 5)

				GoogleAnalytics.instance.LogScreen ("level4");
			else if (Application.loadedLevel == 6)

				GoogleAnalytics.instance.LogScreen ("level5");
			else if (Application.loadedLevel == 7)

				GoogleAnalytics.instance.LogScreen ("level6");
			else if (Application.loadedLevel == 8)

				GoogleAnalytics.instance.LogScreen ("level7");
			else if (Application.loadedLevel == 9)

				GoogleAnalytics.instance.LogScreen ("level8");
			else if (Application.loadedLevel == 10)

				GoogleAnalytics.instance.LogScreen ("level9");

		}
		// The saved scheme is applied only in scenes with build index 0 or 1.
		if(Application.loadedLevel<2)
		{
			
				// A stored value other than 0, 1 or 2 leaves the panels and RCC settings as they
				// are in the scene.
				int Set = PlayerPrefs.GetInt ("controls", 0);
				if (Set == 0) {
					Butttons.gameObject.SetActive (true);
					Accelorometer.gameObject.SetActive (false);
					Steering.gameObject.SetActive (false);
					RCC_Settings.Instance.useAccelerometerForSteering = false;
					RCC_Settings.Instance.useSteeringWheelForSteering = false;
				}
				if (Set == 1) {
					Butttons.gameObject.SetActive (false);
					Accelorometer.gameObject.SetActive (true);
					Steering.gameObject.SetActive (false);
					RCC_Settings.Instance.useAccelerometerForSteering = true;
					RCC_Settings.Instance.useSteeringWheelForSteering = false;
				}
				if (Set == 2) {
					Butttons.gameObject.SetActive (false);
					Accelorometer.gameObject.SetActive (false);
					Steering.gameObject.SetActive (true);
					RCC_Settings.Instance.useAccelerometerForSteering = false;
					RCC_Settings.Instance.useSteeringWheelForSteering = true;
				}
			}

	}
	
		// Update is called once per frame
		void Update () {
		
	}

	void Awake()
	{
		
		// The default of 1 means sound is on for a fresh install. AudioListener.volume is global,
		// so 0 mutes all audio.
		Music=PlayerPrefs.GetInt("music",1);
		if (Music==1)
		{
			TickObject.gameObject.SetActive(true);
			AudioListener.volume=1;
		}
		else 
		{
			TickObject.gameObject.SetActive(false);
			AudioListener.volume=0;
		}

		if(PlayerPrefs.GetInt("AdsRemovel")==1)
		{
			AdObject.SetActive(false);
		}
		else 
		{
		}
	}
	/// <summary>
	/// GiveCoins runs first because it reads LapManager.SkipingCount before the reload. Static
	/// flags and Time.timeScale survive a scene load, so they are reset here; otherwise a paused or
	/// finished state would carry into the new run.
	/// </summary>
	public void Restart()
	{
		GiveCoins();
		audio.clip=ButtonClickSound;
		audio.Play();
		SubPointsScript.SecondSubPoint=false;
		SubPointsScript.FirstSubPoint=false;
		LapManager.LevelDone=false;
		LoadImage.gameObject.SetActive(true);
		RCC_Camera.IsPause=false;
		Time.timeScale=1f;
		Application.LoadLevel(Application.loadedLevel);
		AdManager.Instance.ShowInterstitail ();
		AdManager.Instance.InterStartApp ();
	}
	public void Pause()
	{
		 audio.clip=ButtonClickSound;
		 audio.Play();
		
		RCC_Camera.IsPause=true;
		RccCamera.gameObject.SetActive(false);
		Camera.gameObject.SetActive(true);
		// Setting the time scale to 0 stops physics and scaled-time timers until Resume or a scene
		// change sets it back to 1.
		Time.timeScale=0;
		AdManager.Instance.ShowUnityAds();
		
	}
	
	public void Resume()
	{
		audio.clip=ButtonClickSound;
		audio.Play();
		// Invoke waits in scaled time. This works because Time.timeScale is set back to 1 later in
		// this same call, so IsPause clears about 0.05 seconds after resuming.
		Invoke("EnableIt",0.05f);
		RccCamera.gameObject.SetActive(true);
		Camera.gameObject.SetActive(false);
		Time.timeScale=1f;
		AdManager.Instance.ShowInterstitail ();
		AdManager.Instance.InterStartApp ();
	}



	/// <summary>
	/// Cycles the scheme 0→1→2→0. Each branch saves a new key, but all three compare the local
	/// SetControls, so only one branch runs per call. For example, a stored 1 becomes 2.
	/// </summary>
	public void SteerSettings()
	{
		int SetControls = PlayerPrefs.GetInt ("controls", 0);
		if (SetControls == 0) {
			Butttons.gameObject.SetActive (false);
			Accelorometer.gameObject.SetActive (true);
			Steering.gameObject.SetActive (false);
			RCC_Settings.Instance.useAccelerometerForSteering = true;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			PlayerPrefs.SetInt ("controls", 1);
		}
		if (SetControls == 1) {
			Butttons.gameObject.SetActive (false);
			Accelorometer.gameObject.SetActive (false);
			Steering.gameObject.SetActive (true);
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = true;
			PlayerPrefs.SetInt ("controls", 2);
		}
		if (SetControls == 2) {
			Butttons.gameObject.SetActive (true);
			Accelorometer.gameObject.SetActive (false);
			Steering.gameObject.SetActive (false);
			RCC_Settings.Instance.useAccelerometerForSteering = false;
			RCC_Settings.Instance.useSteeringWheelForSteering = false;
			PlayerPrefs.SetInt ("controls", 0);
		}

		AdManager.Instance.ShowInterstitail ();
		AdManager.Instance.InterStartApp ();
	}

	public void AudioSettings()
	{
		audio.clip=ButtonClickSound;
		audio.Play();
		
		// The tick's visibility is used as the current sound state, so the tick and the "music"
		// key must stay in step.
		if (TickObject.gameObject.active)
		{
			Music=0;
			PlayerPrefs.SetInt("music",Music);
			AudioListener.volume=0;
			TickObject.gameObject.SetActive(false);
		}
		else 
		{
			Music=1;
			PlayerPrefs.SetInt("music",Music);
			AudioListener.volume=1;
			TickObject.gameObject.SetActive(true);
		}
		AdManager.Instance.ShowInterstitail ();
		AdManager.Instance.InterStartApp ();
	}
	
	/// <summary>
	/// Performs the same reset as Restart, then loads build index 1.
	/// </summary>
	public void Home()
	{
		GiveCoins();
		audio.clip=ButtonClickSound;
		audio.Play();
		SubPointsScript.SecondSubPoint=false;
		SubPointsScript.FirstSubPoint=false;
		LapManager.LevelDone=false;
		LoadImage.gameObject.SetActive(true);
		Time.timeScale=1f;
		RCC_Camera.IsPause=false;

		Application.LoadLevel(1);
		AdManager.Instance.ShowUnityAds();
	}

	public void RateUs()
	{
		audio.clip=ButtonClickSound;
		audio.Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.drivinggame");
		AdManager.Instance.ShowUnityAds();
	}

	public void MoreGames()
	{
		audio.clip=ButtonClickSound;
		audio.Play();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
		AdManager.Instance.ShowUnityAds();
	}
	
	void EnableIt () {
		
		
		if(RCC_Camera.IsPause==true)
		{
			RCC_Camera.IsPause=false;
		}
		
	}
	
	void showInterstitial () {
		
	}

	/// <summary>
	/// Divides the static SkipingCount by 24 with integer division, writes the result back, and
	/// adds it to the saved balance. For example, 2400 adds 100 coins, and 23 adds 0.
	/// </summary>
	public void GiveCoins()
	{

		LapManager.SkipingCount /= 24;
		int TotalCoins=PlayerPrefs.GetInt("CoinsEarned",0);
		TotalCoins=TotalCoins+LapManager.SkipingCount;
		PlayerPrefs.SetInt("CoinsEarned",TotalCoins);
		Debug.Log(LapManager.SkipingCount);
	}
    public void ShowSettings()
    {
		settingBackground.SetActive(true);

	}

	public void HideSettings()
	{
		settingBackground.SetActive(false);
	}

	public void ShowStore()
	{
		store.SetActive(true);

	}

	public void HideStore()
	{
		store.SetActive(false);
	}

	public void StartLevel(string level)
	{
		SceneManager.LoadScene(level);
	}
}
