/*
 * Walks the cover, garage and menus through the host: entering either mode, map cards and their
 * coin, ad and real-money unlocks, the level list, the daily bonus and the coin shop. Each test
 * begins with 1000 coins and only map 1 and level 1 open.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void CoverStartsEitherModeInTheGarage()
    {
        Run("tap Cover OnNormalMode", "wait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        // "scene Cover" returns to the cover so the second mode starts fresh.
        Assert.False(ModeInfo.GetSington().IsInFreeMode());
        Assert.NotNull(Find("FreeModeUI/LevelTip"));
        Assert.Null(Find("FreeModeUI/FreeTip"));

        Run("scene Cover", "tap Cover OnFreeMode", "wait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.True(ModeInfo.GetSington().IsInFreeMode());
        Assert.Equal(1, PlayerPrefs.GetInt("HaveEnteredFreeMode"));
        Assert.NotNull(Find("FreeModeUI/FreeTip"));
    }

    [Fact]
    public void MapCardsShowTheirLockStateAndUnlockOffers()
    {
        Run("tap Cover OnNormalMode", "wait 0.1");
        Assert.False(Get<Image>("MapSelect/Map1/Lock").enabled);
        // In normal mode an unlocked card leaves the enter hint empty and has no buy offer; the
        // hint appears only in free mode.
        Assert.Equal("", Text("MapSelect/Map1/TapToEnter"));
        Assert.Null(Find("MapSelect/Map1/BuyUnlock 1"));
        Assert.True(Get<Image>("MapSelect/Map2/Lock").enabled);
        Assert.NotNull(Find("MapSelect/Map2/BuyUnlock 1/WatchADUnlocck"));
        Assert.Equal("3000", Text("MapSelect/Map2/BuyUnlock 1/Button 1/Coins"));
        Assert.Equal("$0.99", Text("MapSelect/Map2/BuyUnlock 1/Button 1/Usd"));

        Run("scene Cover", "tap Cover OnFreeMode", "wait 0.1");
        Assert.Equal("tap to enter", Text("MapSelect/Map1/TapToEnter"));
        Assert.Equal("", Text("MapSelect/Map2/TapToEnter"));
    }

    [Fact]
    public void CoinsBuyAMapWhenEnoughElseTheWindowLeadsToTheShop()
    {
        Run("tap Cover OnNormalMode", "wait 0.1", "tap MapSelect/Map2 StartSelect", "tap \"MapSelect/Map2/BuyUnlock 1\" OnCoinsBuy");
        // 1000 is below the 3000 price, so nothing is charged and the shop offer opens instead.
        Assert.Equal(1000, User.money);
        Assert.Equal("Not enough cash!\nDo you want to buy some?", Text("InfoWindow/Window/Text"));
        Run("tap InfoWindow OnOk");
        Assert.Null(Find("InfoWindow/Window"));
        Assert.NotNull(Find("ShopPanle/Coins1000"));

        User.money = 3500;
        Run("tap \"MapSelect/Map2/BuyUnlock 1\" OnCoinsBuy");
        // 3500 − 3000 = 500; the unlock is saved under "Scene2" and its offer is removed.
        Assert.Equal(500, User.money);
        Assert.False(Get<Image>("MapSelect/Map2/Lock").enabled);
        Assert.Null(Find("MapSelect/Map2/BuyUnlock 1"));
        GDESceneDataData saved;
        Main.Sington().GetGameDate().TryGetCustom("Scene2", out saved);
        Assert.True(saved.isunlcok);
    }

    [Fact]
    public void RewardedAdUnlocksAMapForFree()
    {
        // The rewarded ad finishes at once, so the map opens without spending coins and becomes
        // the current scene.
        Run("tap Cover OnNormalMode", "wait 0.1", "tap \"MapSelect/Map2/BuyUnlock 1/WatchADUnlocck\" OnClick");
        Assert.False(Get<Image>("MapSelect/Map2/Lock").enabled);
        Assert.Equal(1000, User.money);
        Assert.Equal("Scene2", User.nowScene);
    }

    [Fact]
    public void RealMoneyUnlocksOnlyWhenTheStoreAnswersPaid()
    {
        Run("tap Cover OnNormalMode", "wait 0.1", "tap \"MapSelect/Map2/BuyUnlock 1\" OnRealMoneyBuy");
        Assert.Contains("Billing: unlock_map2 not paid", Output);
        Assert.True(Get<Image>("MapSelect/Map2/Lock").enabled);

        ZallalinSDK.Instance().paid = true;
        Run("tap \"MapSelect/Map2/BuyUnlock 1\" OnRealMoneyBuy");
        Assert.False(Get<Image>("MapSelect/Map2/Lock").enabled);
    }

    [Fact]
    public void FreeModeTapDrivesAnUnlockedMapAtItsFreeModeLevel()
    {
        Run("tap Cover OnFreeMode", "wait 0.1", "tap MapSelect/Map2 FreeModeClick", "wait 0.1");
        // A locked map ignores the tap and stays in the garage.
        Assert.Equal("Garage", Application.loadedLevelName);

        Run("tap \"MapSelect/Map2/BuyUnlock 1/WatchADUnlocck\" OnClick", "tap MapSelect/Map2 FreeModeClick", "wait 0.1");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(2, User.nowlevel);
        // Map 2 in free mode loads level 2 with its own free-mode layout.
        Assert.NotNull(Find("FreeMode2(Clone)"));
    }

    [Fact]
    public void LevelListShowsLocksAndStartsOnlyUnlockedLevels()
    {
        Run("tap Cover OnNormalMode", "wait 0.1", "tap MapSelect/Map1 StartSelect");
        Assert.Equal("Level 1", Text("LevelSelect/Levels/Level1"));
        Assert.Equal("Level 2 locked", Text("LevelSelect/Levels/Level2"));
        Assert.True(Get<Image>("MapSelect/Map1/Select").enabled);
        Assert.False(Get<Image>("MapSelect/Map2/Select").enabled);

        // Choosing a locked level keeps the garage loaded.
        Run("tap LevelSelect ChooseLevel 2", "wait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Run("tap LevelSelect ChooseLevel 1", "wait 0.1");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.NotNull(Find("AtvModeLevel1(Clone)"));
    }

    [Fact]
    public void DailyBonusPaysTheDayThenTheAdRewardOnce()
    {
        DailyBonusCtrl daily = Get<DailyBonusCtrl>("DailyBonus");
        // The window rests far off screen until opened, and on a first run the current day is the
        // first.
        Assert.Equal(-10000f, daily.transform.localPosition.y);
        Assert.Same(daily.list[0], daily.nowDay);
        Run("tap DailyBonus OpenWindow", "tap DailyBonus ClaimDaily");
        Assert.Null(Find("DailyBonus/Claim"));
        Assert.NotNull(Find("DailyBonus/ADClaim"));
        Transform day1 = Find("DailyBonus/Day1").transform;
        Assert.Equal(7, day1.childCount);
        Run("wait 2.9");
        // Two seconds in, the day's 100 coins are paid and one child of the day card is gone;
        // nothing more is added after 3.1 s.
        Assert.Equal(6, day1.childCount);
        Assert.Equal(1100, User.money);
        Run("wait 0.2");
        Assert.Equal(1100, User.money);

        Run("tap DailyBonus/ADClaim OnClick", "wait 3.1");
        // The ad claim adds another 100 once, then removes its button and shows the day text.
        Assert.Equal(1200, User.money);
        Assert.Null(Find("DailyBonus/ADClaim"));
        Assert.True(Shown("DailyBonus/DailyText"));
    }

    [Fact]
    public void DailyBonusMovesOnADayAndLoopsAfterTheLast()
    {
        DailyBonusCtrl daily = Get<DailyBonusCtrl>("DailyBonus");
        // In test mode, each opening moves forward one day, and the day just passed shows its
        // claimed image.
        daily.isTest = true;
        Run("tap DailyBonus OpenWindow");
        Assert.Same(daily.list[1], daily.nowDay);
        Assert.True(daily.list[0].hasImage.enabled);
        Assert.NotNull(Find("DailyBonus/Claim"));
        for (int day = 2; day < 5; day++) Run("tap DailyBonus CloseWindow", "tap DailyBonus OpenWindow");
        Assert.Same(daily.list[4], daily.nowDay);
        Run("tap DailyBonus CloseWindow", "tap DailyBonus OpenWindow");
        // After the fifth day the list wraps back to the first.
        Assert.Same(daily.list[0], daily.nowDay);
    }

    [Fact]
    public void CoinShopAddsCoinsOnlyWhenPaid()
    {
        Run("tap Shop/Coins1000 ClickBuy");
        Assert.Equal(1000, User.money);
        ZallalinSDK.Instance().paid = true;
        Run("tap Shop/Coins5000 ClickBuy");
        // The unpaid 1000 pack adds nothing; the paid 5000 pack brings 1000 to 6000.
        Assert.Equal(6000, User.money);
    }

    [Fact]
    public void ButtonsClickWhenPressed()
    {
        // A pointer press, not a full click, is enough to play the click sound.
        Run("press Cover/NormalButton");
        Assert.Contains("Sound: click", Output);
    }
}
