/*
 * Runs the refuel dialog loaded from the "OilAddCanvas" resource. Start hooks the rewarded-ad
 * button so that a finished ad calls SuccessWatchADs, sets the button masks from purchase and tank
 * state, and re-checks them on a "CheckBuyState" notification. Each frame it writes two countdowns
 * through OilAdder.SetTime. The dialog destroys itself after an ad refill, after the real-money
 * purchase handled by the BuySucceeded override, or on OnClose. The ad refill and close also
 * re-arm OilAdder.postOnBuyOil. The static isForEverOil is the purchase check used by other
 * classes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OilAddCanvas : ZallalinComponent
{

    public RewardWatchAdButton WatchReward;
    public GameObject watchADsMask;//预览蒙版
    public GameObject buyButtonMask;
    public GameObject buyButton;

    public GameObject waitBuyButton;
    public Text remainTime_24Hour;
    public Text remainTime_OneLife;

    public Text watchAdAwardPesentText;
    public float watchAdAwardPesent = 50;

    public GameObject garageButton;

    public Text realMoneyText;
    public string oilPrice = "$1.99";
    public string oilKey = "OilKey_2.99";

    void Start()
    {
        if (WatchReward != null)
        {
            WatchReward.finishWatchAdAction = SuccessWatchADs;
            WatchReward.availableActionButton = OnClickWatchVideo;
        }
        CheckBuyState();
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyState");
        StartFreshData();
    }
    public void StartFreshData()
    {
        watchAdAwardPesentText.text = watchAdAwardPesent.ToString() + "%";

        realMoneyText.text = oilPrice.ToString();



    }
    //检查购买状态
    public void CheckBuyState()
    {
        // There are three states. Once bought, the wait button shows, the ad button is masked and
        // the buy button is open. With a full tank both are masked. Otherwise both are open.
        if (PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil) == 1)
        {
            waitBuyButton.SetActive(true);
            watchADsMask.SetActive(true);
            buyButtonMask.SetActive(false);
        }
        else
        {
            if (OilAdder.GetSington().OilIsFull() == true)
            {
                waitBuyButton.SetActive(false);
                watchADsMask.SetActive(true);
                buyButtonMask.SetActive(true);
            }
            else
            {
                waitBuyButton.SetActive(false);
                watchADsMask.SetActive(false);
                buyButtonMask.SetActive(false);
            }
        }
        // The garage button appears only in a scene named exactly "ingame", whereas OiShowlPanel
        // tests with Contains.
        if(Application.loadedLevelName == "ingame")
        {
            garageButton.SetActive(true);
        }
        else
        {
            garageButton.SetActive(false);
        }
    }



    public void Update()
    {

        FreshTime();

        
    }

    public void FreshTime()
    {
        
        // With a full tank the per-unit countdown shows 00:00 instead of OilAdder's remaining
        // time.
        if (OilAdder.GetSington().OilIsFull() == false)
        {
            OilAdder.GetSington().SetTime(remainTime_OneLife, OilAdder.GetSington().remainAddoilTime);
        }
        else
        {
            OilAdder.GetSington().SetTime(remainTime_OneLife, 0);
        }
        OilAdder.GetSington().SetTime(remainTime_24Hour, OilAdder.GetSington().RemainTime_24Hour);
    }


    //真金购买油
    public void OnRealMoneyBuy()
    {
        //内购
        ZallalinSDK.Instance().BillItem(this, oilKey);
    }


    //购买成功
    public override void BuySucceeded()
    {

        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        PlayerPrefs.SetInt(OilAdder.GetSington().realMoneyBuy_Oil, 1);
        PlayerPrefs.SetInt("isForEverOil", 1);
        // Stores now plus 24 h in OilAdder's seconds scale, which restarts the 24-hour countdown
        // that OilAdder.Update reads.
        PlayerPrefs.SetString(OilAdder.GetSington().futureTime_24Hour_Oil, (((System.DateTime.Now.Date - new System.DateTime(1970, 1, 1)).TotalSeconds) + (System.DateTime.Now.TimeOfDay.TotalSeconds + 24 * 3600)).ToString());
        // Passing MaxOil fills the tank, because WatchADsdPlayerLife clamps to the maximum and,
        // unlike AddPlayerLife, ignores the scene check.
        OilAdder.GetSington().WatchADsdPlayerLife(Main.Sington().GetUserData().MaxOil);

        Destroy(this.gameObject);
    }

    //胜利看广告 //增加生命
    void SuccessWatchADs()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        // The award is added as oil units; it equals the shown percent only when MaxOil is 100.
        OilAdder.GetSington().WatchADsdPlayerLife(watchAdAwardPesent);
        OilAdder.GetSington().postOnBuyOil = true;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 请求广告
    /// </summary>
    private void OnClickWatchVideo(RewardWatchAdButton target)
    {
        ZallalinSDK.Instance().WatchRewardAd(target);
    }

    public void OnClose()
    {
        // Closing re-arms the empty-tank post, as the ad refill does; after the real-money buy the
        // tank no longer drains.
        OilAdder.GetSington().postOnBuyOil = true;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// OnGarage
    /// </summary>
    public void OnGarage()
    {
        Loading.LoadScene("Garage", "Loading");
    }


    public static bool isForEverOil()
    {
        // A missing key reads as 0, so nothing counts as forever-oil until BuySucceeded writes 1.
        return PlayerPrefs.GetInt("isForEverOil", 0) == 1;
    }
}
