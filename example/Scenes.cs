// The host's scenes and prefabs, built in code as the engine's scene and prefab files would hold
// them: objects, their components and the inspector values that join them.
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using NodeCanvas.Framework;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The house-ads server stand-in that the banners are pointed at.</summary>
    public static AdServer Ads;

    public static void Register()
    {
        // The ad server is created once and kept across registrations, so every reset reuses the
        // same Url.
        if (Ads == null) Ads = new AdServer();
        vg_interstitial.houseadslinkbanner = Ads.Url;
        EngineHost.RegisterScene("Cover", Cover);
        // The loading scene holds only a Loading component, whose Start loads the scene that was
        // asked for.
        EngineHost.RegisterScene("Loading", () => Node("Loading").AddComponent<Loading>());
        EngineHost.RegisterScene("Garage", Garage);
        EngineHost.RegisterScene("ingame", Ingame);
        // Levels 1 to 3 get a mission prefab; only levels 1 and 2 also get a free-mode prefab.
        for (int level = 1; level <= 3; level++)
        {
            // The loop variable is copied so each lambda keeps its own level; capturing `level`
            // itself would make every prefab see 4 after the loop ends.
            int n = level;
            EngineHost.RegisterPrefab("AtvModeLevels/AtvModeLevel" + n, () => Level("AtvModeLevel" + n));
            if (n <= 2) EngineHost.RegisterPrefab("AtvModeLevels/FreeMode" + n, () => Level("FreeMode" + n));
        }
        EngineHost.RegisterPrefab("Bus/Bus1", Bus);
        EngineHost.RegisterPrefab("OilAddCanvas", OilCanvas);
        EngineHost.RegisterPrefab("Widgets/ShopPanle", () => Shop("ShopPanle"));
    }

    static GameObject Node(string name, GameObject parent = null, float x = 0, float z = 0)
    {
        // Each node gets a RectTransform so UI components such as Text, Image and GetRewardAnim's
        // anchored position work on it.
        var go = new GameObject(name, typeof(RectTransform));
        // Parenting keeps local values, and x and z then place the node in the ground plane at
        // height 0.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        // Hidden returns the object it deactivated, so it can wrap a Node call inside an
        // assignment.
        go.SetActive(false);
        return go;
    }

    static T Add<T>(string name, GameObject parent, float x = 0, float z = 0) where T : Component
    {
        return Node(name, parent, x, z).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static UITween Tween(string name, GameObject parent, bool hidden = false)
    {
        UITween tween = Add<UITween>(name, parent);
        tween.tweenName = name;
        // A hidden tween starts at zero scale while staying active, so it can still be found by
        // path.
        if (hidden) tween.transform.localScale = Vector3.zero;
        return tween;
    }

    static void Button(GameObject button)
    {
        // Each button gets a click sound component with a clip named "click".
        button.AddComponent<ButtonSound>().click = new AudioClip { name = "click" };
    }

    static GameObject Shop(string name)
    {
        GameObject shop = Node(name);
        // Two coin packs are built: key "coins_1000" sells 1000 coins for "0.99", and "coins_5000"
        // sells 5000 for "2.99".
        foreach (int coins in new[] { 1000, 5000 })
        {
            BuyCashButton buy = Add<BuyCashButton>("Coins" + coins, shop);
            buy.key = "coins_" + coins;
            buy.AddCoin = coins;
            buy.price = coins == 1000 ? "0.99" : "2.99";
            buy.coinText = Label("Coins", buy.gameObject);
            buy.priceText = Label("Price", buy.gameObject);
            Button(buy.gameObject);
        }
        return shop;
    }

    static void Cover()
    {
        // The music object sits at the scene root, named BGM, with the music name "Cover".
        Add<BGMStayCtrl>("BGM", null).MusicName = "Cover";
        GameObject cover = Node("Cover");
        cover.AddComponent<Cover>();
        Button(Node("NormalButton", cover));
        Button(Node("FreeButton", cover));

        DailyBonusCtrl daily = Add<DailyBonusCtrl>("DailyBonus", null);
        // Five days are set up, and their coin amounts come from this array by index, so Day3
        // shows 300.
        daily.addCoins = new[] { 100, 200, 300, 400, 500 };
        daily.days = 5;
        daily.list = Enumerable.Range(0, 5).Select(i =>
        {
            // Day items are spaced 100 apart along x; only the fifth day hides its money.
            DayItem day = Add<DayItem>("Day" + (i + 1), daily.gameObject, i * 100);
            day.dailyManage = daily;
            day.coins = daily.addCoins[i];
            day.hideMoney = i == 4;
            day.day = Label("Day", day.gameObject, "DAY " + (i + 1));
            day.image = Add<Image>("Image", day.gameObject);
            day.money = Label("Money", day.gameObject);
            // The money text can float upward when its reward is taken.
            day.money.gameObject.AddComponent<GetRewardAnim>();
            day.moneyTextbg = Add<Image>("MoneyBg", day.gameObject);
            day.hasImage = Add<Image>("Has", day.gameObject);
            day.hasget = Add<Image>("HasGet", day.gameObject);
            day.sound = new AudioClip { name = "coins" };
            return day;
        }).ToArray();
        // A second list of five one-day items sits beside the day cards, with no fields set.
        daily.dayList = Enumerable.Range(1, 5).Select(i => Add<OneDayItem>("OneDay" + i, daily.gameObject)).ToList();
        daily.hasButton = Node("Claim", daily.gameObject);
        daily.WatchADsReward = Add<RewardWatchAdButton>("ADClaim", daily.gameObject);
        // The ad claim button and ADhasButton are one and the same object.
        daily.ADhasButton = daily.WatchADsReward.gameObject;
        daily.closeButton = Node("Close", daily.gameObject);
        Label("Text", Tween("DailyText", daily.gameObject).gameObject, "Come back tomorrow!");
        foreach (GameObject button in new[] { daily.hasButton, daily.ADhasButton, daily.closeButton }) Button(button);

        // A shop panel named "Shop" is built straight into the cover scene, apart from the
        // ShopPanle prefab.
        Shop("Shop");
        GameObject housead = Node("HouseAd");
        housead.AddComponent<Image>();
        housead.AddComponent<houseadnew>().serviceUrl = Ads.Url.Substring("http://".Length);
        vg_banner banner = Add<vg_banner>("Banner", null);
        // The banner's image is a component on the banner object itself.
        banner.instImage = banner.gameObject.AddComponent<Image>();
    }

    static void Garage()
    {
        GameObject panel = Node("LevelSelect");
        LevelSelect levels = panel.AddComponent<LevelSelect>();
        // The level list starts hidden; ShowLevel activates it once a map is chosen.
        levels.levelPanel = Hidden(Node("Levels", panel));
        // Three level texts are made, and ShowLevel hides any whose level has no record in the
        // data.
        levels.levelTexts = Enumerable.Range(1, 3).Select(i => Label("Level" + i, levels.levelPanel)).ToArray();

        SceneManage manage = Add<SceneManage>("MapSelect", null);
        manage.maps = Enumerable.Range(1, 2).Select(i =>
        {
            // The two map cards stand at x 300 and 600, each wired to the shared map manager and
            // the level list.
            SceneSelectMap card = Add<SceneSelectMap>("Map" + i, manage.gameObject, i * 300);
            card.sceneManage = manage;
            card.levelSelect = levels;
            card.previewImage = Add<Image>("Preview", card.gameObject);
            card.SceneName = Add<Image>("NameImage", card.gameObject);
            card.lockImage = Add<Image>("Lock", card.gameObject);
            card.SelectImage = Add<Image>("Select", card.gameObject);
            card.unlobkbgImage = Add<Image>("UnlockBg", card.gameObject);
            card.taptoenter = Label("TapToEnter", card.gameObject);
            card.Name = Label("Name", card.gameObject);
            card.buyButton = Add<NewUnlockItem>("BuyUnlock 1", card.gameObject);
            // The watch-ad unlock button is a hidden child of the buy-unlock item.
            card.watchbutton = Add<RewardWatchAdButton>("WatchADUnlocck", card.buyButton.gameObject);
            Hidden(card.watchbutton.gameObject);
            // The coin and dollar price texts sit under a hidden "Button 1" inside the buy-unlock
            // item.
            GameObject buy = Hidden(Node("Button 1", card.buyButton.gameObject));
            card.buyButton.coinsText = Label("Coins", buy);
            card.buyButton.usdText = Label("Usd", buy);
            return card;
        }).ToList();

        FreeModeUI modeUI = Add<FreeModeUI>("FreeModeUI", null);
        // Each list holds the objects for one mode: a free-drive tip and a level-choice tip.
        modeUI.freeModeUI = new[] { Label("FreeTip", modeUI.gameObject, "Tap a map to drive").gameObject };
        modeUI.nomalModeUI = new[] { Label("LevelTip", modeUI.gameObject, "Choose a map, then a level").gameObject };
        // The same oil panel is built in the garage and in the level scene.
        OilPanel();

        InfoWindowsCtrl info = Add<InfoWindowsCtrl>("InfoWindow", null);
        // The window starts hidden and AddInfo shows it; its cancel button is shown only for a
        // two-button message.
        info.window = Hidden(Node("Window", info.gameObject));
        info.infoText = Label("Text", info.window);
        info.cancelButton = Node("Cancel", info.window);
    }

    static void OilPanel()
    {
        OiShowlPanel oil = Add<OiShowlPanel>("OilPanel", null);
        oil.pesentText = Label("Percent", oil.gameObject);
        oil.pesentImage = Add<Image>("Gauge", oil.gameObject);
        oil.remainText = Label("Refill", oil.gameObject);
        oil.realMoneyBuy_OilFlag = Add<Image>("BoughtFlag", oil.gameObject);
        oil.button = Node("AddOil", oil.gameObject);
        // The warning flag starts hidden, and OilWarning names the sound it goes with.
        oil.warningFlag = Hidden(Node("Warning", oil.gameObject));
        oil.warningSoundName = "OilWarning";
    }

    static void Ingame()
    {
        CarParkUICtrl ui = Add<CarParkUICtrl>("UI", null);
        GameObject u = ui.gameObject;
        ui.timeText = Label("Clock", u);
        ui.needTimeText = Label("NextStar", u);
        ui.gasBar = Add<Image>("Gas", u);
        ui.hpBar = Add<Image>("Hp", u);
        ui.goodText = Label("Goods", u);
        ui.infoText = Label("Info", u);
        // The message line starts hidden until ShowInfo sets its text and shows it.
        Hidden(ui.infoText.gameObject);
        // Fail, pause and win panels start inactive; OpenFail, OpenPause and OpenWin activate
        // them.
        ui.failPanel = Hidden(Node("Fail", u));
        ui.pausePanel = Hidden(Node("Pause", u));
        ui.winPanel = Hidden(Node("Win", u));
        // The stars sit under the inactive win panel, so paths such as "UI/Win/Star1" are found
        // only after the panel opens.
        for (int i = 1; i <= 3; i++) Tween("Star" + i, ui.winPanel);
        // The winOver tween holds the six texts that SetWinInfo fills.
        GameObject over = Tween("winOver", ui.winPanel).gameObject;
        ui.bonusText = Label("Bonus", over);
        ui.cashText = Label("Cash", over);
        ui.newStarsText = Label("NewStars", over);
        ui.starPriceText = Label("StarPrice", over);
        ui.pickupsText = Label("Pickups", over);
        ui.pickupPriceText = Label("PickupPrice", over);
        Tween("winOverButtons", ui.winPanel);
        foreach (string name in new[] { "StartLight", "Cup1", "Cup2", "Cup3" }) Tween(name, u);
        // These two tweens start at zero scale, which Show reports as hidden.
        Tween("OpenBusDoor", u, true);
        Tween("FreeModeUIC", u, true);

        Camera2d camera = Add<Camera2d>("Camera2d", null);
        // The rig holds a child Camera node.
        camera.ccamera = Node("Rig", camera.gameObject).transform;
        Node("Camera", camera.ccamera.gameObject);
        camera.cams = Enumerable.Range(0, 4).Select(i =>
        {
            Transform preset = Node("Preset" + i, camera.gameObject).transform;
            // Each preset sits higher, further back and tilted more: Preset0 is at (0, 5, -10)
            // tilted 20 degrees, Preset3 at (0, 20, -25) tilted 50 degrees.
            preset.localPosition = new Vector3(0, 5 + 5 * i, -10 - 5 * i);
            preset.localRotation = Quaternion.Euler(20 + 10 * i, 0, 0);
            return preset;
        }).ToArray();

        SavemePanel saveme = Add<SavemePanel>("Saveme", null);
        // The save-me panel starts hidden, so CashSave first writes its default price of 500 to
        // the label once the panel is shown.
        GameObject savePanel = Hidden(Node("Panel", saveme.gameObject));
        saveme.panel = savePanel;
        saveme.hasad = true;
        saveme.CashSave = Add<CashSave>("Cash", savePanel);
        saveme.CashSave.priceText = Label("Price", saveme.CashSave.gameObject);
        saveme.watchAdButton = Add<RewardWatchAdButton>("Ad", savePanel);

        // The game rule is given the camera, the UI and the save-me panel, along with four camera
        // names.
        CarParkGameRule rule = Add<CarParkGameRule>("GameRule", null);
        rule.followCamera = camera;
        rule.uiCtrl = ui;
        rule.savemePanel = saveme;
        rule.cameraList = new[] { "Near", "Middle", "Far", "Shake" };
        // The good-job label goes under the UI object and starts hidden.
        rule.goodjob = Hidden(Label("GoodJob", u, "Good job!").gameObject);

        FreeModeUI modeUI = Add<FreeModeUI>("FreeModeUI", null);
        modeUI.freeModeUI = new[] { Label("FreeDrive", modeUI.gameObject, "Free drive").gameObject };
        // In this scene, the object shown for normal mode is the UI's next-star text.
        modeUI.nomalModeUI = new[] { ui.needTimeText.gameObject };
        OilPanel();
    }

    static GameObject Level(string name)
    {
        GameObject level = Node(name);
        // The car start point sits 20 behind the level origin, turned 90 degrees about the
        // vertical axis.
        GameObject start = Node("CarStartPoint", level, 0, -20);
        start.transform.localRotation = Quaternion.Euler(0, 90, 0);
        Node("Road", level).AddComponent<BoxCollider>();
        // Finish and Cash1 share the MissionPoint tag.
        Node("Finish", level, 40, 20).tag = "MissionPoint";
        Node("Cash1", level, 10, 0).tag = "MissionPoint";

        BusParkMission mission = Add<BusParkMission>("BusMission", level, 20, 0);
        // Six passengers line up at x 22, one step apart in z from 1 to 6.
        mission.list = Enumerable.Range(1, 6).Select(i => Add<DancePeople>("People" + i, level, 22, i)).ToList();
        BusRoadInfo stop = Add<BusRoadInfo>("BusStop", level, 20, 0);
        // The stop holds two points relative to itself: Path1 at (0, 0, 2), then Door at (-2, 0,
        // 2).
        stop.list = new[] { Node("Path1", stop.gameObject, 0, 2).transform, Node("Door", stop.gameObject, -2, 2).transform };

        GameObject zone = Node("CamZone", level, 30, 0);
        zone.tag = "CAM";
        zone.AddComponent<BoxCollider>();
        // The CAM-tagged zone has a box collider, and its index is set to 2.
        zone.AddComponent<CameraTriggerInfo>().index = 2;

        // Road points are placed at (50, 20), (60, 40) and (60, 60).
        RoadPoint[] road = Enumerable.Range(1, 3).Select(i => Add<RoadPoint>("RoadPoint" + i, level, i == 1 ? 50 : 60, i * 20)).ToArray();
        // The points are chained 1 to 2 to 3; the last point's next is left unset.
        road[0].next = road[1];
        road[1].next = road[2];
        AICar traffic = Add<AICar>("Traffic", level, 50, 0);
        traffic.gameObject.AddComponent<Rigidbody>();
        // Traffic begins at the first road point.
        traffic.point = road[0];
        Add<DangerTriger>("Danger", level, 60, 0).gameObject.AddComponent<BoxCollider>();
        return level;
    }

    static GameObject Bus()
    {
        GameObject bus = Node("Bus1");
        bus.AddComponent<RCCCarControllerV2>();
        // The bus body weighs 5000 and uses a physics material named BusBody.
        bus.AddComponent<Rigidbody>().mass = 5000;
        bus.AddComponent<BoxCollider>().material = new PhysicMaterial { name = "BusBody" };
        Blackboard board = bus.AddComponent<Blackboard>();
        // The blackboard starts with gas and HP full, 100 of 100 and 10 of 10, all stored as
        // floats.
        board.SetValue("Gas", 100f);
        board.SetValue("MaxGas", 100f);
        board.SetValue("Hp", 10f);
        board.SetValue("MaxHp", 10f);
        foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" })
            Add<WheelCollider>(wheel, bus).gameObject.AddComponent<WheelColiiderEnter>();
        foreach (bool right in new[] { false, true })
        {
            GameObject light = Node(right ? "BackLightR" : "BackLightL", bus);
            // Each back light is red with zero alpha, so it starts invisible.
            light.AddComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
            light.AddComponent<BackLight>().isRight = right;
        }
        return bus;
    }

    static GameObject OilCanvas()
    {
        // Every button, mask and text of the oil canvas is a direct child of its root.
        OilAddCanvas canvas = Add<OilAddCanvas>("OilAddCanvas", null);
        GameObject c = canvas.gameObject;
        canvas.WatchReward = Add<RewardWatchAdButton>("WatchAd", c);
        canvas.watchADsMask = Node("WatchAdMask", c);
        canvas.buyButton = Node("Buy", c);
        canvas.buyButtonMask = Node("BuyMask", c);
        canvas.waitBuyButton = Node("Bought", c);
        canvas.remainTime_24Hour = Label("Remain24h", c);
        canvas.remainTime_OneLife = Label("RemainRefill", c);
        canvas.watchAdAwardPesentText = Label("AdAward", c);
        canvas.garageButton = Node("Garage", c);
        canvas.realMoneyText = Label("Price", c);
        return c;
    }
}
