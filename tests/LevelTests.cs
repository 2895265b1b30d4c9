/*
 * Plays single levels and checks the rules: the three-second start lock, the countdown and its
 * star cups, win payouts, rescue or fail on time-out, crashes, pickups, free mode, the bus-stop
 * mission, camera presets, traffic and vehicle feedback.
 */
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void StartPlacesTheBusLocksControlForThreeSecondsThenTheClockDropsTheCups()
    {
        StartLevel();
        Assert.Equal(new Vector3(0, 0, -20), Rule.player.transform.position);
        Assert.Equal(90f, Rule.player.transform.eulerAngles.y, 3);
        Assert.False(Rule.userCar.canControl);
        Run("wait 2.9");
        // At 2.9 s the clock has not started; control returns just after 3 s.
        Assert.Equal(60f, Rule.time);
        Run("wait 0.2");
        Assert.True(Rule.userCar.canControl);
        Assert.False(Shown("UI/StartLight"));

        Run("wait 16");
        Assert.False(Shown("UI/Cup1"));
        Assert.True(Shown("UI/Cup2"));
        Assert.Equal("0:30", Text("UI/NextStar"));
        // About 16 s of clock have run, so it reads 0:44 (60 − 16) and the first cup has gone.
        Assert.Equal("0:44", Text("UI/Clock"));
        Run("wait 15", "wait 15");
        Assert.False(Shown("UI/Cup3"));
        Assert.Equal("0:00", Text("UI/NextStar"));
    }

    [Fact]
    public void WinCountsStarsByTimeLeftPaysNewStarsAndPickupsAndUnlocksTheNextLevel()
    {
        Main.Sington().GetNowLevelData(1).nowStars = 1;
        StartLevel();
        // The mission ends about 28 s after the lock lifts, leaving roughly 32 s, which earns two
        // stars but not three.
        Run("wait 3", "post EatCash", "wait 25", "post MissionComplete", "wait 3.5");
        Assert.True(Shown("UI/Win/Star2"));
        Assert.False(Shown("UI/Win/Star3"));
        Assert.Equal("1500", Text("UI/Win/winOver/Bonus"));
        // Starting money of 1000, plus the bonus of 1500, plus 100 for the single cash pickup.
        Assert.Equal(1000 + 1500 + 100, User.money);
        Assert.Equal(2, Main.Sington().GetNowLevelData(1).nowStars);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        // The end buttons stay hidden for two seconds after the win screen.
        Assert.False(Shown("UI/Win/winOverButtons"));

        Run("wait 2");
        Assert.Contains("Rate me: level 1 complete", Output);
        Assert.True(Shown("UI/Win/winOver"));
        Assert.True(Shown("UI/Win/winOverButtons"));
        Run("tap GameRule OnNextLevel", "wait 0.1");
        Assert.Equal(2, User.nowlevel);
        Assert.Equal("Garage", Application.loadedLevelName);
        Run("tap LevelSelect ChooseLevel 2", "wait 3.2");
        Assert.True(Rule.userCar.canControl);
    }

    [Fact]
    public void TimeOutOffersTheRescueWhenAffordableElseShowsTheFailPanel()
    {
        StartLevel();
        // Without an ad, the rescue panel offers only the cash option.
        Get<SavemePanel>("Saveme").hasad = false;
        // 3 s of lock plus 60 s of clock have elapsed, so time is out and the game is paused at
        // timeScale 0.
        Run("wait 64.5");
        Assert.True(Find("Saveme/Panel").activeSelf);
        Assert.Null(Find("Saveme/Panel/Ad"));
        Assert.Equal(0f, Time.timeScale);

        Run("tap Saveme OnCashSave");
        // The cash rescue costs 500 of the 1000, refills the clock to 60 and resumes time.
        Assert.Equal(500, User.money);
        Assert.Equal(60f, Rule.time, 1);
        Assert.False(Rule.isFail);
        Assert.Equal(1f, Time.timeScale);

        // At 100 the rescue is unaffordable, so the next time-out goes straight to the fail panel.
        User.money = 100;
        Run("wait 61.5");
        Assert.Null(Find("Saveme/Panel"));
        Assert.True(Find("UI/Fail").activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void MissionCompletedAsTheClockRunsOutWinsWithNoRescueOrFail()
    {
        StartLevel();
        // The mission completes just after the clock reaches zero, and the win takes precedence.
        Run("wait 63.1", "post MissionComplete", "wait 6");
        Assert.True(Shown("UI/Win/winOverButtons"));
        Assert.Null(Find("Saveme/Panel"));
        Assert.Null(Find("UI/Fail"));
    }

    [Fact]
    public void CrashTipsTheBusAndAnAdPutsThePlayerBack()
    {
        StartLevel();
        Run("wait 3", "post OutSide");
        Assert.False(Rule.userCar.canControl);
        // A crash slows time to half and raises the centre of mass to (0, 5, 0), which tips the
        // bus.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(new Vector3(0, 5, 0), Rule.userCar.GetComponent<Rigidbody>().centerOfMass);
        Run("wait 3");
        Assert.Equal("Your vehicle crashed!", Text("UI/Info"));
        Run("wait 2");
        Assert.True(Find("Saveme/Panel").activeSelf);

        // The rewarded ad finishes at once, restoring control and normal time.
        Run("tap Saveme/Panel/Ad OnClick");
        Assert.True(Rule.userCar.canControl);
        Assert.False(Rule.isFail);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PickupsCountCashAndHealUpToMaxHp()
    {
        StartLevel();
        Blackboard board = Rule.player.GetComponent<Blackboard>();
        board.SetValue("Hp", 8f);
        Run("post EatHpReward");
        // Healing is capped at 10, so 8 becomes 10 while 2 becomes 7 (+5); the Hp bar shows 7 / 10
        // = 0.7.
        Assert.Equal(10f, board.GetValue<float>("Hp"));
        board.SetValue("Hp", 2f);
        Run("post EatHpReward");
        Assert.Equal(7f, board.GetValue<float>("Hp"));
        Assert.Equal(0.7f, Get<UnityEngine.UI.Image>("UI/Hp").fillAmount, 3);

        Run("post EatCash", "post EatCash");
        Assert.Equal(" 2", Text("UI/Goods"));
        // The level's money grows by 100 per cash pickup from its starting 500.
        Assert.Equal(500 + 2 * 100, Main.Sington().GetNowLevelData(1).money);
    }

    [Fact]
    public void FreeModeHasNoCountdownAndAWinPaysAFlat15000PlusPickups()
    {
        StartFreeMode();
        Assert.NotNull(Find("FreeMode1(Clone)"));
        Assert.True(Shown("UI/FreeModeUIC"));
        Run("wait 20");
        // The clock is parked at 10000 and does not count down.
        Assert.Equal(10000f, Rule.time);

        Run("post EatCash", "post MissionComplete", "wait 4");
        // 1000 + 15000 flat + 100 for the pickup.
        Assert.Equal(1000 + 15000 + 100, User.money);
        Assert.True(Find("UI/GoodJob").activeSelf);
    }

    [Fact]
    public void ParkedBusTakesTheRemainingPassengersOneByOne()
    {
        StartLevel();
        BusParkMission mission = Get<BusParkMission>("AtvModeLevel1(Clone)/BusMission");
        Assert.InRange(mission.list.Count, 2, 3);
        Run("wait 3");
        Assert.Equal("0/1", Text("UI/Goods"));

        // Parking at the stop opens the door; passengers then board one at a time over eight
        // seconds.
        Run("tap AtvModeLevel1(Clone)/BusMission ParkOK AtvModeLevel1(Clone)/BusStop");
        Assert.True(Shown("UI/OpenBusDoor"));
        Assert.True(mission.list.TrueForAll(p => p.gameObject.activeSelf));
        Run("wait 8");
        Assert.True(mission.list.TrueForAll(p => !p.gameObject.activeSelf));
        Assert.Equal("1/1", Text("UI/Goods"));
        Assert.False(Shown("UI/OpenBusDoor"));
        // A finished mission removes its own object.
        Assert.Null(Find("AtvModeLevel1(Clone)/BusMission"));
    }

    [Fact]
    public void CameraPresetFollowsSpeedUnlessACamTriggerOrAShakeHoldsIt()
    {
        StartLevel();
        Camera2d camera = Get<Camera2d>("Camera2d");
        Run("wait 3", "velocity Bus1(Clone) 0 0 10");
        // Speed picks the preset: 10 gives 1, 40 gives 2, and standing still gives 0.
        Assert.Equal(1, camera.nowIndex);
        Run("velocity Bus1(Clone) 0 0 40");
        Assert.Equal(2, camera.nowIndex);
        Run("velocity Bus1(Clone) 0 0 0");
        Assert.Equal(0, camera.nowIndex);

        // A camera zone forces preset 2 while the bus stands still, until the bus leaves the zone.
        Run("trigger Camera2d AtvModeLevel1(Clone)/CamZone enter", "wait 0.5");
        Assert.Equal(2, camera.nowIndex);
        Run("trigger Camera2d AtvModeLevel1(Clone)/CamZone exit");
        Assert.Equal(0, camera.nowIndex);

        Run("post ShakeCamera", "velocity Bus1(Clone) 0 0 10", "wait 1");
        // A shake holds preset 3 even at the speed that gives 1, and the camera reaches that
        // preset's height within one second.
        Assert.Equal(3, camera.nowIndex);
        Assert.Equal(camera.cams[3].localPosition.y, camera.ccamera.localPosition.y, 0);
    }

    [Fact]
    public void TrafficDrivesItsRoadPointChainToTheEnd()
    {
        StartLevel();
        AICar car = Get<AICar>("AtvModeLevel1(Clone)/Traffic");
        Run("wait 2.5");
        // The car steps through its road points in order; once past the last, point is null and it
        // keeps driving north.
        Assert.Equal("RoadPoint2", car.point.name);
        Run("wait 2");
        Assert.Equal("RoadPoint3", car.point.name);
        Assert.InRange(car.transform.position.x, 55f, 61f);
        Run("wait 2");
        Assert.Null(car.point);
        Assert.True(car.transform.position.z > 60);
    }

    [Fact]
    public void BackLightsAndWheelContactsFollowTheirInput()
    {
        StartLevel();
        Run("axis Vertical 1", "axis Horizontal 1", "wait 1");
        // Throttle plus right steering lights only the right back light.
        Assert.True(Get<SpriteRenderer>("Bus1(Clone)/BackLightR").color.a > 0.9f);
        Assert.Equal(0f, Get<SpriteRenderer>("Bus1(Clone)/BackLightL").color.a);
        Run("axis Vertical 0", "axis Horizontal 0");

        WheelColiiderEnter wheel = Get<WheelColiiderEnter>("Bus1(Clone)/WheelFL");
        Run("ground Bus1(Clone)/WheelFL AtvModeLevel1(Clone)/Road");
        Assert.True(wheel.hasHit);
        Assert.Equal("Road", wheel.target.name);
        Run("ground Bus1(Clone)/WheelFL none");
        Assert.False(wheel.hasHit);
        // After leaving the ground, target falls back to the wheel's own object rather than null.
        Assert.Equal(wheel.gameObject, wheel.target);
    }
}
