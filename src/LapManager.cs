/*
 * Runs one race level. Start reads the selected level from PlayerPrefs and sets the lap target and
 * par time. Each frame, Update scores drifts, refreshes the HUD, and lets Escape bank coins and
 * return to scene 1. Drift points grow in DriftTemporaryCount while the car controller's static
 * flag is raised, and are multiplied into DriftCount when it drops unless CollisionDetection
 * flagged the drift. OnTriggerEnter counts a lap only when both SubPointsScript checkpoints are
 * set; on the last lap it turns the whole-second Timer into a time score against the stored best,
 * records per-level bests and adds coins to the PlayerPrefs bank. Invoke drives the one-second
 * timer, the drift popup, its delayed clearing and the delayed completion panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Advertisements;


public class LapManager : MonoBehaviour {

	/// <summary>
	/// Lap number shown in the HUD. It starts at 1 and becomes completed laps plus one after each
	/// counted crossing that does not finish the race.
	/// </summary>
	private int LapNo=1;
	/// <summary>
	/// Laps completed. The race finishes on the crossing that makes this equal NoOfLapsToPass.
	/// </summary>
	private int NoOfLapsPasses;
	 /// <summary>
	 /// Drift points banked so far. At the finish the time score is added, so from then on it holds
	 /// the total score.
	 /// </summary>
	 int DriftCount;
	private bool FirstTime=true;
    /// <summary>
    /// Whole seconds counted by TimeFromStart, starting one second after Start. This, not the
    /// displayed decimalTime, is what the finish compares with MaxFinishTime and the stored best
    /// time.
    /// </summary>
    private int Timer;
    public Text LapNoTxt,TimeTxt,DriftCounterTxt,Xstate;
    public Text TempDriftCounterTxt;
    public Text TotalCoinsEarnedTxt;
    /// <summary>
    /// Points of the drift in progress. It grows by 8 per drifting frame and is reset to 0 by
    /// RemoveTempDrift.
    /// </summary>
    private int DriftTemporaryCount;
    public GameObject LevelComplete;
    public Text TotalSettingCoinsEarned;
    public Text New;
    public Text LevTotalScore,LevCoinsEarned,LevDriftScore,LevDriftCoins,LevTimeScore,LevTimeCoins,LevelBestScore,LevFinishTime;
    /// <summary>
    /// EdgeCoins is reused. During the finish it first holds the total score for the best-score
    /// check, then the coins earned.
    /// </summary>
    private int EdgeCoins,TimeCoins;
    private int TimeScore;
    private int BestFinishTime;
    private int CoinsEarned;
    public static int SkipingCount;
    public GameObject MainCamera,RccCamera;
    /// <summary>
    /// Multiplier flags for the current drift. Each new drift starts at 8, in the unmultiplied band
    /// that clears all four, and the count only climbs, so at most one flag is true when the drift
    /// is scored.
    /// </summary>
    private bool x2,x3,x4,x5;
    /// <summary>
    /// False while a drift is in progress and right after start; true once a drift has been
    /// settled. Because it starts false, the first non-drifting frame settles an empty drift with a
    /// count of 0, which adds nothing.
    /// </summary>
    private bool OneTime;
    /// <summary>
    /// Static flag read by TimeFromStart; while it is true the timer does not count.
    /// </summary>
    public static bool LevelDone;
    public static int LevelNo=1;
    public GameObject LoadImage;
    /// <summary>
    /// Amber colour used for the popup while a drift runs; red and green mark how it ended.
    /// </summary>
    Color OrigionalColor;

    /// <summary>
    /// Par time in seconds. Start overwrites it and NoOfLapsToPass for levels 0 to 8. As statics,
    /// they keep their last values across scene loads, so any other level number reuses whatever
    /// the previous level set.
    /// </summary>
    public static int MaxFinishTime=80;
    public static int NoOfLapsToPass = 2;

    void Start()
    {
        OrigionalColor = new Color(255 / 255f, 180 / 255f, 20 / 255f, 1);
        // Timer's first tick comes one second after Start; TimeFromStart then reschedules itself.
        Invoke("TimeFromStart", 1f);

        // A missing key defaults to level 1. The level number also picks which best-time and
        // best-score keys the finish uses.
        LevelNo = PlayerPrefs.GetInt("SelectedLevel", 1);

        // Lap counts are 1 for levels 0 to 3, 2 for levels 4 to 7 and 3 for level 8.
        switch (LevelNo)
        {
            case 0:
                LapManager.NoOfLapsToPass = 1;
                MaxFinishTime = 400;
                break;
            case 1:
                LapManager.NoOfLapsToPass = 1;
                MaxFinishTime = 750;
                break;
            case 2:
                LapManager.NoOfLapsToPass = 1;
                MaxFinishTime = 620;
                break;
            case 3:
                LapManager.NoOfLapsToPass = 1;
                MaxFinishTime = 620;
                break;
            case 4:
                LapManager.NoOfLapsToPass = 2;
                MaxFinishTime = 620;
                break;
            case 5:
                LapManager.NoOfLapsToPass = 2;
                MaxFinishTime = 620;
                break;
            case 6:
                LapManager.NoOfLapsToPass = 2;
                MaxFinishTime = 620;
                break;
            case 7:
                LapManager.NoOfLapsToPass = 2;
                MaxFinishTime = 620;
                break;
            case 8:
                LapManager.NoOfLapsToPass = 3;
                MaxFinishTime = 620;
                break;
        }

    }

    /// <summary>
    /// Seconds since the level began, summed from frame deltas. It drives the on-screen clock and
    /// the finish time shown, not the scoring.
    /// </summary>
    private float decimalTime = 0;


    void Update ()
	{
        // The coin bank is read from PlayerPrefs every frame, so the label follows changes made by
        // the Escape and finish paths.
        int totalCoins = PlayerPrefs.GetInt("CoinsEarned", 0);
        TotalSettingCoinsEarned.text = ""+totalCoins;

        // Exposes the live drift points to other scripts through a static field, refreshed every
        // frame. Once the last lap is in, the finish has paid them, so nothing is left to bank.
        SkipingCount = NoOfLapsPasses < NoOfLapsToPass ? DriftCount : 0;
        // The coins are written to PlayerPrefs before the loading image is shown and scene 1 is
        // loaded, so an abandoned race still keeps its banked drift coins.
        if (Input.GetKey(KeyCode.Escape))
        {
            
            // Escape banks only DriftCount / 24 coins. For example, 1000 drift points bank 41
            // coins. No time score is added here, and no best time or best score is stored. After
            // the finish it banks nothing, since the finish has paid the coins.
            EdgeCoins = NoOfLapsPasses < NoOfLapsToPass ? DriftCount / 24 : 0;
            CoinsEarned = PlayerPrefs.GetInt("CoinsEarned", 0);
            CoinsEarned = CoinsEarned + EdgeCoins;
            PlayerPrefs.SetInt("CoinsEarned", CoinsEarned);
            showInterstitial();
            LoadImage.gameObject.SetActive(true);
            SceneManager.LoadScene(1);
        }

        // While the controller's static flag is up, each frame extends the current drift. The
        // first frame after it drops runs the else-if branch only once, because that branch sets
        // OneTime back to true.
        if(RCC_CarControllerV3.NowShowDriftingText==true)
        {
            // A new drift clears the last one's points at once, so its pending clear can't zero it.
            if (OneTime == true)
            {
                CancelInvoke("RemoveTempDrift");
                RemoveTempDrift();
            }
            OneTime = false;
            // Amber is restored every drifting frame, because the ending branch leaves the popup
            // red or green.
            TempDriftCounterTxt.color = OrigionalColor;
            DriftTemporaryCount = DriftTemporaryCount + 8;
            // The count rises by 8 per frame, so it lands exactly on 2000, 4000 and 5000. Each of
            // those values starts the band above it: 2000 is x3, 4000 is x4 and 5000 is x5. The
            // growth rate follows the frame rate.
            if(DriftTemporaryCount >500 && DriftTemporaryCount<2000)
            {
                x2 = true;
                Xstate.text = "x2";

               
            }
            else if (DriftTemporaryCount >= 2000 && DriftTemporaryCount < 4000)
            {
                Xstate.text = "x3";
                x3 = true;
                x2 = false;
            }
            else if (DriftTemporaryCount >= 4000 && DriftTemporaryCount < 5000)
            {
                Xstate.text = "x4";
                x4 = true;
                x3 = false;
                x2 = false;
            }
            else if (DriftTemporaryCount >= 5000)
            {
                Xstate.text = "x5";
                x5 = true;
                x4 = false;
                x3 = false;
                x2 = false;
            }
            else
            {
                // Counts from 1 to 500 carry no multiplier and clear every flag. The first frame
                // of every drift, at 8, lands here, and that is what clears flags left from the
                // previous drift.
                Xstate.text = "";
                x5 = false;
                x4 = false;
                x3 = false;
                x2 = false;
            }
            // A popup refresh is queued 0.1 s later on every drifting frame. Drifting reads the
            // count as it is when it runs, and turns the popup red if the drift has been flagged
            // meanwhile.
            Invoke("Drifting", 0.1f);

        }
        else if(OneTime == false)
        {
            OneTime = true;
            // A drift flagged by CollisionDetection shows in red and banks nothing. Its count is
            // still displayed and is cleared 0.2 s later.
            if(CollisionDetection.NoDrifting==true)
            {
                TempDriftCounterTxt.color = Color.red;

                

                if (DriftTemporaryCount > 0)
                {
                    TempDriftCounterTxt.text = "+" + DriftTemporaryCount;
                }

                Invoke("RemoveTempDrift", 0.2f);
            }
            else
            {
                // A clean drift shows in green and is banked below.
                TempDriftCounterTxt.color = Color.green;
                if (DriftTemporaryCount > 0)
                {
                    TempDriftCounterTxt.text = "+" + DriftTemporaryCount;
                }

                Invoke("RemoveTempDrift", 0.2f);

               

                // Only one flag can be set, so one multiplier applies. Drifts up to 2500 also get
                // their count once more: 1000 points at x2 bank 2000 + 1000 = 3000, 3000 points at
                // x3 bank 9000, and 400 points with no flag bank 400.
                if (x2==true)
                {
                    DriftCount = DriftCount + DriftTemporaryCount * 2;
                }
                if (x3 == true)
                {
                    DriftCount = DriftCount + DriftTemporaryCount * 3;
                }
                if (x4 == true)
                {
                    DriftCount = DriftCount + DriftTemporaryCount * 4;
                }
                if (x5 == true)
                {
                    DriftCount = DriftCount + DriftTemporaryCount * 5;
                }
                if (DriftTemporaryCount <= 2500)
                {
                    DriftCount = DriftCount + DriftTemporaryCount;
                }



            }

        }
        

        DriftCounterTxt.text = "Drift: " + DriftCount;

        LapNoTxt.text = "Lap: " + LapNo + "/"+ NoOfLapsToPass;

        // decimalTime keeps accumulating every frame, including after the finish.
        decimalTime += Time.deltaTime;
        float minutes = Mathf.Floor(decimalTime / 60);
        float seconds = Mathf.Floor(decimalTime % 60);
        // For example, 75.42 s shows "01 : 15 : 42".
        float hundredths = Mathf.Floor((decimalTime * 100) % 100);
        TimeTxt.text = string.Format("{0:00} : {1:00} : {2:00}", minutes, seconds, hundredths);






    }
    /// <summary>
    /// Delayed popup refresh queued from Update. It writes the count only when it is positive, so a
    /// refresh that lands after RemoveTempDrift zeroed the count leaves the popup empty.
    /// </summary>
    void Drifting()
    {
        if (CollisionDetection.NoDrifting == true)
        {
            TempDriftCounterTxt.color = Color.red;
        }
        if (DriftTemporaryCount > 0)
        {
            TempDriftCounterTxt.text = "+" + DriftTemporaryCount;
        }
    }

    /// <summary>
    /// Fires for any collider entering this trigger, as no tag or layer is checked here. A lap
    /// counts only when both SubPointsScript checkpoint flags are set. If only one is set, it is
    /// cleared, so the car must pass both checkpoints again; with neither set, nothing happens.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("main");
        if(SubPointsScript.FirstSubPoint==true && SubPointsScript.SecondSubPoint==false)
        {
            SubPointsScript.FirstSubPoint = false;
        }
        // The first block clears FirstSubPoint only when SecondSubPoint is false, so at most one
        // of these two blocks fires, and neither fires when both flags are true.
        if (SubPointsScript.FirstSubPoint == false && SubPointsScript.SecondSubPoint == true)
        {
            SubPointsScript.SecondSubPoint = false;
        }

        if (SubPointsScript.FirstSubPoint==true && SubPointsScript.SecondSubPoint==true)
        {
            Debug.Log("hi");
            SubPointsScript.FirstSubPoint = false;
            SubPointsScript.SecondSubPoint = false;
            NoOfLapsPasses = NoOfLapsPasses + 1;
            // With a target of 2, the first counted crossing makes the count 1 and LapNo 2, and
            // the second makes it 2 and finishes. A later crossing makes the values unequal again,
            // so it only raises LapNo and the finish block does not run a second time.
            if (NoOfLapsPasses != NoOfLapsToPass)
            {
                LapNo=NoOfLapsPasses + 1;
                
            }
           
            if (NoOfLapsPasses == NoOfLapsToPass)
            {
                // Switches from the race camera to the main camera and opens the completion panel
                // after 2 s. The results below are filled in now, so they are ready when the panel
                // appears.
                RccCamera.gameObject.SetActive(false);
                MainCamera.gameObject.SetActive(true);
                Invoke("LevelCompleted", 2f);
                LevDriftScore.text = "" + DriftCount;
                // Drift coins are one per 24 points, truncated: 12000 points give 500.
                LevDriftCoins.text = "" + DriftCount / 24;
                // The finish time shown comes from the display clock decimalTime, while the
                // scoring below uses the whole-second Timer.
                float minutes = Mathf.Floor(decimalTime / 60);
                float seconds = Mathf.Floor(decimalTime % 60);
                float hundredths = Mathf.Floor((decimalTime * 100) % 100);
                LevFinishTime.text = string.Format("{0:00} : {1:00} : {2:00}", minutes, seconds, hundredths);
                // Each case runs the same rules with its own keys. Level 0 uses
                // BestFinishTimeLevel1 and BestScoreLevel1, and a level n from 1 to 8 uses
                // BestFinishTime and BestScore followed by n + 1. Other level numbers match no
                // case, so TimeScore keeps its last value (0 on a first finish) and no bests are
                // read or stored.
                switch (LevelNo)
                {
                    
                  case 0:
                       
                       // Finishing over par gives a negative time score of 5000 per second over:
                       // par 620 and Timer 630 give -50000. Finishing exactly at par falls through
                       // to the best-time check.
                       if (Timer > MaxFinishTime)
                        {
                            TimeScore = (MaxFinishTime - Timer) * 5000;
                        }
                        else if (Timer < PlayerPrefs.GetInt("BestFinishTimeLevel1",100000))
                        {
                            // 100000 is the default for no stored best. The first finish within
                            // par therefore scores 0 and only records its time.
                            BestFinishTime = PlayerPrefs.GetInt("BestFinishTimeLevel1", 100000);
                            if (BestFinishTime ==100000)
                            {
                                TimeScore = 0;

                                    PlayerPrefs.SetInt("BestFinishTimeLevel1", Timer);
                            }
                                else
                                {
                                // Beating the stored best earns 5000 per second saved: best 600
                                // and Timer 590 give 50000. In both branches the new time is then
                                // stored as the best.
                                TimeScore = (BestFinishTime - Timer) * 5000;
                            }
                                PlayerPrefs.SetInt("BestFinishTimeLevel1", Timer);

                           
                        }
                        else
                        {
                            // Within par but not faster than the best, there is no time score and
                            // the stored best stays.
                            TimeScore = 0;
                        }

                        // Here EdgeCoins is the level's total score, compared with the stored best
                        // score. It is overwritten with the coin amount after the switch.
                        EdgeCoins = DriftCount + TimeScore;

                         
                       
                          // Only a strictly higher score replaces the stored best and shows the
                          // New label; otherwise the stored best is displayed.
                          if (EdgeCoins > PlayerPrefs.GetInt("BestScoreLevel1", 0))
                          {
                            New.gameObject.SetActive(true);
                            LevelBestScore.text = "" + EdgeCoins;
                              PlayerPrefs.SetInt("BestScoreLevel1", EdgeCoins);
                          }
                          else
                          {
                              LevelBestScore.text = "" + PlayerPrefs.GetInt("BestScoreLevel1", 0);
                          }
                    break;
                    // Cases 1 to 8 repeat case 0 step for step, differing only in their
                    // PlayerPrefs keys. MaxFinishTime was already set for the level in Start.
                    case 1:

                        if (Timer > MaxFinishTime)
                        {
                            TimeScore = (MaxFinishTime - Timer) * 5000;
                        }
                        else if (Timer < PlayerPrefs.GetInt("BestFinishTime2", 100000))
                        {
                            BestFinishTime = PlayerPrefs.GetInt("BestFinishTime2", 100000);
                            if (BestFinishTime == 100000)
                            {
                                TimeScore = 0;

                                PlayerPrefs.SetInt("BestFinishTime2", Timer);
                            }
                            else
                            {
                                TimeScore = (BestFinishTime - Timer) * 5000;
                            }
                            PlayerPrefs.SetInt("BestFinishTime2", Timer);


                        }
                        else
                        {
                            TimeScore = 0;
                        }

                        EdgeCoins = DriftCount + TimeScore;




                        if (EdgeCoins > PlayerPrefs.GetInt("BestScore2", 0))
                        {
                            New.gameObject.SetActive(true);
                            LevelBestScore.text = "" + EdgeCoins;
                            PlayerPrefs.SetInt("BestScore2", EdgeCoins);
                        }
                        else
                        {
                            LevelBestScore.text = "" + PlayerPrefs.GetInt("BestScore2", 0);
                        }
                        break;
                    case 2:

                        if (Timer > MaxFinishTime)
                        {
                            TimeScore = (MaxFinishTime - Timer) * 5000;
                        }
                        else if (Timer < PlayerPrefs.GetInt("BestFinishTime3", 100000))
                        {
                            BestFinishTime = PlayerPrefs.GetInt("BestFinishTime3", 100000);
                            if (BestFinishTime == 100000)
                            {
                                TimeScore = 0;

                                PlayerPrefs.SetInt("BestFinishTime3", Timer);
                            }
                            else
                            {
                                TimeScore = (BestFinishTime - Timer) * 5000;
                            }
                            PlayerPrefs.SetInt("BestFinishTime3", Timer);


                        }
                        else
                        {
                            TimeScore = 0;
                        }

                        EdgeCoins = DriftCount + TimeScore;




                        if (EdgeCoins > PlayerPrefs.GetInt("BestScore3", 0))
                        {
                            New.gameObject.SetActive(true);
                            LevelBestScore.text = "" + EdgeCoins;
                            PlayerPrefs.SetInt("BestScore3", EdgeCoins);
                        }
                        else
                        {
                            LevelBestScore.text = "" + PlayerPrefs.GetInt("BestScore3", 0);
                        }
                        break;
        case 3:

                        if (Timer > MaxFinishTime)
                        {
                            TimeScore = (MaxFinishTime - Timer) * 5000;
                        }
                        else if (Timer < PlayerPrefs.GetInt("BestFinishTime4", 100000))
                        {
                            BestFinishTime = PlayerPrefs.GetInt("BestFinishTime4", 100000);
                            if (BestFinishTime == 100000)
                            {
                                TimeScore = 0;

                                PlayerPrefs.SetInt("BestFinishTime4", Timer);
                            }
                            else
                            {
                                TimeScore = (BestFinishTime - Timer) * 5000;
                            }
                            PlayerPrefs.SetInt("BestFinishTime4", Timer);


                        }
                        else
                        {
                            TimeScore = 0;
                        }

                        EdgeCoins = DriftCount + TimeScore;




                        if (EdgeCoins > PlayerPrefs.GetInt("BestScore4", 0))
                        {
                            New.gameObject.SetActive(true);
                            LevelBestScore.text = "" + EdgeCoins;
                            PlayerPrefs.SetInt("BestScore4", EdgeCoins);
                        }
                        else
                        {
                            LevelBestScore.text = "" + PlayerPrefs.GetInt("BestScore4", 0);
                        }
                        break;
                    case 4:

                        if (Timer > MaxFinishTime)
                        {
                            TimeScore = (MaxFinishTime - Timer) * 5000;
                        }
                        else if (Timer < PlayerPrefs.GetInt("BestFinishTime5", 100000))
                        {
                            BestFinishTime = PlayerPrefs.GetInt("BestFinishTime5", 100000);
                            if (BestFinishTime == 100000)
                            {
                                TimeScore = 0;

                                PlayerPrefs.SetInt("BestFinishTime5", Timer);
                            }
                            else
                            {
                                TimeScore = (BestFinishTime - Timer) * 5000;
                            }
                            PlayerPrefs.SetInt("BestFinishTime5", Timer);


                        }
                        else
                        {
                            TimeScore = 0;
                        }

                        EdgeCoins = DriftCount + TimeScore;




                        if (EdgeCoins > PlayerPrefs.GetInt("BestScore5", 0))
                        {
                            New.gameObject.SetActive(true);
                            LevelBestScore.text = "" + EdgeCoins;
                            PlayerPrefs.SetInt("BestScore5", EdgeCoins);
                        }
                        else
                        {
                            LevelBestScore.text = "" + PlayerPrefs.GetInt("BestScore5", 0);
                        }
                        break;
                    case 5:

                        if (Timer > MaxFinishTime)
                        {
                            TimeScore = (MaxFinishTime - Timer) * 5000;
                        }
                        else if (Timer < PlayerPrefs.GetInt("BestFinishTime6", 100000))
                        {
                            BestFinishTime = PlayerPrefs.GetInt("BestFinishTime6", 100000);
                            if (BestFinishTime == 100000)
                            {
                                TimeScore = 0;

                                PlayerPrefs.SetInt("BestFinishTime6", Timer);
                            }
                            else
                            {
                                TimeScore = (BestFinishTime - Timer) * 5000;
                            }
                            PlayerPrefs.SetInt("BestFinishTime6", Timer);


                        }
                        else
                        {
                            TimeScore = 0;
                        }

                        EdgeCoins = DriftCount + TimeScore;




                        if (EdgeCoins > PlayerPrefs.GetInt("BestScore6", 0))
                        {
                            New.gameObject.SetActive(true);
                            LevelBestScore.text = "" + EdgeCoins;
                            PlayerPrefs.SetInt("BestScore6", EdgeCoins);
                        }
                        else
                        {
                            LevelBestScore.text = "" + PlayerPrefs.GetInt("BestScore6", 0);
                        }
                        break;
                    case 6:

                        if (Timer > MaxFinishTime)
                        {
                            TimeScore = (MaxFinishTime - Timer) * 5000;
                        }
                        else if (Timer < PlayerPrefs.GetInt("BestFinishTime7", 100000))
                        {
                            BestFinishTime = PlayerPrefs.GetInt("BestFinishTime7", 100000);
                            if (BestFinishTime == 100000)
                            {
                                TimeScore = 0;

                                PlayerPrefs.SetInt("BestFinishTime7", Timer);
                            }
                            else
                            {
                                TimeScore = (BestFinishTime - Timer) * 5000;
                            }
                            PlayerPrefs.SetInt("BestFinishTime7", Timer);


                        }
                        else
                        {
                            TimeScore = 0;
                        }

                        EdgeCoins = DriftCount + TimeScore;




                        if (EdgeCoins > PlayerPrefs.GetInt("BestScore7", 0))
                        {
                            New.gameObject.SetActive(true);
                            LevelBestScore.text = "" + EdgeCoins;
                            PlayerPrefs.SetInt("BestScore7", EdgeCoins);
                        }
                        else
                        {
                            LevelBestScore.text = "" + PlayerPrefs.GetInt("BestScore7", 0);
                        }
                        break;
                    case 7:

                        if (Timer > MaxFinishTime)
                        {
                            TimeScore = (MaxFinishTime - Timer) * 5000;
                        }
                        else if (Timer < PlayerPrefs.GetInt("BestFinishTime8", 100000))
                        {
                            BestFinishTime = PlayerPrefs.GetInt("BestFinishTime8", 100000);
                            if (BestFinishTime == 100000)
                            {
                                TimeScore = 0;

                                PlayerPrefs.SetInt("BestFinishTime8", Timer);
                            }
                            else
                            {
                                TimeScore = (BestFinishTime - Timer) * 5000;
                            }
                            PlayerPrefs.SetInt("BestFinishTime8", Timer);


                        }
                        else
                        {
                            TimeScore = 0;
                        }

                        EdgeCoins = DriftCount + TimeScore;




                        if (EdgeCoins > PlayerPrefs.GetInt("BestScore8", 0))
                        {
                            New.gameObject.SetActive(true);
                            LevelBestScore.text = "" + EdgeCoins;
                            PlayerPrefs.SetInt("BestScore8", EdgeCoins);
                        }
                        else
                        {
                            LevelBestScore.text = "" + PlayerPrefs.GetInt("BestScore8", 0);
                        }
                        break;
                    case 8:

                        if (Timer > MaxFinishTime)
                        {
                            TimeScore = (MaxFinishTime - Timer) * 5000;
                        }
                        else if (Timer < PlayerPrefs.GetInt("BestFinishTime9", 100000))
                        {
                            BestFinishTime = PlayerPrefs.GetInt("BestFinishTime9", 100000);
                            if (BestFinishTime == 100000)
                            {
                                TimeScore = 0;

                                PlayerPrefs.SetInt("BestFinishTime9", Timer);
                            }
                            else
                            {
                                TimeScore = (BestFinishTime - Timer) * 5000;
                            }
                            PlayerPrefs.SetInt("BestFinishTime9", Timer);


                        }
                        else
                        {
                            TimeScore = 0;
                        }

                        EdgeCoins = DriftCount + TimeScore;




                        if (EdgeCoins > PlayerPrefs.GetInt("BestScore9", 0))
                        {
                            New.gameObject.SetActive(true);
                            LevelBestScore.text = "" + EdgeCoins;
                            PlayerPrefs.SetInt("BestScore9", EdgeCoins);
                        }
                        else
                        {
                            LevelBestScore.text = "" + PlayerPrefs.GetInt("BestScore9", 0);
                        }
                        break;
                }
                // C# integer division truncates toward zero, so a negative time score costs coins:
                // -50000 gives -2083, and 50000 gives 2083.
                TimeCoins = TimeScore / 24;
                LevTimeScore.text = ""+TimeScore;
                LevTimeCoins.text = "" + TimeCoins;
                
                // Coins for the run: 12000 drift points and a time score of 50000 give 500 + 2083
                // = 2583.
                EdgeCoins = DriftCount/24+TimeCoins;

                LevCoinsEarned.text = "" + EdgeCoins;

                // DriftCount becomes the total score, and Update's drift label shows it from now
                // on. SkipingCount and Escape no longer pay from it, because the lap target has
                // been met.
                DriftCount = DriftCount + TimeScore;

                LevTotalScore.text = ""+ DriftCount;

                // The coins go straight into the PlayerPrefs bank, so a negative total lowers the
                // bank.
                CoinsEarned = PlayerPrefs.GetInt("CoinsEarned", 0);
                CoinsEarned = CoinsEarned + EdgeCoins;
                PlayerPrefs.SetInt("CoinsEarned", CoinsEarned);
                TotalCoinsEarnedTxt.text = ""+CoinsEarned;
            }
        }

    }

    /// <summary>
    /// Ticks once per second through Invoke, each call scheduling the next. Once LevelDone is true
    /// it neither counts nor reschedules, so this instance's timer stays stopped even if the flag
    /// is cleared later.
    /// </summary>
    void TimeFromStart()
    {
        
        if (LevelDone==false)
        {
            Invoke("TimeFromStart", 1f);
            Timer=Timer+1;

            

        }
    }

    /// <summary>
    /// Runs 2 s after the finishing crossing. It shows an ad through Unity Ads, then the completion
    /// panel, whose results are already filled in.
    /// </summary>
    void LevelCompleted()
    {
        Advertisement.Show();
        LevelComplete.gameObject.SetActive(true);
    }
    /// <summary>
    /// Ends the popup for the last drift. The x flags are not reset here; the next drift's first
    /// frame clears them. Resetting NoDrifting makes a collision flag apply to one drift only.
    /// </summary>
    void RemoveTempDrift()
    {
        Xstate.text = "";
        TempDriftCounterTxt.text = "";
        CollisionDetection.NoDrifting = false;
        DriftTemporaryCount = 0;

    }

    private void showInterstitial()
    {
    }

    

}
