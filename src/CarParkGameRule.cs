/*
 * Runs one level of the parking game. Start subscribes to gameplay notifications, loads the level
 * prefab and the user's bus, places the bus at CarStartPoint, and blocks control for a 3-second
 * start light. Update counts the timer down (or up for an editor level), starts the fail flow at
 * zero, and drops trophy cups as time passes the g3st, g2st and g1st thresholds. Notification
 * handlers adjust health, fuel, goods and cash counters. MissionComplete leads to ShowWinInfo,
 * which awards stars and money. Failures go through ShowFail1, which offers the save-me panel
 * before ShowFail.
 */
using UnityEngine;
using NodeCanvas.Framework;
using DarkTonic.MasterAudio;
using DG.Tweening;
using System.Collections.Generic;

public class CarParkGameRule : MonoBehaviour
{
    public Camera2d followCamera;
    public GameObject player;
    public RCCCarControllerV2 userCar;
    public string[] cameraList;
    public CarParkUICtrl uiCtrl;
    public int nowCameraIndex;
    public bool loadExcelData = false;
    public bool isFail = false;
    public int missionCount;
    public GameObject finalPoint;
    public bool EditorLevel = false;
    public bool isPause;
    /// <summary>
    /// Filled by SetMode from ModeInfo. Free mode loads a FreeMode prefab, sets time to 10000,
    /// stops the countdown and pays a flat win reward.
    /// </summary>
    [HideInInspector]
    public bool isFreeMode = false;
    /// <summary>
    /// Counts EatCash pickups, not rating stars; ShowWinInfo pays nowStar times levelData.exmoney.
    /// </summary>
    public int nowStar;
    private int nowGoods;
    private int totalGood;
    public bool SavemeCarSetting = false;

    

    GameDataEditor.GDELevelDataData levelData;
    public List<Vector3> carPositions;
    public List<Vector3> oldPositions;
    public int jicount;
    public Transform shadowcar;
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static CarParkGameRule single;

    [HideInInspector]
    public bool decreaseTime = true;
    public float time = 100;
    public float hp = 3;
    public int level = 1;
    public float nowHp;
    public float nowGas;
    /// <summary>
    /// Cups still held, from 3 down to 0. Update lowers it one step per threshold crossed.
    /// </summary>
    public int nowcupindex = 3;
    public bool isWin = false;
    public GameObject goodjob;
    private bool isGameOver;
    /// <summary>
    /// New-star bonus at 1500 per star; stays 0 when no new best is reached.
    /// </summary>
    private int bonue;
    private int getnewstart;
    /// <summary>
    /// Amount each health pickup adds, capped at MaxHp.
    /// </summary>
    public float EatHpreward = 5;
    public float EatGasreward = 5;
    /// <summary>
    /// Money granted by SuccessGetAdditionRewoard.
    /// </summary>
    private int bonusReward = 1000;
    public SavemePanel savemePanel;
    public GameObject rateUsOverButton;
    
    void Awake()
    {

        single = this;
        ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
    }
    // Use this for initialization
    void Start()
    {
        // Each name matches a handler method below that takes a Notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "GameFail");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");
        NotificationCenter.DefaultCenter.AddObserver(this, "GoodAdd");
        NotificationCenter.DefaultCenter.AddObserver(this, "NiceLand");
        NotificationCenter.DefaultCenter.AddObserver(this, "CarGetHurt");
        

        NotificationCenter.DefaultCenter.AddObserver(this, "EatCash");
        NotificationCenter.DefaultCenter.AddObserver(this, "EatHpReward");
        NotificationCenter.DefaultCenter.AddObserver(this, "EatGasReward");
        // SetMode must run before the branch below, because it fills isFreeMode.
        SetMode();
        GameDataEditor.GDESceneDataData tempSceneData;
        GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(), Main.Sington().GetUserData().nowScene, out tempSceneData);
        Invoke("PlayMusic", 0.1f);
        level = Main.Sington().GetUserData().nowlevel;
        // levelData supplies Time, the g3st, g2st and g1st cup thresholds, exmoney and the saved
        // star count for the rest of the level.
        levelData = Main.Sington().GetNowLevelData(level);
        if (isFreeMode == false)
        {
            uiCtrl.FreashNeedTime(levelData.g3st);
            if (EditorLevel == false)
            {
                // For example, level 4 loads AtvModeLevels/AtvModeLevel4.
                Instantiate(Resources.Load("AtvModeLevels" + "/" + "AtvModeLevel" + level));
                time = levelData.Time;
            }
            else
            {
                // An editor level starts at 1, and Update counts it up instead of down.
                time = 1;
            }
        }
        else
        {
            Instantiate(Resources.Load("AtvModeLevels" + "/" + "FreeMode" + level));
            time = 10000;
            UITween.ShowTween("FreeModeUIC");
        }

