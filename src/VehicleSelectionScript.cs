/*
 * Runs a garage screen where the player browses vehicles, sees their stats and price, buys them
 * with saved coins and picks one before the next scene loads. The shown vehicle is tracked by
 * VehicleNumber, which NextVehicle and PreviousVehicle change and Update reads every frame to spin
 * the model, set the stat bars and price texts, and switch between buy and select controls. Coins
 * and ownership flags are read from PlayerPrefs in Start and written back by BuyVehicle, so a
 * purchase only shows up once both the saved keys and the in-memory array are updated.
 * SelectVehicle saves the chosen index and loads another scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelectionScript : MonoBehaviour
{
  
    /// <summary>
    /// Hidden together with Noads in Awake once the saved ads flag equals 1.
    /// </summary>
    public GameObject AdObject;

    public GameObject Noads;

    public GameObject storePic1;

    /// <summary>
    /// Vehicle models in browsing order; exactly one is meant to be active, and its position
    /// matches the index in VehicleBought and the price branches.
    /// </summary>
    public GameObject[] Vehicle;

    /// <summary>
    /// Index of the vehicle on display; it starts at 0 and is kept inside the bounds of Vehicle by
    /// the wrap-around in NextVehicle and PreviousVehicle.
    /// </summary>
    private int VehicleNumber;



    /// <summary>
    /// Stat bars whose size (0 to 1, set in quarter steps) Update assigns for the current vehicle.
    /// </summary>
    public Scrollbar DriftBar;

    public Scrollbar AccelerationBar;

    public Scrollbar ControlBar;

    public Scrollbar TopSpeedBar;

    /// <summary>
    /// Update shows this panel for owned vehicles and swaps it for BuyButton and PricePanel when
    /// the vehicle is not owned.
    /// </summary>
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
    /// In-memory coin balance, loaded in Start and saved back to "CoinsEarned" after each purchase.
    /// </summary>
    private int Coins;

    public AudioSource audio;

    public AudioClip ButtonClickSound;

    /// <summary>
    /// Turntable speed in degrees per second, so a model turns fully every 360 / 20 = 18 seconds.
    /// </summary>
    private float Speed = 20f;


    private int Music;

    /// <summary>
    /// Ownership flags per vehicle index, 1 for owned and 0 for not; it has nine slots, so Vehicle
    /// should not hold more than nine models or Update would index past it.
    /// </summary>
    private int[] VehicleBought = new int[9];

    private void Awake()
    {
        // Exits early only to hide the ad objects; with no saved value GetInt returns 0 and both
        // stay active.
        if (PlayerPrefs.GetInt("AdsRemovel") == 1)
        {
            this.AdObject.SetActive(false);
            this.Noads.SetActive(false);
            return;
        }

    }

    private void Start()
    {
        // Coins default to 0 when nothing has been saved yet.
        this.Coins = PlayerPrefs.GetInt("CoinsEarned", 0);
        // The first two vehicles default to 1, so they count as owned on a fresh install; the
        // others default to 0.
        this.VehicleBought[0] = PlayerPrefs.GetInt("IsVehicle1Bought?", 1);
        this.VehicleBought[1] = PlayerPrefs.GetInt("IsVehicle2Bought?", 1);
        this.VehicleBought[2] = PlayerPrefs.GetInt("IsVehicle3Bought?");
        this.VehicleBought[3] = PlayerPrefs.GetInt("IsVehicle4Bought?");
        this.VehicleBought[4] = PlayerPrefs.GetInt("IsVehicle5Bought?");
        this.VehicleBought[5] = PlayerPrefs.GetInt("IsVehicle6Bought?");
        this.VehicleBought[6] = PlayerPrefs.GetInt("IsVehicle7Bought?");
        this.VehicleBought[7] = PlayerPrefs.GetInt("IsVehicle8Bought?");
        this.VehicleBought[8] = PlayerPrefs.GetInt("IsVehicle9Bought?");
        // Both banner calls run after the saved values are loaded, on every visit to this screen.
        AdManager.Instance.ShowBanner();
        AdManager.Instance.BannerStartApp();
    }

    private void Update()
    {
        // Refreshed every frame, so the label follows the balance right after a purchase without
        // extra code.
        this.CoinsTxt.text = string.Empty + this.Coins;
        // Rotates around the negative up axis, so the model spins the opposite way to a positive
        // yaw; scaling by deltaTime keeps the speed the same at any frame rate.
        this.Vehicle[this.VehicleNumber].transform.Rotate(-Vector3.up * (this.Speed * Time.deltaTime));
        // The buy or select controls are chosen again every frame from the flag, so a purchase
        // switches the panels on the next frame.
        if (this.VehicleBought[this.VehicleNumber] == 0)
        {
            this.BuyButton.gameObject.SetActive(true);
            this.SelectBtnPanel.gameObject.SetActive(false);
            this.PricePanel.gameObject.SetActive(true);
        }
        else
        {
            this.BuyButton.gameObject.SetActive(false);
            this.SelectBtnPanel.gameObject.SetActive(true);
            this.PricePanel.gameObject.SetActive(false);
        }
        // Index 0 sets only the bars; its price texts are not touched, and PricePanel stays hidden
        // while that vehicle is owned.
        if (this.VehicleNumber == 0)
        {
            this.TopSpeedBar.size = 0.25f;
            this.DriftBar.size = 0.5f;
            this.AccelerationBar.size = 0.25f;
            this.ControlBar.size = 0.25f;
        }
        if (this.VehicleNumber == 1)
        {
            this.TopSpeedBar.size = 0.5f;
            this.DriftBar.size = 0.5f;
            this.AccelerationBar.size = 0.25f;
            this.ControlBar.size = 0.5f;
            // Both price labels show the same text, which matches the amount BuyVehicle deducts
            // for the same index (40,000 here).
            this.VehiclePrice.text = "40,000";
            this.BuyVehiclePrice.text = "40,000";
        }
        if (this.VehicleNumber == 2)
        {
            this.TopSpeedBar.size = 0.5f;
            this.DriftBar.size = 0.5f;
            this.AccelerationBar.size = 0.75f;
            this.ControlBar.size = 0.25f;
            this.VehiclePrice.text = "50,000";
            this.BuyVehiclePrice.text = "50,000";
        }
        if (this.VehicleNumber == 3)
        {
            this.TopSpeedBar.size = 0.75f;
            this.DriftBar.size = 0.5f;
            this.AccelerationBar.size = 1f;
            this.ControlBar.size = 0.75f;
            // The text is grouped as "1,00,000" but stands for the 100000 coins checked and
            // deducted for index 3 in BuyVehicle.
            this.VehiclePrice.text = "1,00,000";
            this.BuyVehiclePrice.text = "1,00,000";
        }
        if (this.VehicleNumber == 4)
        {
            this.TopSpeedBar.size = 0.75f;
            this.DriftBar.size = 0.75f;
            this.AccelerationBar.size = 0.5f;
            this.ControlBar.size = 0.5f;
            this.VehiclePrice.text = "1,50,000";
            this.BuyVehiclePrice.text = "1,50,000";
        }
        if (this.VehicleNumber == 5)
        {
            this.TopSpeedBar.size = 0.5f;
            this.DriftBar.size = 0.75f;
            this.AccelerationBar.size = 0.75f;
            this.ControlBar.size = 0.5f;
            this.VehiclePrice.text = "1,75,000";
            this.BuyVehiclePrice.text = "1,75,000";
        }
        if (this.VehicleNumber == 6)
        {
            this.TopSpeedBar.size = 0.75f;
            this.DriftBar.size = 0.75f;
            this.AccelerationBar.size = 1f;
            this.ControlBar.size = 0.5f;
            this.VehiclePrice.text = "2,50,000";
            this.BuyVehiclePrice.text = "2,50,000";
        }
        if (this.VehicleNumber == 7)
        {
            this.TopSpeedBar.size = 1f;
            this.DriftBar.size = 1f;
            this.AccelerationBar.size = 0.75f;
            this.ControlBar.size = 0.25f;
            this.VehiclePrice.text = "3,00,000";
            this.BuyVehiclePrice.text = "3,00,000";
        }
        if (this.VehicleNumber == 8)
        {
            this.TopSpeedBar.size = 0.75f;
            this.DriftBar.size = 1f;
            this.AccelerationBar.size = 1f;
            this.ControlBar.size = 0.75f;
            this.VehiclePrice.text = "5,00,000";
            this.BuyVehiclePrice.text = "5,00,000";
        }
    }

    /// <summary>
    /// Plays the click, then moves one step forward, activating the new model and hiding the
    /// previous one.
    /// </summary>
    public void NextVehicle()
    {

        audio.clip = ButtonClickSound;
        audio.Play();
        // At the last index it wraps; for nine models, going forward from index 8 selects 0 and
        // hides model 8.
        if (this.VehicleNumber != this.Vehicle.Length - 1)
        {
            this.VehicleNumber++;
            this.Vehicle[this.VehicleNumber].gameObject.SetActive(true);
            this.Vehicle[this.VehicleNumber - 1].gameObject.SetActive(false);
            return;
        }
        // Wrap-around case, reached only when the current index is the last one.
        this.VehicleNumber = 0;
        this.Vehicle[this.VehicleNumber].gameObject.SetActive(true);
        this.Vehicle[this.Vehicle.Length - 1].gameObject.SetActive(false);
    }

    /// <summary>
    /// Mirror of NextVehicle: steps back, and from index 0 it wraps to the last model and hides
    /// model 0.
    /// </summary>
    public void PreviousVehicle()
    {

        audio.clip = ButtonClickSound;
        audio.Play();
        if (this.VehicleNumber != 0)
        {
            this.VehicleNumber--;
            this.Vehicle[this.VehicleNumber].gameObject.SetActive(true);
            this.Vehicle[this.VehicleNumber + 1].gameObject.SetActive(false);
            return;
        }
        this.VehicleNumber = this.Vehicle.Length - 1;
        this.Vehicle[this.VehicleNumber].gameObject.SetActive(true);
        this.Vehicle[0].gameObject.SetActive(false);
    }

    /// <summary>
    /// Tries to buy the vehicle on display; index 0 has no branch, so nothing happens for it apart
    /// from the click and the panel closing.
    /// </summary>
    public void BuyVehicle()
    {

        audio.clip = ButtonClickSound;
        audio.Play();
        // The confirmation panel closes first whatever the outcome, so the later calls that close
        // it again change nothing.
        this.BuyPanel.gameObject.SetActive(false);

        // Each branch uses the key "IsVehicle" plus index + 1 plus "Bought?", matching the keys
        // Start reads; for example index 1 writes "IsVehicle2Bought?".
        if (this.VehicleNumber == 1)
        {
            if (this.Coins >= 40000)
            {
                this.Coins -= 40000;
                // The reduced balance is saved before the ownership flag, and the array entry is
                // set as well so Update swaps to the select button without reloading.
                PlayerPrefs.SetInt("CoinsEarned", this.Coins);
                PlayerPrefs.SetInt("IsVehicle2Bought?", 1);
                this.VehicleBought[this.VehicleNumber] = 1;
            }
            else
            {
                this.BuyPanel.gameObject.SetActive(false);
                // With too few coins nothing is deducted or saved; only the warning object is
                // shown.
                this.NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (this.VehicleNumber == 2)
        {
            if (this.Coins >= 50000)
            {
                this.Coins -= 50000;
                PlayerPrefs.SetInt("CoinsEarned", this.Coins);
                PlayerPrefs.SetInt("IsVehicle3Bought?", 1);
                this.VehicleBought[this.VehicleNumber] = 1;
            }
            else
            {
                this.BuyPanel.gameObject.SetActive(false);
                this.NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (this.VehicleNumber == 3)
        {
            if (this.Coins >= 100000)
            {
                this.Coins -= 100000;
                PlayerPrefs.SetInt("CoinsEarned", this.Coins);
                PlayerPrefs.SetInt("IsVehicle4Bought?", 1);
                this.VehicleBought[this.VehicleNumber] = 1;
            }
            else
            {
                this.BuyPanel.gameObject.SetActive(false);
                this.NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (this.VehicleNumber == 4)
        {
            if (this.Coins >= 150000)
            {
                this.Coins -= 150000;
                PlayerPrefs.SetInt("CoinsEarned", this.Coins);
                PlayerPrefs.SetInt("IsVehicle5Bought?", 1);
                this.VehicleBought[this.VehicleNumber] = 1;
            }
            else
            {
                this.BuyPanel.gameObject.SetActive(false);
                this.NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (this.VehicleNumber == 5)
        {
            if (this.Coins >= 175000)
            {
                this.Coins -= 175000;
                PlayerPrefs.SetInt("CoinsEarned", this.Coins);
                PlayerPrefs.SetInt("IsVehicle6Bought?", 1);
                this.VehicleBought[this.VehicleNumber] = 1;
            }
            else
            {
                this.NotEnoughMoney.gameObject.SetActive(true);
                this.BuyPanel.gameObject.SetActive(false);
            }
        }
        if (this.VehicleNumber == 6)
        {
            if (this.Coins >= 250000)
            {
                this.Coins -= 250000;
                PlayerPrefs.SetInt("CoinsEarned", this.Coins);
                PlayerPrefs.SetInt("IsVehicle7Bought?", 1);
                this.VehicleBought[this.VehicleNumber] = 1;
            }
            else
            {
                this.BuyPanel.gameObject.SetActive(false);
                this.NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (this.VehicleNumber == 7)
        {
            if (this.Coins >= 300000)
            {
                this.Coins -= 300000;
                PlayerPrefs.SetInt("CoinsEarned", this.Coins);
                PlayerPrefs.SetInt("IsVehicle8Bought?", 1);
                this.VehicleBought[this.VehicleNumber] = 1;
            }
            else
            {
                this.BuyPanel.gameObject.SetActive(false);
                this.NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (this.VehicleNumber == 8)
        {
            if (this.Coins >= 500000)
            {
                this.Coins -= 500000;
                PlayerPrefs.SetInt("CoinsEarned", this.Coins);
                PlayerPrefs.SetInt("IsVehicle9Bought?", 1);
                this.VehicleBought[this.VehicleNumber] = 1;
                // Only this last branch returns early; the others fall through to later checks,
                // which cannot match because VehicleNumber does not change in this method.
                return;
            }
            this.BuyPanel.gameObject.SetActive(false);
            this.NotEnoughMoney.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Saves the index on display, whether owned or not, under "SelectedVehicle", then shows the
    /// loading image and loads the next scene.
    /// </summary>
    public void SelectVehicle()
    {

        audio.clip = ButtonClickSound;
        audio.Play();
        PlayerPrefs.SetInt("SelectedVehicle", this.VehicleNumber);
        this.LoadImage.gameObject.SetActive(true);
        // Loads build index 2, so the level selection scene must stay at that position in the
        // build settings.
        Application.LoadLevel(2);
        AdManager.Instance.ShowBanner();
        AdManager.Instance.BannerStartApp();
    }

    private void showInterstitial() {  }

    public void RateUs()
    {
        // Opens a fixed store listing address in the system browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.MineVo.realdrift.maxcar.racinggame&hl=en");
    }

    /// <summary>
    /// Store and StoreCancel only toggle storePic1 on and off; they keep no other state.
    /// </summary>
    public void Store()
    {
        storePic1.SetActive(true);   
    }

    public void StoreCancel()
    {
        storePic1.SetActive(false);
    }
}
