/*
 * Handles main-menu buttons. Start shows the ad banner, Play loads a scene by name, RateUs,
 * OtherGame and MoreGames open store pages, and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UiManager : MonoBehaviour {


	// Use this for initialization
	void Start () {
		AdManager.Instance.ShowBanner();
	}
	public void Play(string level)
	{
		SceneManager.LoadScene(level);
	}
	
	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.drivinggame");
	}
	
	public void OtherGame()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.drivinggame2");
		
	}
	
	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio"); 
	}
	
	public void Exit()
	{
		
		Application.Quit();
	}
}
