/*
 * Runs the daily check-in window: it tracks a consecutive-day index in PlayerPrefs, marks the
 * matching DayItem children as claimed or as today, and switches the claim and watch-ad buttons.
 * Start calls CheckIsNewDay, registers the window, then FreashData, which advances the index on a
 * new calendar day and ends in CheckState. Two PlayerPrefs flags drive the claim flow:
 * DayItem.PlayGetCoins sets both through CanWatchAD, which shows the ad button, and a finished ad
 * runs WatchReward, which pays the day's coins again and clears the ad flag through NoCanWathcAD.
 * The window hides by moving off-screen, so the object stays active.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class DailyBonusCtrl : GameWindowInterface {

	/// <summary>
	/// PlayerPrefs key names used by CheckIsNewDay; with the default "NowDay" value it shares the
	/// stored day with FreashData and IsGot.
	/// </summary>
	[HideInInspector]
	public string NowDay = "NowDay";
	[HideInInspector]
	public string DayNumber = "DayNumber";
	[HideInInspector]
	public string HasGotReward = "HasGotReward";
	[HideInInspector]
	public string HasGotADsReward = "HasGotADsReward";

	/// <summary>
	/// What CheckIsNewDay does when the stored day index reaches the last entry of dayList.
	/// </summary>
	public enum loopType
	{
		continueLastDay,
		restart
	}


	/// <summary>
	/// Only its Count is read, by CheckIsNewDay; the cells that are drawn come from list.
	/// </summary>
	public List<OneDayItem> dayList;
	/// <summary>
	/// When true, FreashData treats every call as the next consecutive day, so each refresh
	/// advances the index.
	/// </summary>
	public bool isTest;
	public loopType dayLoop = loopType.restart;
	/// <summary>
	/// Cycle length for FreashData: after index days-1 the next new day wraps to 0. It must not
	/// exceed list.Length, since list[nowDayIndex] is read.
	/// </summary>
	public int days = 5;

    public DayItem[] list;
    public Sprite[] dayItemIcons;

	public string dayHead = "DAY ";

    public int[] addCoins;

    public GameObject closeButton;
    public DayItem nowDay;

    public GameObject hasButton;

    public GameObject ADhasButton;

    /// <summary>
    /// 0 means not yet claimed, 1 means claimed with the ad bonus pending, 2 means fully claimed;
    /// set by CheckState.
    /// </summary>
    public static int redPointstate;

    public RewardWatchAdButton WatchADsReward;

    private GameObject copyMoneyText;
    

    /// <summary>
    /// Per-day claim flags, reset to 0 by FreashDailyData on each new day.
    /// </summary>
    public static string DailyTodayGet = "DailyTodayGet";
    public static string DailyCanWatchADGet = "DailyCanWatchADGet";


    void Start () 
	{
		// Hidden here and shown by CheckState only once both rewards are taken.
		UITween.HideTween("DailyText");
		CheckIsNewDay ();
		// isActivate comes from GameWindowInterface; registration is skipped when it is already
		// set.
		if (!isActivate) {
			GameWindowInterface.RegiseWindow (GameWindow.DailyBonus, this);
		}
		FreashData ();
	}

	[ContextMenu("FreshDayText")]
	public void FreshDayText()
	{
		// Editor helper: children are taken in hierarchy order, and addCoins and dayItemIcons need
		// at least as many entries as there are DayItem children.
		list = gameObject.GetComponentsInChildren<DayItem> ();
		for (int i = 0; i < list.Length; i++) 
		{
			list [i].day.text = dayHead + (i+1);
			list [i].coins = addCoins [i];
			list [i].money.text = list [i].moneyHeadStr + list[i].coins;
			// The last cell gets hideMoney, which DayItem.Awake turns into a "+ ???" label.
			if (i == list.Length - 1) {
				list [i].hideMoney = true;
			}
			list[i].image.sprite = dayItemIcons [i];
			list[i].image.SetNativeSize ();
		}
	}
	/// <summary>
	/// It never writes today's day itself; it relies on FreashData writing the same key, and Start
	/// runs it first, so it compares against the previous session's value.
	/// </summary>
	public void CheckIsNewDay ()
	{
		// 0 when never stored; DayOfYear runs from 1 to 366, so the first run always counts as a
		// new day.
		int nowDay = PlayerPrefs.GetInt (this.NowDay, 0);
		if (System.DateTime.Now.DayOfYear != nowDay) {
			PlayerPrefs.SetInt(this.HasGotReward, 0);
			PlayerPrefs.SetInt (this.HasGotADsReward, 0);
			// -1 means no streak has started yet.
			int day = PlayerPrefs.GetInt (DayNumber, -1);
			// Example with 5 entries and day 4: restart sets -1, which becomes 0 below;
			// continueLastDay sets 3, which the consecutive branch raises back to 4, so the streak
			// stays on its last day.
			if (day == dayList.Count - 1) {
				if (dayLoop == loopType.restart) {
					day = -1;
					PlayerPrefs.SetInt (DayNumber, day);
				}
				if (dayLoop == loopType.continueLastDay) {
					day = dayList.Count - 2;
					PlayerPrefs.SetInt (DayNumber, day);
				}
			}
			if (day == -1) {
				day = 0;
				PlayerPrefs.SetInt (DayNumber, day);
			} else if (System.DateTime.Now.AddDays(-1).DayOfYear == nowDay) {
				day++;
				PlayerPrefs.SetInt (DayNumber, day);
			} else {
				day = 0;
				PlayerPrefs.SetInt (DayNumber, day);
			}
		}
	}
	public override void OpenWindow ()
	{
		// Acts as a toggle: opening an already open window closes it.
		if (isActivate) 
		{
			CloseWindow ();
			return;
		}
        isActivate = true;
		transform.localPosition = new Vector3(0, 0, 0);
		// Rerunning FreashData on the same day takes its same-day branch, which redraws the cells
		// without moving the index.
		FreashData ();
	}
	public override void CloseWindow ()
	{
		// Hides by moving far below the screen, so the object and its references stay active.
		transform.localPosition = new Vector3 (0,-10000, 0);
		isActivate = false;
	}
	/// <summary>
	/// Has a side effect: the first call on a calendar day stores the day and returns true, and
	/// later calls that day return false.
	/// </summary>
	public static bool TodayIsFirstEnterGame()
	{
		int readDate = PlayerPrefs.GetInt ("IsFirstEnter_TodayData", 0);
		if (System.DateTime.Now.DayOfYear != readDate) 
		{
			PlayerPrefs.SetInt ("IsFirstEnter_TodayData", System.DateTime.Now.DayOfYear);
			return true;
		}
		return false;
	}
	public const string PlayerPrefsName = "DailyBouns";
    private void FreashData()
    {
        Debug.Log("刷新日期");
        // Streak index, -1 before the first claim day; it is separate from the DayNumber key used
        // by CheckIsNewDay.
        int nowDayIndex = PlayerPrefs.GetInt(PlayerPrefsName, -1);
        int savedDay = PlayerPrefs.GetInt("NowDay",0);
        int nowRealDay = 0;
        if (!isTest)
        {
            nowRealDay = System.DateTime.Now.DayOfYear;
        }
        else
        {
            // In test mode every call looks like the next consecutive day.
            nowRealDay = savedDay + 1;
        }
        if (nowRealDay != savedDay)
        {
            // Wrap: with days 5 and index 4, the -1 set here plus the increment below gives 0.
            if (nowDayIndex == days - 1)
            {
                nowDayIndex = -1;
                PlayerPrefs.SetInt(PlayerPrefsName, -1);
            }

            // The second test covers the year change, where nowRealDay - savedDay is negative,
            // e.g. 1 - 365.
            if (nowRealDay - savedDay == 1 || System.DateTime.Now.AddDays(-1).DayOfYear == savedDay)
            {
                PlayerPrefs.SetInt("NowDay", nowRealDay);
                nowDayIndex++;
                PlayerPrefs.SetInt(PlayerPrefsName, nowDayIndex);
            }
            else
            {
                // A gap of more than a day restarts the streak at 0.
                nowDayIndex = 0;
                PlayerPrefs.SetInt(PlayerPrefsName, nowDayIndex);
                PlayerPrefs.SetInt("NowDay", nowRealDay);
            }
            // Earlier cells are drawn as claimed; later ones keep their prefab look.
            for (int i = 0; i < list.Length; i++)
            {
                if (i < nowDayIndex)
                {
                    list[i].SetToHasGet();
                }
            }
            


            // Requires list to hold at least nowDayIndex + 1 items.
            nowDay = list[nowDayIndex];
            nowDay.ShowAnimate();
            // Only a new day resets both claim flags, so a claim made earlier the same day
            // survives restarts.
            FreashDailyData();
        }
        else
        {
            // Same-day path: nothing in PlayerPrefs changes.
            nowDay = list[nowDayIndex];
            for (int i = 0; i < list.Length; i++)
            {
                if (i <= nowDayIndex)
                {
                    if (i == nowDayIndex)
                    {
                        list[i].ShowAnimate();
                        continue;
                    }
                    list[i].GetALLHas();
                }
            }
        }
        // Callbacks are rewired on each refresh; CheckState then draws the cell and buttons from
        // the stored flags.
        WatchButtonFun();
        CheckState();
    }
    void ShowCloseButton()
    {
        closeButton.SetActive(true);
    }

    public void FreashDailyData()
    {
        PlayerPrefs.SetInt(DailyTodayGet, 0);
        PlayerPrefs.SetInt(DailyCanWatchADGet, 0);
        CheckState();
    }


    public void CanWatchAD()
    {
        // Called from DayItem.PlayGetCoins after the base claim; with both flags set, the ad bonus
        // is now offered.
        PlayerPrefs.SetInt(DailyTodayGet, 1);
        PlayerPrefs.SetInt(DailyCanWatchADGet, 1);
        CheckState();
    }

    public void NoCanWathcAD()
    {
        
        // DailyTodayGet stays 1, so CheckState moves to the fully claimed state.
        PlayerPrefs.SetInt(DailyCanWatchADGet, 0);
        CheckState();
    }

    public static bool isCanWatchADBool()
    {
        return PlayerPrefs.GetInt(DailyCanWatchADGet,0) == 1;
    }

    /// <summary>
    /// Reads the same flag as isGetRewardBool.
    /// </summary>
    public static bool isGot()
    {
        return PlayerPrefs.GetInt(DailyTodayGet, 0) == 1;
    }


    public static bool isGetRewardBool()
    {
        return PlayerPrefs.GetInt(DailyTodayGet, 0) == 1;
    }


    public void CheckState()
    {
        Debug.Log("检测签到状态");
        // Order matters: claimed without a pending ad is the final state, claimed with a pending
        // ad shows only the ad button, and anything else, including the ad flag alone, shows the
        // claim button.
        if (isGetRewardBool() && !isCanWatchADBool())
        {
            Debug.Log(nowDay.name + "全部签到");
            nowDay.GetALLHas();
            hasButton.SetActive(false);
            ADhasButton.SetActive(false);
            redPointstate = 2;
            UITween.ShowTween("DailyText");
        }
        else if (isGetRewardBool() && isCanWatchADBool())
        {
            Debug.Log(nowDay.name + "可看广告");
            nowDay.NotADHas();
            hasButton.SetActive(false);
            ADhasButton.SetActive(true);
            redPointstate = 1;
        }
        else
        {
            Debug.Log(nowDay.name + "尚未签到");
            nowDay.NotHas();
            hasButton.SetActive(true);
            ADhasButton.SetActive(false);
            redPointstate = 0;
        }
    }

    public void FreashInfo()
	{
		FreashMoneyReward ();
	}
    /// <summary>
    /// Forwards to the current cell, which pays the coins and calls CanWatchAD.
    /// </summary>
    public void ClaimDaily()
    {
        nowDay.PlayGetCoins();
    }
    #region  reward-ad-change

    void OnClickWatchVideo(RewardWatchAdButton target = null)
    {
        Debug.Log("点击看广告");
		ZallalinSDK.Instance ().WatchRewardAd (target);
    }

    public void WatchButtonFun()
    {
        if (WatchADsReward != null)
        {
            // finishWatchAdAction runs after a completed ad, and availableActionButton runs when
            // the button is pressed.
            WatchADsReward.finishWatchAdAction = WatchReward;
            WatchADsReward.availableActionButton = OnClickWatchVideo;
        }
    }
    #endregion

    void FreashMoneyReward()
    {
    }



    public void WatchReward()
    {
        // Clones the coin label for a floating animation, placed over the original under the same
        // parent.
        copyMoneyText = Instantiate(nowDay.money.gameObject);



        copyMoneyText.transform.parent = nowDay.money.transform.parent;
        copyMoneyText.GetComponent<RectTransform>().anchoredPosition = nowDay.money.GetComponent<RectTransform>().anchoredPosition;
        copyMoneyText.transform.localScale = Vector3.one;


        copyMoneyText.GetComponent<GetRewardAnim>().PlayAnim();

        // Pays the current day's coins a second time as the ad bonus.
        Main.Sington().GetUserData().money += nowDay.coins;
        // After 3 seconds, through DOTween, the cell switches to its claimed look, which clears
        // its coin text.
        DOVirtual.DelayedCall(3, () =>
        {
            nowDay.GetALLHas();
        }
        );


        PlaySound();
        NoCanWathcAD();
        FreashInfo();
    }

    private void PlaySound()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy", volumePercentage: 1);
    }
	/// <summary>
	/// Unlike isGot, this checks only whether the stored "NowDay" equals today, which FreashData
	/// writes on each new day, so it is true after any refresh today, claimed or not.
	/// </summary>
	public static bool IsGot()
	{
		int nowDay = PlayerPrefs.GetInt("NowDay",0);
		if (System.DateTime.Now.DayOfYear != nowDay) {
			return false;
		}
		return true;
	}
}
