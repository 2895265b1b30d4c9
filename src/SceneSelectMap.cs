/*
 * Runs one card of the map-select screen for a GDE scene record. InitData binds the record and
 * index, loads preview and name sprites by the record's Key and sets the locked or unlocked look.
 * Start listens for "FreashScene" and hooks the ad button so that a finished ad unlocks the scene.
 * Selecting the card reports it to SceneManage and, if unlocked, stores its key as the current
 * scene; outside free mode this also opens the level list, while in free mode FreeModeClick loads
 * "ingame" at the scene's FreeModelevel. Unlocking sets isunlcok, then re-reads the record and
 * refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;

public class SceneSelectMap : MonoBehaviour {
    public enum SceneState{
        idle,
        draging,
        showing1,
        showing2,
        showing3
    }

    public SceneState nowState;
    public GDESceneDataData nowScene;   //当前场景
    public SceneManage sceneManage;
    public Image previewImage;  //预览看图
    public Image SceneName;
    public Image lockImage; //锁
    public Image SelectImage;
    public UITween SelectAniamtion;
    public NewUnlockItem buyButton;
    public List<GDELevelDataData> nowLevels = new List<GDELevelDataData>();
    public LevelSelect levelSelect; //显示关卡
    public FixedRelativePosition revisePosition;
    public int nowIndex ;

    public RewardWatchAdButton watchbutton;
    [HideInInspector]
    public RectTransform rect;
    public Text taptoenter;
    public Image unlobkbgImage;
    public Text Name;

	public void InitData(GDESceneDataData scenedata,int index) {
		nowIndex = index;
		rect = GetComponent<RectTransform>();
		nowScene = scenedata;		
		// For key K the sprites come from "Icon/K" and "Icon/MapNameK"; Resources.Load gives null
		// when none exists.
		previewImage.sprite = Resources.Load<Sprite> ("Icon/" + nowScene.Key);
        SceneName.sprite = Resources.Load<Sprite>("Icon/MapName" + nowScene.Key);
        Name.text = nowScene.sceneName;
        if (scenedata.isunlcok)
        {
            unlobkbgImage.enabled = true;
            lockImage.enabled = false;
            if (ModeInfo.GetSington().IsInFreeMode())
            {
                // The hint shows only in free mode, where tapping the card itself enters the
                // scene.
                taptoenter.text = "tap to enter";
            }
            else
            {
                taptoenter.text = string.Empty;
            }
            
        }
        else
        {
            unlobkbgImage.enabled = false;
            lockImage.enabled = true;
            taptoenter.text = string.Empty;
        }
        UpdateButtonGroup();
	}
	void Start(){
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashScene");
        watchbutton.availableActionButton = OnWatchVideo;
        watchbutton.finishWatchAdAction = UnlockScene;
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    private void OnWatchVideo(RewardWatchAdButton target) {
        ZallalinSDK.Instance().WatchRewardAd(target);
    }

    public void GenerateScene()
    {
    }

    //被开始选中
    public void StartSelect()
    {
        //加入当前选择的地图场景
        sceneManage.CheckSceleState(this);
        CheckState();
    }

    public void FreeModeClick()
    {
        if (this.nowScene.isunlcok && ModeInfo.GetSington().IsInFreeMode())
        {
            // The level is written to user data before the "ingame" load starts through the
            // "Loading" scene.
            Main.Sington().GetUserData().nowlevel = nowScene.FreeModelevel;
            Loading.LoadScene("ingame", "Loading");
        }
    }

    /// <summary>
    /// ContextMenu lets CheckState be run from the component's Inspector menu.
    /// </summary>
    [ContextMenu("CheckState")]
    void CheckState()
    {
        if (nowScene.isunlcok)
        {
            // Only an unlocked scene becomes the current scene in user data.
            Main.Sington().GetUserData().nowScene = nowScene.Key;
            if (!ModeInfo.GetSington().IsInFreeMode())
            {
                ShowLevelList();
            }
            lockImage.enabled = false;          
        }
        else
        {
            lockImage.enabled = true;
        }
        UpdateButtonGroup();
    }

    //购买场景
    void BuyScene()
    {
        // Coins are compared and deducted in user data. When coins are short, the info window
        // receives this object and the name "GoShop", which matches the method below that pushes
        // the shop panel.
        if (Main.Sington().GetUserData().money >= nowScene.money)
        {
            Main.Sington().GetUserData().money -= nowScene.money;
            UnlockScene();
        }
        else
        {
            InfoWindowsCtrl.AddInfo(this.gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false, string.Empty);
        }
    }

    void GoShop()
    {
        milaTor.Widget.WidgetManager.Instance.Push(milaTor.Widget.WidgetName.ShopPanle, true, false, false, false);
    }

    //解锁。
    void UnlockScene() {
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        // The unlock flag is set on the record itself; FreashScene then re-reads it by Key.
        nowScene.isunlcok = true;
        buyButton.gameObject.SetActive(false);
        unlobkbgImage.enabled = true;
        if (ModeInfo.GetSington().IsInFreeMode())
        {
            taptoenter.text = "tap to enter";
        }
        else
        {
            taptoenter.text = string.Empty;
        }

        FreashScene ();
    }
    void FreashScene() {
        // The record is refreshed from GDEDataManager by key and CheckState runs again. For an
        // unlocked scene that makes it current and, outside free mode, opens the level list.
        GDEDataManager.DataDictionary.TryGetCustom(nowScene.Key,out nowScene) ;
        CheckState ();
    }
    /// <summary>
    /// 显示关卡列表
    /// </summary>
    public void ShowLevelList() {
        levelSelect.ShowLevel(this);
    }

    void UpdateButtonGroup()
    {
        // An unlocked scene hides the buy controls. A locked scene always shows the ad unlock
        // button and adds the priced button unless Onlywatchad is set.
        if (this.nowScene.isunlcok)
        {
            buyButton.gameObject.SetActive(false);
            unlobkbgImage.enabled = true;
        }
        else
        {
            // Children are found by path name, so renaming "BuyUnlock 1" or its children makes
            // Find return null here.
            this.transform.Find("BuyUnlock 1/WatchADUnlocck").gameObject.SetActive(true);
            if (!nowScene.Onlywatchad)
            {
                this.transform.Find("BuyUnlock 1/Button 1").gameObject.SetActive(true);
                // Hands over the price, pay key and usd value, with BuyScene and UnlockScene as
                // the callbacks.
                buyButton.SetRealMoneyButton(nowScene.money.ToString(), nowScene.paykey, nowScene.usd,
                    BuyScene, UnlockScene);
            }
            else
            {
                this.transform.Find("BuyUnlock 1/Button 1").gameObject.SetActive(false);
            }
        }
    }
}
