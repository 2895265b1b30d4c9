/*
 * Drives the fuel system through the host and checks the tank over time. It drains during a level,
 * stops the bus and opens the refill dialog when empty, refills from a stored due time outside the
 * level, and can be topped up by a rewarded ad or a paid purchase. Stamp builds the seconds values
 * the game reads from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FuelTests : Play
{
    /// <summary>
    /// Counts local time as seconds since 1 January 1970, as whole days plus time of day, with no
    /// time-zone conversion; noon on 2 January 1970 gives 86400 + 43200 = 129600.
    /// </summary>
    static double Stamp(System.DateTime t) { return (t.Date - new System.DateTime(1970, 1, 1)).TotalSeconds + t.TimeOfDay.TotalSeconds; }
    static double Now { get { return Stamp(System.DateTime.Now); } }

    [Fact]
    public void TankDrainsWhileTheLevelRunsAndWhenEmptyStopsTheBusAndOpensTheDialog()
    {
        StartFreeMode();
        Run("wait 2.5");
        Assert.Equal(100f, User.gameOil);
        Run("wait 10.5");
        // Thirteen seconds in, the assertion expects ten seconds of draining at 0.5555 per second:
        // 100 − 5.555 = 94.445, compared to one decimal place.
        Assert.Equal(100 - 10 * 0.5555f, User.gameOil, 1);

        User.gameOil = 1;
        Run("velocity Bus1(Clone) 0 0 5", "wait 4");
        Assert.Equal(0f, User.gameOil);
        Assert.Equal(Vector3.zero, Rule.userCar.GetComponent<Rigidbody>().velocity);
        Assert.NotNull(Find("OilAddCanvas(Clone)"));
    }

    [Fact]
    public void AdRefillAddsItsAwardAndTheNextEmptyTankOpensTheDialogAgain()
    {
        StartFreeMode();
        User.gameOil = 1;
        Run("wait 8", "tap OilAddCanvas(Clone)/WatchAd OnClick");
        Assert.Equal(50f, User.gameOil);
        Assert.Null(Find("OilAddCanvas(Clone)"));

        User.gameOil = 1;
        Run("wait 4");
        Assert.NotNull(Find("OilAddCanvas(Clone)"));
    }

    [Fact]
    public void TankRefillsOverTimeOutsideTheLevelUpToMaxOil()
    {
        PlayerPrefs.SetInt("fristStart_Oil", 1);
        // Plants a due time 1000 seconds in the past, with the first-start flag set so the stored
        // value is read.
        PlayerPrefs.SetString("lastRemainTime_Oil", (Now - 1000).ToString());
        User.gameOil = 80;
        Run("tap Cover OnFreeMode", "wait 0.1");
        // The refill is capped, so 80 plus the time owed ends at exactly 100.
        Assert.Equal(100f, User.gameOil);
        Assert.Equal("100%", Text("OilPanel/Percent"));
    }

    [Fact]
    public void TankRefillsFromADueTimeStoredOnTheLastDayOfLastYear()
    {
        PlayerPrefs.SetInt("fristStart_Oil", 1);
        PlayerPrefs.SetString("lastRemainTime_Oil", Stamp(new System.DateTime(System.DateTime.Now.Year - 1, 12, 31, 23, 59, 0)).ToString());
        User.gameOil = 80;
        Run("tap Cover OnFreeMode", "wait 0.1");
        Assert.Equal(100f, User.gameOil);
    }

    [Fact]
    public void GaugeShowsPercentAndWarnsBelowItsLimitInTheLevel()
    {
        StartFreeMode();
        User.gameOil = 37.6f;
        Run("wait 0.1");
        // The label rounds 37.6 to the nearest percent, while the gauge keeps the fraction 37.6 /
        // 100 = 0.376.
        Assert.Equal("38%", Text("OilPanel/Percent"));
        Assert.Equal(0.376f, Get<Image>("OilPanel/Gauge").fillAmount, 3);
        Assert.Null(Find("OilPanel/Warning"));

        User.gameOil = 4;
        Run("wait 0.1");
        Assert.NotNull(Find("OilPanel/Warning"));
        Assert.Contains("Sound: OilWarning", Output);
    }

    [Fact]
    public void RealMoneyFuelChangesNothingUnpaidAndWhenPaidGivesAFullEndlessTank()
    {
        StartFreeMode();
        User.gameOil = 1;
        Run("wait 8", "tap OilAddCanvas(Clone) OnRealMoneyBuy");
        Assert.NotNull(Find("OilAddCanvas(Clone)"));
        Assert.Equal(0f, User.gameOil);
        Assert.False(OilAddCanvas.isForEverOil());

        ZallalinSDK.Instance().paid = true;
        Run("tap OilAddCanvas(Clone) OnRealMoneyBuy", "wait 5");
        Assert.Null(Find("OilAddCanvas(Clone)"));
        Assert.Equal(100f, User.gameOil);
        Assert.Equal("∞", Text("OilPanel/Percent"));
        // 86400 seconds is 24 hours; the lower bound of 86000 allows for the seconds already run
        // since the purchase.
        Assert.InRange(OilAdder.GetSington().RemainTime_24Hour, 86000f, 86400f);
    }

    [Fact]
    public void SetTimeShowsMinutesUnderAnHourElseWholeHours()
    {
        Text text = new GameObject("Time").AddComponent<Text>();
        OilAdder.GetSington().SetTime(text, 75);
        // Under an hour the text is minutes:seconds, so 75 s gives 01:15; 90000 s is 25 hours and
        // is not wrapped at 24.
        Assert.Equal("01:15", text.text);
        OilAdder.GetSington().SetTime(text, 90000);
        Assert.Equal("25:00:00", text.text);
    }
}
