/*
 * One cell of the daily bonus grid: it draws the states DailyBonusCtrl.CheckState asks for and
 * performs the base claim. PlayGetCoins notifies the controller through CanWatchAD, shows and pays
 * the coins, spawns a floating copy of the coin label and plays its own clip. ShowAnimate marks
 * the cell as today, and GetALLHas keeps that marking when it later draws the claimed look.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DayItem : ZallalinComponent {

    public Text day;
    public Image image;
    public Text money;
    public Image moneyTextbg;
    public Image hasImage;
    public int coins;
    public bool hideMoney;
    public string moneyHeadStr = "+ ";

    public Animator showAnimator;
    public Color todayColor = Color.white;
    public Color todayMoneyColor = Color.white;
    public AudioClip sound;
    AudioSource getCoinsAudio;

    public Sprite notGetBgSprite;
    public Sprite hasGetBgSprite;

    public DailyBonusCtrl dailyManage;
    void Awake()
    {
        // The clip comes from sound, which must be set before Awake for this source to use it.
        getCoinsAudio = gameObject.AddComponent<AudioSource>();
        getCoinsAudio.clip = sound;
        getCoinsAudio.loop = false;
        getCoinsAudio.playOnAwake = false;
        showAnimator = GetComponent<Animator>();
        money.text = moneyHeadStr + coins;
        // Set for the last cell by DailyBonusCtrl.FreshDayText.
        if (hideMoney)
        {
            money.text = "+ ???";
        }
    }

    /// <summary>
    /// Badge shown while the ad bonus is pending; hasImage marks the day as fully claimed.
    /// </summary>
    public Image hasget;

    public void NotHas()
    {
        image.sprite = notGetBgSprite;
        image.SetNativeSize();

        hasImage.enabled = false;
    }

    public void NotADHas()
    {
        hasget.enabled = true;
        hasImage.enabled = false;
    }

    public void GetALLHas()
    {
        if (isToDay)
        {
            moneyTextbg.sprite = todaybg;
            moneyTextbg.SetNativeSize();
            day.text = "TODAY";
        }
        else
        {
            
        }

        image.sprite = notGetBgSprite;
        image.SetNativeSize();

        hasImage.enabled = true;
        hasget.enabled = false;

        // Clearing the label hides the amount once both rewards are taken.
        money.text = string.Empty;
    }
    public Sprite todaybg;
    /// <summary>
    /// Set only by ShowAnimate and never cleared.
    /// </summary>
    bool isToDay;
    public void ShowAnimate()
    {
        
        moneyTextbg.sprite = todaybg;
        moneyTextbg.SetNativeSize();
        day.text = "TODAY";
        isToDay = true;
        day.text = "TODAY";
    }

    GameObject copyMoneyText;


    public void PlayGetCoins()
    {
        // Runs first, so CheckState moves the buttons to the ad state before the coins are shown
        // here.
        dailyManage.CanWatchAD();

        day.color = todayColor;
        money.color = todayMoneyColor;
        money.text = moneyHeadStr + coins;
        
        copyMoneyText = Instantiate(money.gameObject);

        

        copyMoneyText.transform.parent = money.transform.parent;
        copyMoneyText.GetComponent<RectTransform>().anchoredPosition = money.GetComponent<RectTransform>().anchoredPosition;
        copyMoneyText.transform.localScale = Vector3.one;


        hasImage.enabled = true;
        hasget.enabled = false;

        // GetRewardAnim must be on the label object, since the clone copies its components.
        copyMoneyText.GetComponent<GetRewardAnim>().PlayAnim();


        Main.Sington().GetUserData().money += coins;

        PlaySound();
        // Leaves hasget shown and hasImage hidden, which is the ad-pending look.
        NotADHas();

        dailyManage.FreashInfo();
    }

    [ContextMenu("SetToHasGet")]
    public void SetToHasGet()
    {
        GetALLHas();
    }

    [ContextMenu("SetToNoGet")]
    public void SetToNoGet()
    {
        NotHas();
    }



    public void PlaySound()
    {
        getCoinsAudio.Play();
    }
}