        // CarStartPoint must exist after the level prefab is loaded. It is destroyed once the
        // player is placed.
        GameObject startPoint = GameObject.Find("CarStartPoint");

        if (player == null)
        {
            // The bus is spawned only when no player was assigned. The prefab path is Bus/ plus
            // the user's nowcar, and the follow camera is pointed at it.
            player = (GameObject)Instantiate(Resources.Load("Bus" + "/" + Main.Sington().GetUserData().nowcar) );
            userCar = player.GetComponent<RCCCarControllerV2>();
            followCamera.target = player.transform;
        }
        player.transform.position = startPoint.transform.position;
        player.transform.rotation = startPoint.transform.rotation;
        Destroy(startPoint);
        // Counted after the level prefab is instantiated, so that prefab's MissionPoint objects
        // are included.
        missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;
        if (level == 1)
        {
        }
        // isPause holds the countdown and the time-out check until StartGame runs 3 s later; the
        // ready sound plays at 1 s.
        isPause = true;
        player.GetComponent<RCCCarControllerV2>().canControl = false;
        UITween.ShowTween("StartLight");
        Invoke("PlayLightSound", 1);
        Invoke("StartGame", 3);
    }
    public void SetMode()
    {
        // Free mode turns the countdown off entirely; normal mode turns it on.
        if(ModeInfo.GetSington().IsInFreeMode())
        {
            isFreeMode = true;
            decreaseTime = false;
            
        }
        else
        {
            isFreeMode = false;
            decreaseTime = true;
        }
    }

    private void PlayLightSound()
    {
        MasterAudio.PlaySound("Ready", 1, 1);
    }

    private void StartGame()
    {
        player.GetComponent<RCCCarControllerV2>().canControl = true;
        UITween.HideTween("StartLight");
        isPause = false;
    }

    private void ShowTip1()
    {
    }

    private void ShowTip2()
    {
    }

    private void PlayMusic()
    {

        MasterAudio.StartPlaylist("InGame");
    }
    // Update is called once per frame
    void Update()
    {
        // isGameOver is set by ShowFail and ShowWinInfo. After that, no timer, gas bar or cup
        // update happens.
        if (isGameOver)
        {
            return;
        }
        
        
        if(decreaseTime && isPause==false)
        {
            
           

            if (EditorLevel == false)
            {
                // Decrement stops once time drops to 0 or below, so time can end slightly
                // negative, which still trips the fail check.
                if (time > 0)
                {
                    time -= Time.deltaTime;
                }
            }
            else
            {
                time += Time.deltaTime;
            }
        }
        // isFail makes the time-out fail flow start only once; a completed mission (isPause) starts
        // none, and its Kill cancels one already started.
        if (time <= 0 && isFail == false && isPause == false)
        {
            isFail = true;
            DOVirtual.DelayedCall(1,ShowFail1).SetId("GameFail");
        }
        // Gas is read from the player's NodeCanvas Blackboard as a Gas-to-MaxGas ratio, e.g. 30 of
        // 60 shows half a bar.
        uiCtrl.SetGas(player.GetComponent<Blackboard>().GetValue<float>("Gas" ) / player.GetComponent<Blackboard>().GetValue<float>("MaxGas"));
        // Cups drop in order. With g3st 60, g2st 40 and g1st 20, time 59 hides Cup1 and shows 40
        // as the next target; below 20, all three are gone. The checks run in sequence, so one
        // frame can drop more than one cup.
        if(nowcupindex == 3 && time < levelData.g3st)
        {
            nowcupindex = 2;
            UITween.HideTween("Cup1");
            uiCtrl.FreashNeedTime(levelData.g2st);
        }
        if (nowcupindex == 2 && time < levelData.g2st)
        {
            nowcupindex = 1;
            UITween.HideTween("Cup2");
            uiCtrl.FreashNeedTime(levelData.g1st);
        }
        if (nowcupindex == 1 && time < levelData.g1st)
        {
            nowcupindex = 0;
            UITween.HideTween("Cup3");
            uiCtrl.FreashNeedTime(0);
        }

    }

    void ShowAD()
    {
        // Level 1 requests the InterstitialHouseAd type; every other level requests the other
        // interstitial type.
        if(Main.Sington().GetUserData().nowlevel == 1)
        {
            ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            ZallalinSDK.Instance().ShowInterstitialAds(ZallalinSDK.InterstitialAdsType.InterstitialHeyzapAds);
        }
    }
    public void ShowFail()
    {
        ShowAD();
        // Marks the game over and freezes TimeManager at scale 0, so Update and ShowWinInfo do
        // nothing further.
        isGameOver = true;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("Fail");
        TimeManager.scale = 0;
        uiCtrl.OpenFail();
    }

    private void NiceLand(NotificationCenter.Notification note)
    {
    }

    public void CarGetHurt(NotificationCenter.Notification note)
    {

        
        uiCtrl.SetHp(player.GetComponent<Blackboard>().GetValue<float>("Hp") / player.GetComponent<Blackboard>().GetValue<float>("MaxHp"));
    }

    public void EatHpReward(NotificationCenter.Notification note)
    {
        float tempHp = player.GetComponent<Blackboard>().GetValue<float>("Hp");
        // Clamped at MaxHp: with Hp 8, MaxHp 10 and reward 5, Hp becomes 10, not 13.
        if (tempHp + EatHpreward >= player.GetComponent<Blackboard>().GetValue<float>("MaxHp"))
        {
            player.GetComponent<Blackboard>().SetValue("Hp", player.GetComponent<Blackboard>().GetValue<float>("MaxHp"));
        }
        else
        {
            player.GetComponent<Blackboard>().SetValue("Hp", tempHp + EatHpreward);
        }
        // CarGetHurt ignores its argument; calling it here only refreshes the health bar.
        CarGetHurt(null);
    }

    public void EatGasReward(NotificationCenter.Notification note)
    {
        float tempGas = player.GetComponent<Blackboard>().GetValue<float>("Gas");
        // Same clamp as health. The gas bar is not refreshed here, because Update redraws it each
        // frame.
        if (tempGas + EatGasreward >= player.GetComponent<Blackboard>().GetValue<float>("MaxGas"))
        {
            player.GetComponent<Blackboard>().SetValue("Gas", player.GetComponent<Blackboard>().GetValue<float>("MaxGas"));
        }
        else
        {
            player.GetComponent<Blackboard>().SetValue("Gas", tempGas + EatGasreward);
        }
    }

    void EatCash(NotificationCenter.Notification note)
    {
        nowStar++;
        uiCtrl.FreashGoodData(" " + nowStar);
        // Each pickup also adds exmoney to levelData.money.
        levelData.money += levelData.exmoney;
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        userCar.canControl = false;
    }
    void OutSide(NotificationCenter.Notification note)
    {
        userCar.canControl = false;
		// ShowOutSideOver is scheduled only if no fail flow has started. isFail is set afterward,
		// so a second OutSide schedules nothing.
		if(isFail == false)
		{
			Invoke("ShowOutSideOver",1.5f);
		}
        TimeManager.scale = 0.5f;
        // Moving the center of mass 5 units up in local space makes the car top-heavy so it rolls.
        userCar.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 5, 0);
        isFail = true;
    }
    void GoodAdd(NotificationCenter.Notification note)
    {
        totalGood++;
        // Shown as delivered/total, e.g. "2/5".
        uiCtrl.FreashGoodData(nowGoods + "/" + totalGood);
    }

    void GoodChange(NotificationCenter.Notification note)
    {
        nowGoods++;
        uiCtrl.FreashGoodData(nowGoods + "/" + totalGood);
    }
    private void ShowGoodLoseOver()
    {
		if(nowGoods==0)
		{
	        isFail = true;
	        uiCtrl.ShowInfo("All the goods lost!");
	        DOVirtual.DelayedCall(2,ShowFail1);
	        MasterAudio.PlaySound("TimeOut");
		}
    }
    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Your vehicle crashed!");
        DOVirtual.DelayedCall(2, ShowFail1);
        MasterAudio.PlaySound("TimeOut");
    }
    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        // Gives control back once boarding finishes and counts the stop as one delivered good.
        userCar.canControl = true;
        nowGoods++;
        uiCtrl.FreashGoodData(nowGoods + "/" + totalGood);
        if (Main.Sington().GetUserData().nowlevel == 1)
        {
            Invoke("ShowTip2", 1);
        }
    }
    
    void MissionComplete(NotificationCenter.Notification note)
    {
        if(isFreeMode)
        {
            DG.Tweening.DOVirtual.DelayedCall(0.5f, () =>
            {
                goodjob.gameObject.SetActive(true);
            });
        }
        // The countdown stops here, so ShowWinInfo scores the time left at completion.
        isFail = false;
        isPause = true;
        DOTween.Kill("GameFail", false);
        TimeManager.scale = 0.5f;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        levelData.positions = carPositions;
        levelData.Set_positions();
        // ShowWinUI waits 1 more second before ShowWinInfo.
        DOVirtual.DelayedCall(2, ShowWinUI);
    }
    void GameFail(NotificationCenter.Notification note)
    {
        isFail = true;
        DOVirtual.DelayedCall(2, ShowFail1).SetId("GameFail");
    }
    void ShowWinUI()
    {
        ZallalinSDK.Instance().HideBannerAd();
        isWin = true;
        ShowAD();
        DOVirtual.DelayedCall(1, ShowWinInfo);
    }
    void ShowWinInfo()
    {
		// Stops a win screen after a fail, or a second win; isGameOver is set right after.
		if(isGameOver)
		{
			return;
		}
        TimeManager.scale = 0;
        isGameOver = true;
        uiCtrl.OpenWin();
        // The win panels and stars are hidden first so they can be tweened in one at a time.
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButtons");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");
        int star = 0;
        float time1 = 1;
        // Each threshold beaten adds a star and 0.3 s of delay. With g3st 60, g2st 40, g1st 20 and
        // 45 s left, star is 2 and time1 is 1.6.
        if (time > levelData.g3st)
        {
            time1 += 0.3f;
            star++;
        }
        if (time > levelData.g2st)
        {
            time1 += 0.3f;
            star++;
        }
        if (time > levelData.g1st)
        {
            time1 += 0.3f;
            star++;
        }
        for (int i = 0; i < star; i++)
        {
            UITween.ShowTween("Star" + (i + 1));
            MasterAudio.PlaySound("level_star" + (i + 1), 1, 1, 1 + 0.5f * i);
        }
        // Only stars beyond the saved best pay. A best of 1 and a result of 3 gives getnewstart 2
        // and bonue 3000; no improvement leaves both at 0.
        if (star > levelData.nowStars)
        {
            getnewstart = star - levelData.nowStars;
            bonue = (star - levelData.nowStars) * 1500;

            levelData.nowStars = star;
            
        }
        if (isFreeMode == false)
        {
            // The next level is unlocked only when level data exists for it.
            if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
            {
                Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
            }
            uiCtrl.SetWinInfo(bonue, nowStar * levelData.exmoney, "x" + getnewstart, "x" + 1500, "x" + nowStar + "", "x" + levelData.exmoney);
            DOVirtual.DelayedCall(time1, () => {
                UITween.ShowTween("winOver");
            });
            // Payout is the new-star bonus plus pickups times exmoney. For example, 3000 + 4 × 100
            // = 3400.
            Main.Sington().GetUserData().money += bonue + nowStar * levelData.exmoney;
            DOVirtual.DelayedCall(time1 + 0.5f, () => {
                // WinShowUIButton is passed to the rate handler; the win buttons appear only
                // through that method.
                WelbeVel.Rateme.RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), WinShowUIButton);
            });
        }
        else
        {
            // Free mode shows and pays a flat 15000 plus pickups instead of the star bonus, and
            // unlocks nothing.
            uiCtrl.SetWinInfo(15000, nowStar * levelData.exmoney, "x" + getnewstart, "x" + 1500, "x" + nowStar + "", "x" + levelData.exmoney);
            DOVirtual.DelayedCall(1, () => {
                UITween.ShowTween("winOver");
            });
            Main.Sington().GetUserData().money += nowStar * levelData.exmoney + 15000;
            DOVirtual.DelayedCall(1 + 0.5f, () => {
                WelbeVel.Rateme.RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), WinShowUIButton);
            });
        }
    }
    void WinShowUIButton()
    {
        Debug.Log("显示成功按钮");
        UITween.ShowTween("winOverButtons");
	}
    void HitSomeThing(NotificationCenter.Notification note)
    {
    }

    public void SuccessGetAdditionRewoard(GameObject rewardButton)
    {
        if (rewardButton != null)
        {
            rewardButton.gameObject.SetActive(false);
        }

        // Pays bonusReward (1000) through GetVideoRew, then redraws the win info showing pickup
        // cash doubled.
        GetVideoRew(bonusReward);
        uiCtrl.SetWinInfo(bonue, nowStar * levelData.exmoney * 2, "x" + getnewstart, "x" + Main.Sington().GetNowLevelData(level).money, "x" + nowStar + "", "x" + levelData.exmoney * 2);
        MasterAudio.PlaySound("Buy");
    }

    public void GetVideoRew(int count)
    {
        Main.Sington().GetUserData().money += count;
        MasterAudio.PlaySound("Buy");
    }


    public void CameraNextChange()
    {
        // Ignored while the car is not controllable. The index wraps from the last camera name
        // back to 0.
        if(userCar.canControl == false)
        {
            return;
        }
        nowCameraIndex++;
        if(nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
    }
    public void ShowPause()
    {
        ZallalinSDK.Instance().HideBannerAd();
        // Paused at scale 0; HidePause restores 1 and shows the banner again.
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
    }
    public void HidePause()
    {
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
        HeyzapAdsManager.Instance().ShowBannerAd();
    }

    public void OnMenu()
    {
        // Each scene change resets TimeManager.scale to 1 first, so a frozen or slowed scale from
        // pause, win or fail is not left in place.
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");
    }

    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }
    public void OnNextLevel()
    {
        TimeManager.scale = 1;
        // With no data for the next level, the game returns to Cover instead of advancing.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
            return;
        }
        Main.Sington().GetUserData().nowlevel++;
        Loading.LoadScene("Garage", "Loading");
    }
    void FixedUpdate()
    {
    }
    void ShowFail1()
    {
        ZallalinSDK.Instance().HideBannerAd();
        // The save-me panel is offered when the user can afford CashSave's price or when hasad is
        // true. Otherwise the game ends through ShowFail.
        if (Main.Sington().GetUserData().money >= savemePanel.CashSave.priceNumber||savemePanel.hasad==true)
        {
            savemePanel.ShowPanel();
            return;
        }
        else
        {
            
            ShowFail();
            return;
        }
        
       
    }
}
