/*
 * Drives the fuel gauge panel. Outside free mode it scales itself to zero, and Update does
 * nothing. With forever-oil bought it shows "∞" and a full bar, hides the buy controls and also
 * stops updating. Otherwise, each frame it toggles the low-fuel warning (sound, flag object and
 * rate-limited vibration), copies percent and refill countdown from the OilAdder singleton and, in
 * scenes whose name contains "ingame", sets OilAdder.decreaseOil. An "OnBuyOil" notification,
 * which OilAdder posts when the tank runs dry, opens the refuel dialog.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class OiShowlPanel : MonoBehaviour
{
    public Text pesentText;
    public Image pesentImage;
    public Text remainText;
    public Image realMoneyBuy_OilFlag;

    public GameObject button;
    private bool isFree = false;


    public GameObject warningFlag;
    public float oilWarningLimitMin = 5;

    public string warningSoundName;
    private AudioSource warningEffect;


    bool isGameing = false;
    bool useOil = false;

    public bool useDeviceVibrate = true;
    public float vibrateIntervalTimeLimit = 2f;
    float lastVibrateTime = -1;

    public bool CheckWarningFlag()
    {

        // While the tank is refilling outside the "ingame" scene no warning shows; otherwise it
        // shows once gameOil, in raw units rather than percent, is at or below oilWarningLimitMin.
        if (OilAdder.GetSington().CanUpdateOil())
        {
            return false;
        }

        if (Main.Sington().GetUserData().gameOil <= oilWarningLimitMin)
        {
            return true;
        }
        return false;
    }

    public void ToggleWarning(bool flag)
    {
        if (flag)
        {
            // The sound source is fetched once and reused; later calls only restart it if it has
            // stopped.
            if (warningEffect == null)
                warningEffect = Main.PlaySoundEffect(warningSoundName);
            if (warningEffect != null && !warningEffect.isPlaying)
                warningEffect.Play();
        }
        else
        {
            if (warningEffect != null && warningEffect.isPlaying)
                warningEffect.Stop();
        }

        if (warningFlag != null && warningFlag.activeSelf != flag)
        {
            warningFlag.SetActive(flag);
        }
        
        // lastVibrateTime starts at -1, so a warning after the first second vibrates at once; with
        // the 2 s default, a warning that stays on vibrates at most once every 2 s.
        if (flag && Time.time - lastVibrateTime > vibrateIntervalTimeLimit)
        {
            Handheld.Vibrate();
            lastVibrateTime = Time.time;
        }

    }

    // Use this for initialization
    void Start()
    {
        isFree = ModeInfo.GetSington().IsInFreeMode();
        if (!isFree)
        {
            // A zero scale hides the panel but keeps the object and this script active.
            transform.localScale = Vector3.zero;
            ToggleWarning(false);
            return;
        }
        if (OilAddCanvas.isForEverOil())
        {
            isFree = false;

            ToggleWarning(false);
            if (button)
            {
                button.SetActive(false);
            }

            if (pesentText)
            {
                pesentText.text = "∞";
            }

            if (realMoneyBuy_OilFlag)
                realMoneyBuy_OilFlag.enabled = false;


            pesentImage.fillAmount = 1;
        }
        
        // The observer is registered in both paths that reach here; OnBuyOil below is the handler.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");
        if(Application.loadedLevelName.Contains("ingame"))
        {
            useOil = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isFree)
        {
            return;
        }

        ToggleWarning(CheckWarningFlag());

        FreshData();

        // Checked every frame so that a purchase made while the panel is live switches it to the
        // infinite display; clearing isFree then stops Update.
        if (OilAddCanvas.isForEverOil())
        {
            isFree = false;
            button.SetActive(false);
            pesentText.text = "∞";
            pesentImage.fillAmount = 1;
            realMoneyBuy_OilFlag.enabled = false;
        }

        if (useOil)
            FreashReduce();

    }

    /// <summary>
    /// Fuel drains only while the level runs: not before the start light ends, nor after a win or
    /// a fail. The pause menu stops the drain by stopping time.
    /// </summary>
    void FreashReduce()
    {
        // This runs every frame while useOil is set, so decreaseOil always follows the current
        // pause and fail flags.
        OilAdder.GetSington().decreaseOil = !CarParkGameRule.single.isPause && !CarParkGameRule.single.isFail;
    }

    //刷新数据
    public void FreshData()
    {
        float time = OilAdder.GetSington().remainAddoilTime;
        OilAdder.GetSington().SetTime(this.remainText, time);

        // The text is rounded and the fill is not: 47.6 shows "48%" with a fill of 0.476.
        pesentText.text = Mathf.RoundToInt(OilAdder.GetSington().OilPesent()) + "%";
        pesentImage.fillAmount = OilAdder.GetSington().OilPesent() / 100;
        if (realMoneyBuy_OilFlag)
            realMoneyBuy_OilFlag.enabled = PlayerPrefs.GetInt(OilAdder.GetSington().realMoneyBuy_Oil) == 1 ? true : false;
    }


    //广告购买
    public void OnBuyOil()
    {
        // Each notification instantiates a fresh copy of the dialog prefab from Resources.
        Instantiate(Resources.Load("OilAddCanvas"));
    }
}
