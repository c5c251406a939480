/*
 * Shows nine levels one at a time, lets the player unlock them with saved coins, and loads the
 * chosen one. Start reads the coin balance and the per-level unlock flags from PlayerPrefs into
 * Coins and LevelUnlocked. NextVehicle and PreviousVehicle move the shared LevelNumber index.
 * Every frame, Update redraws the coin text, the buy or select panels and the price labels from
 * that index. BuyVehicle deducts the price, saves the new balance and the level's flag, and
 * updates LevelUnlocked, so the next Update switches to the select panel. SelectVehicle saves the
 * index and loads the matching scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject AdObject;
	public GameObject Noads;
	public GameObject storePic;
	/// <summary>
	/// Holds one overlay per level, indexed by LevelNumber, that is shown only while that level is
	/// locked. It needs at least as many entries as LevelImages.
	/// </summary>
	public GameObject[] pic;

	/// <summary>
	/// Holds one image per level, and only the entry at LevelNumber is kept active. Its length sets
	/// where NextVehicle and PreviousVehicle wrap. It must not exceed the nine LevelUnlocked
	/// entries, or Update indexes past them.
	/// </summary>
	public GameObject[] LevelImages;

	private int LevelNumber;
	public GameObject SelectBtnPanel;
	public GameObject PricePanel;
	public GameObject NotEnoughMoney;

	public GameObject LoadImage;

	public GameObject BuyButton;
	public GameObject BuyPanel;
	public Text CoinsTxt;
	public Text VehiclePrice;
	public Text BuyVehiclePrice;
	/// <summary>
	/// Holds a copy of "CoinsEarned" that is read once in Start. Later changes made only to
	/// PlayerPrefs do not show here until the scene reloads.
	/// </summary>
	private int Coins;
	public AudioSource audio;
	public AudioClip ButtonClickSound;
	private int Music;
	/// <summary>
	/// Stores 1 for unlocked and 0 for locked. Index n maps to the key "IsLevel{n+1}Bought?".
	/// </summary>
	private int[] LevelUnlocked=new int[9];
	void Awake()
	{
		
		if(PlayerPrefs.GetInt("AdsRemovel")==1)
		{
			AdObject.SetActive(false);
			Noads.SetActive(false);
		}
		else 
		{
		}
	}

	// Use this for initialization
	void Start () {

		Coins=PlayerPrefs.GetInt("CoinsEarned",0);
		// The first two levels default to 1, so they are open on a fresh install. The rest default
		// to 0.
		LevelUnlocked [0] = PlayerPrefs.GetInt("IsLevel1Bought?",1);
		LevelUnlocked [1] = PlayerPrefs.GetInt("IsLevel2Bought?",1);
		LevelUnlocked [2] = PlayerPrefs.GetInt("IsLevel3Bought?",0);
		LevelUnlocked [3] = PlayerPrefs.GetInt("IsLevel4Bought?",0);
		LevelUnlocked [4] = PlayerPrefs.GetInt("IsLevel5Bought?",0);
		LevelUnlocked [5] = PlayerPrefs.GetInt("IsLevel6Bought?",0);
		LevelUnlocked [6] = PlayerPrefs.GetInt("IsLevel7Bought?",0);
		LevelUnlocked [7] = PlayerPrefs.GetInt("IsLevel8Bought?",0);
		LevelUnlocked [8] = PlayerPrefs.GetInt("IsLevel9Bought?",0);
		AdManager.Instance.ShowBanner();
		AdManager.Instance.BannerStartApp();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKey(KeyCode.Escape))
		{
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(0);
		}
		CoinsTxt.text=string.Empty+Coins;

		// This runs every frame, so the panels follow any change to LevelNumber or LevelUnlocked
		// by the next frame. A locked level shows the buy button, the price panel and its overlay.
		// An unlocked level shows the select panel.
		if(LevelUnlocked[LevelNumber]==0)
		{
			BuyButton.gameObject.SetActive(true);
			SelectBtnPanel.gameObject.SetActive(false);
			PricePanel.gameObject.SetActive(true);
			pic [LevelNumber].gameObject.SetActive (true);
		}
		else 
		{
			BuyButton.gameObject.SetActive(false);
			SelectBtnPanel.gameObject.SetActive(true);
			PricePanel.gameObject.SetActive(false);
			pic [LevelNumber].gameObject.SetActive (false);
		}

		// Index 0 writes no price, so both labels keep the last text written. The price panel is
		// hidden anyway while level 0 keeps its default unlocked flag.
		if(LevelNumber==0)
		{
			
		}
		if(LevelNumber==1)
		{
			// These labels must match the amounts BuyVehicle deducts for the same index. For
			// example, "1,00,000" at index 7 pairs with 100000.
			VehiclePrice.text="20,000";
			BuyVehiclePrice.text="20,000";
		}
		if(LevelNumber==2)
		{
			VehiclePrice.text="40,000";
			BuyVehiclePrice.text="40,000";
		}
		if(LevelNumber==3)
		{
			VehiclePrice.text="45,000";
			BuyVehiclePrice.text="45,000";
		}
		if(LevelNumber==4)
		{
			VehiclePrice.text="55,000";
			BuyVehiclePrice.text="55,000";
		}
		if(LevelNumber==5)
		{
			VehiclePrice.text="70,000";
			BuyVehiclePrice.text="70,000";
		}
		if(LevelNumber==6)
		{
			VehiclePrice.text="80,000";
			BuyVehiclePrice.text="80,000";
		}
		if(LevelNumber==7)
		{
			VehiclePrice.text="1,00,000";
			BuyVehiclePrice.text="1,00,000";
		}
		if(LevelNumber==8)
		{
			VehiclePrice.text="1,50,000";
			BuyVehiclePrice.text="1,50,000";
		}


	
		
	}
	
	
	/// <summary>
	/// Hides the current image and overlay, then steps forward. With nine images, index 8 wraps to
	/// 0. The new image is shown and briefly tinted.
	/// </summary>
	public void NextVehicle()
	{
		audio.clip=ButtonClickSound;
		audio.Play();
		LevelImages[LevelNumber].gameObject.SetActive(false);
		pic [LevelNumber].gameObject.SetActive (false);
		if(LevelNumber!=LevelImages.Length-1)
		{
			
			LevelNumber=LevelNumber+1;
			LevelImages[LevelNumber].gameObject.SetActive(true);
			StartCoroutine(WaitForToChange());
		}
		else 
		{
			LevelNumber=0;
			LevelImages[LevelNumber].gameObject.SetActive(true);
			StartCoroutine(WaitForToChange());
		}
	}
	/// <summary>
	/// Fetches the Image when StartCoroutine first runs the body. It tints that image blue, then
	/// sets it white after 1.5 seconds of scaled time.
	/// </summary>
	IEnumerator WaitForToChange()
	{
		Image image=LevelImages[LevelNumber].gameObject.GetComponent<Image>();
		image.color=Color.blue;
		yield return new WaitForSeconds(1.5f);
		image.color=Color.white;
	}
	/// <summary>
	/// Mirrors NextVehicle but steps backward, so index 0 wraps to LevelImages.Length - 1.
	/// </summary>
	public void PreviousVehicle()
	{
		
		audio.clip=ButtonClickSound;
		audio.Play();
		LevelImages[LevelNumber].gameObject.SetActive(false);
		pic [LevelNumber].gameObject.SetActive (false);
		if(LevelNumber!=0)
		{
			LevelNumber=LevelNumber-1;
			LevelImages[LevelNumber].gameObject.SetActive(true);
			StartCoroutine(WaitForToChange());
		}
		else 
		{
			LevelNumber=LevelImages.Length-1;
			LevelImages[LevelNumber].gameObject.SetActive(true);
			StartCoroutine(WaitForToChange());
		}
	}

	/// <summary>
	/// Each branch checks the balance against that level's price. For example, at LevelNumber 3
	/// with 50000 coins, the check 50000 &gt;= 45000 passes, Coins becomes 5000, and both
	/// "CoinsEarned" and "IsLevel4Bought?" are saved. Index 0 has no branch, and only index 1 also
	/// requests interstitial ads.
	/// </summary>
	public void BuyVehicle()
	{

		audio.clip=ButtonClickSound;
		audio.Play();
		BuyPanel.gameObject.SetActive(false);

		if(LevelNumber==1)
		{
			if(Coins>=20000)
			{
				Coins=Coins-20000;
				PlayerPrefs.SetInt("CoinsEarned",Coins);
				PlayerPrefs.SetInt("IsLevel2Bought?",1);
				// Updating the in-memory flag lets the next Update switch the panels without
				// rereading PlayerPrefs.
				LevelUnlocked[LevelNumber]=1;
				AdManager.Instance.ShowInterstitail ();
				AdManager.Instance.InterStartApp ();
			}

			else 
			{
				BuyPanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(LevelNumber==2)
		{
			if(Coins>=40000)
			{
				Coins=Coins-40000;
				PlayerPrefs.SetInt("CoinsEarned",Coins);
				PlayerPrefs.SetInt("IsLevel3Bought?",1);
				LevelUnlocked[LevelNumber]=1;
			}
			
			else 
			{
				BuyPanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
			
		}
		if(LevelNumber==3)
		{
			if(Coins>=45000)
			{
				Coins=Coins-45000;
				PlayerPrefs.SetInt("CoinsEarned",Coins);
				PlayerPrefs.SetInt("IsLevel4Bought?",1);
				LevelUnlocked[LevelNumber]=1;
			}
			
			else 
			{
				BuyPanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(LevelNumber==4)
		{
			if(Coins>=55000)
			{
				Coins=Coins-55000;
				PlayerPrefs.SetInt("CoinsEarned",Coins);
				PlayerPrefs.SetInt("IsLevel5Bought?",1);
				LevelUnlocked[LevelNumber]=1;
			}
			
			else 
			{
				BuyPanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(LevelNumber==5)
		{
			if(Coins>=70000)
			{
				Coins=Coins-70000;
				PlayerPrefs.SetInt("CoinsEarned",Coins);
				PlayerPrefs.SetInt("IsLevel6Bought?",1);
				LevelUnlocked[LevelNumber]=1;
			}
			
			else 
			{
				NotEnoughMoney.gameObject.SetActive(true);
				BuyPanel.gameObject.SetActive(false);
			}
		}
		if(LevelNumber==6)
		{
			if(Coins>=80000)
			{
				Coins=Coins-80000;
				PlayerPrefs.SetInt("CoinsEarned",Coins);
				PlayerPrefs.SetInt("IsLevel7Bought?",1);
				LevelUnlocked[LevelNumber]=1;
			}
			
			else 
			{
				BuyPanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(LevelNumber==7)
		{
			if(Coins>=100000)
			{
				Coins=Coins-100000;
				PlayerPrefs.SetInt("CoinsEarned",Coins);
				PlayerPrefs.SetInt("IsLevel8Bought?",1);
				LevelUnlocked[LevelNumber]=1;
			}
			
			else 
			{
				BuyPanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(LevelNumber==8)
		{
			if(Coins>=150000)
			{
				Coins=Coins-150000;
				PlayerPrefs.SetInt("CoinsEarned",Coins);
				PlayerPrefs.SetInt("IsLevel9Bought?",1);
				LevelUnlocked[LevelNumber]=1;
			}
			
			else 
			{
				BuyPanel.gameObject.SetActive(false);
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}

			
	}
	
	/// <summary>
	/// Saves the index under "SelectedLevel" and loads the scene at build index LevelNumber + 3.
	/// For example, index 0 loads scene 3.
	/// </summary>
	public void SelectVehicle()
	{
		
		audio.clip=ButtonClickSound;
		audio.Play();
		PlayerPrefs.SetInt("SelectedLevel",LevelNumber);
		LoadImage.gameObject.SetActive(true);
		Application.LoadLevel(LevelNumber+3);
		AdManager.Instance.ShowBanner();
		AdManager.Instance.BannerStartApp();
	}
	
	void showInterstitial () {
		
	}

	public void Store()
	{
		storePic.SetActive(true);
	}

	public void StoreCancel()
	{
		storePic.SetActive(false);
	}
}
