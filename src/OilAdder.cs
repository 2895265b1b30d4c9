/*
 * Keeps one OilAdder that survives scene loads and times the fuel; the amount itself is gameOil
 * and MaxOil in Main's user data. Start derives the refill interval per unit and the drain per
 * tick, seeds the saved timestamps on first run and starts a looping coroutine that drains while
 * decreaseOil is true. Outside the "ingame" scene, Update compares the saved due time with now,
 * adds one or more units when due and reschedules, keeping remainAddoilTime as seconds to full. It
 * also updates the 24-hour countdown. When drained to empty, a delayed "OnBuyOil" notification
 * opens the refuel dialog and stops the player's car.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

//油量增加控制
public class OilAdder : ZallalinComponent
{
    public float remainAddoilTime = 0;  //剩余的装满的等待时间
    double lastLifeTime; //记录上次加生命的时间
    float oneLifeWaitTime = 0; //一个生命所需等待的时间 
    public float RemainTime_24Hour = 0; //增加生命的倒计时
    double futureTime_24Hour;

    static OilAdder sington;
    public bool decreaseOil;

    float WaitTime_24Hour = 24 * 3600; //24个小时  //Reward
    public string lastRemainTime_Oil = "lastRemainTime_Oil";
    public string realMoneyBuy_Oil = "realMoneyBuy_Oil";
    public string futureTime_24Hour_Oil = "futureTime_24Hour_Oil";
    public bool waitToAddOne = true;

    public bool postOnBuyOil = true;
    public bool showADsFlag = true;
    float waitTimeToCheckDecreaseOil = 1;
    public float DecreaseOilPerStep = 0.555f;

    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            GameObject temp = new GameObject();
            temp.name = "OilAdderSington";
            DontDestroyOnLoad(temp);
            sington = temp.AddComponent<OilAdder>();
        }
        return sington;
    }
    void Start()
    {
        // Seconds per refilled unit; for example, oilAddTime 3600 with MaxOil 100 gives 36 s.
        oneLifeWaitTime = (Main.Sington().GetUserData().oilAddTime / Main.Sington().GetUserData().MaxOil);
        // The drain per tick is MaxOil / oilUseEmptyTime times the tick length, so continuous
        // draining empties a full tank in oilUseEmptyTime seconds; for example, MaxOil 100 and 50
        // s give 2 units per 1 s tick.
        DecreaseOilPerStep = waitTimeToCheckDecreaseOil *
                             (Main.Sington().GetUserData().MaxOil / Main.Sington().GetUserData().oilUseEmptyTime);


        // On first run the next unit falls due one interval from now and the 24-hour mark 24 h
        // from now.
        if (PlayerPrefs.GetInt("fristStart_Oil", 0) == 0)
        {
            PlayerPrefs.SetInt("fristStart_Oil", 1);

            // Timestamps count seconds from 1970-01-01 to the start of the day plus seconds into
            // the day, so they keep rising across a new year.
            PlayerPrefs.SetString(lastRemainTime_Oil, (((System.DateTime.Now.Date - new System.DateTime(1970, 1, 1)).TotalSeconds) + (System.DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime)).ToString());
            PlayerPrefs.SetString(this.futureTime_24Hour_Oil, (((System.DateTime.Now.Date - new System.DateTime(1970, 1, 1)).TotalSeconds) + (System.DateTime.Now.TimeOfDay.TotalSeconds + WaitTime_24Hour)).ToString());
            PlayerPrefs.SetInt(realMoneyBuy_Oil, 0);




        }
        // lastLifeTime holds the absolute time, in these seconds, at which the next unit is due.
        lastLifeTime = double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
        StartCoroutine(DecreaseOil());
        showADsFlag = true;
    }



    void Update()
    {
        // Seconds left until the saved 24-hour time (set at the first start and by the real-money
        // buy); 0 once it has passed.
        futureTime_24Hour = double.Parse(PlayerPrefs.GetString(futureTime_24Hour_Oil, "0"));
        RemainTime_24Hour = Mathf.Max(0, (float)(futureTime_24Hour - (((System.DateTime.Now.Date - new System.DateTime(1970, 1, 1)).TotalSeconds) + System.DateTime.Now.TimeOfDay.TotalSeconds)));

        //检查增加生命
        if (this.CanUpdateOil())
        {


            // passtime is the due time minus now. It is positive while waiting, 0 or below once
            // due, and below minus one interval when more than a whole extra interval is overdue.
            float passtime = (float)(lastLifeTime - (((System.DateTime.Now.Date - new System.DateTime(1970, 1, 1)).TotalSeconds) + (System.DateTime.Now.TimeOfDay.TotalSeconds)));
            if (passtime < -oneLifeWaitTime)
            {


                // The unit that was due plus the whole intervals elapsed since, for example while the
                // app was closed. At 36 s per unit, 100 s overdue adds 3 units, and the remainder is
                // dropped when the due time is rescheduled from now.
                int count = ((int)Mathf.Abs((passtime / oneLifeWaitTime))) + 1;

                this.AddPlayerLife(count);

                PlayerPrefs.SetString(lastRemainTime_Oil, (((System.DateTime.Now.Date - new System.DateTime(1970, 1, 1)).TotalSeconds) + (System.DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime)).ToString());
                lastLifeTime = System.Double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));


            }

            else
            {
                // Due within one interval: exactly one unit is added and the next due time is set
                // one interval from now.
                if (passtime <= 0)
                {
                    this.AddPlayerLife(1);
                    PlayerPrefs.SetString(lastRemainTime_Oil, (((System.DateTime.Now.Date - new System.DateTime(1970, 1, 1)).TotalSeconds) + (System.DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime)).ToString());
                    lastLifeTime = System.Double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
                }
                // Missing units times the interval plus the seconds still left: with 10 missing,
                // 36 s per unit and 10 s left, this is 10 × 36 + 10 = 370.
                remainAddoilTime = ((Main.Sington().GetUserData().MaxOil - Main.Sington().GetUserData().gameOil) * oneLifeWaitTime + passtime);
            }
        }
        else
        {
            remainAddoilTime = ((Main.Sington().GetUserData().MaxOil - Main.Sington().GetUserData().gameOil) * oneLifeWaitTime);
            float passtime = (float)(lastLifeTime - (((System.DateTime.Now.Date - new System.DateTime(1970, 1, 1)).TotalSeconds) + (System.DateTime.Now.TimeOfDay.TotalSeconds)));
            // While refilling is off (in game or full), a passed due time keeps sliding to one
            // interval from now. Time spent this way therefore never builds a backlog, and
            // refilling restarts at most one interval later.
            if (passtime <= 0)
            {
                PlayerPrefs.SetString(lastRemainTime_Oil, (((System.DateTime.Now.Date - new System.DateTime(1970, 1, 1)).TotalSeconds) + (System.DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime)).ToString());

                lastLifeTime = System.Double.Parse(PlayerPrefs.GetString(lastRemainTime_Oil));
            }
        }

    }

    public float OilPesent()
    {
        float pesent;
        // With MaxOil 100 the units are already percent; otherwise they are scaled, so 30 of 60
        // gives 50.
        if (Main.Sington().GetUserData().MaxOil == 100)
        {
            pesent = Main.Sington().GetUserData().gameOil;
        }
        else
        {
            pesent = (100 * (Main.Sington().GetUserData().gameOil / Main.Sington().GetUserData().MaxOil));
        }
        return pesent;
    }

    //检查是否已满
    public bool OilIsFull()
    {

        if (Main.Sington().GetUserData().gameOil >= Main.Sington().GetUserData().MaxOil)
        {
            return true;
        }

        return false;
    }

    public bool CanAddOil()
    {

        // Owners of purchased oil may refill in any scene; others may not refill in the "ingame"
        // scene.
        if (PlayerPrefs.GetInt(GetSington().realMoneyBuy_Oil) == 1)
        {
            return true;
        }
        if (Application.loadedLevelName == "ingame")
        {
            return false;
        }
        return true;
    }

    public bool CanUpdateOil()
    {
        // Refilling runs only outside the "ingame" scene and below the maximum.
        if (Application.loadedLevelName == "ingame")
        {
            return false;
        }
        
        if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            return true;
        }
        return false;
    }

    public void AddPlayerLife(float i)
    {
        
        // The amount is clamped so gameOil never exceeds MaxOil; nothing happens when the tank is
        // full or refilling is disallowed.
        if (CanAddOil() && Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
            {
                Main.Sington().GetUserData().gameOil += i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
            }

        }
    }


    //带广告增加生命
    public void WatchADsdPlayerLife(float i)
    {
        // Uses the same clamp as AddPlayerLife but skips CanAddOil, so ad and purchase refills
        // work in any scene.
        if (Main.Sington().GetUserData().gameOil < Main.Sington().GetUserData().MaxOil)
        {
            if (Main.Sington().GetUserData().gameOil + i < Main.Sington().GetUserData().MaxOil)
            {
                Main.Sington().GetUserData().gameOil += i;
            }
            else
            {
                Main.Sington().GetUserData().gameOil = Main.Sington().GetUserData().MaxOil;
            }

        }
    }

    public void DecreasePLayerLife(float i)
    {
        // Purchased oil is never drained.
        if (UnityEngine.PlayerPrefs.GetInt(this.realMoneyBuy_Oil) == 0)
        {
            // A step can take gameOil below zero; for example, 0.3 left with a 0.5 step gives
            // -0.2. The next tick then clamps it to 0 and posts.
            if (Main.Sington().GetUserData().gameOil > 0)
            {
                Main.Sington().GetUserData().gameOil -= i;
            }
            else
            {
				Main.Sington().GetUserData().gameOil = 0;
                // postOnBuyOil allows a single post per empty tank. OilAddCanvas sets it back to
                // true when the dialog is closed or refilled by an ad.
                if (postOnBuyOil)
                {
                    
                    postOnBuyOil = false;
                



                    // showADsFlag is set back to true only in Start.
                    if (showADsFlag)
                    {
                        showADsFlag = false;
                    }
                    

                    // DelayPost runs by name 0.3 s later.
                    Invoke("DelayPost", .3f);

                }
        }
        }
    }


    public void DelayPost()
    {
        // OiShowlPanel.OnBuyOil handles this notification by opening the refuel dialog. The
        // player's car is then stopped: its speed and both rigidbody velocities are zeroed, which
        // needs CarParkGameRule.single and its userCar.
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBuyOil");
        this.decreaseOil = false;
        CarParkGameRule.single.userCar.speed = 0;
        Rigidbody rig = CarParkGameRule.single.userCar.GetComponent<Rigidbody>();
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// 减少油量.
    /// </summary>
    /// <returns>The oil.</returns>
    IEnumerator DecreaseOil()
    {
        // Each run waits once, maybe drains, then starts a new copy, so ticks repeat for the
        // object's lifetime; WaitForSeconds uses scaled time.
        yield return new WaitForSeconds(waitTimeToCheckDecreaseOil);
        if (decreaseOil)
        {
            this.DecreasePLayerLife(DecreaseOilPerStep);
        }
        StartCoroutine(DecreaseOil());
    }
    public void SetTime(Text text, float time)
    {
        // "mm:ss" under an hour, "hh:mm:ss" otherwise, in whole hours: 90000 s shows "25:00:00".
        if (time < 3600)
        {
            // For example, 125.7 s gives 2 min and 5 s, shown as "02:05".
            int min = (int)(time / 60);
            int sec = (int)(time - min * 60);
            text.text = min.ToString("00") + ":" + sec.ToString("00");
        }
        else
        {
            System.TimeSpan t = System.TimeSpan.FromSeconds(time);
            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                           (int)t.TotalHours,
                           t.Minutes,
                           t.Seconds);
        }

    }

}
