using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's UI: the clock and the time the next star needs, the gas and HP bars, the goods
/// count, a message line, and the fail, win and pause panels.
/// </summary>
public class CarParkUICtrl : MonoBehaviour
{
    public Text timeText;
    public Text needTimeText;
    public Image gasBar;
    public Image hpBar;
    public Text goodText;
    public Text infoText;
    public GameObject failPanel;
    public GameObject winPanel;
    public GameObject pausePanel;
    public Text bonusText;
    public Text cashText;
    public Text newStarsText;
    public Text starPriceText;
    public Text pickupsText;
    public Text pickupPriceText;

    void Update()
    {
        timeText.text = TimeText(CarParkGameRule.single.time);
    }

    /// <summary>
    /// Whole seconds as "m:ss", rounded up so the clock shows 0:00 only once the time is out.
    /// </summary>
    private static string TimeText(float time)
    {
        int seconds = Mathf.Max(0, Mathf.CeilToInt(time));
        return seconds / 60 + ":" + (seconds % 60).ToString("00");
    }

    public void FreashNeedTime(float time)
    {
        needTimeText.text = TimeText(time);
    }

    public void SetGas(float fraction)
    {
        gasBar.fillAmount = fraction;
    }

    public void SetHp(float fraction)
    {
        hpBar.fillAmount = fraction;
    }

    public void FreashGoodData(string text)
    {
        goodText.text = text;
    }

    public void ShowInfo(string text)
    {
        infoText.text = text;
        infoText.gameObject.SetActive(true);
    }

    public void OpenFail()
    {
        failPanel.SetActive(true);
    }

    public void OpenWin()
    {
        winPanel.SetActive(true);
    }

    public void OpenPause()
    {
        pausePanel.SetActive(true);
    }

    public void ClosePause()
    {
        pausePanel.SetActive(false);
    }

    /// <summary>
    /// The win panel's figures: the new-star bonus and the pickup cash, with the counts and prices
    /// they come from.
    /// </summary>
    public void SetWinInfo(int bonus, int cash, string newStars, string starPrice, string pickups, string pickupPrice)
    {
        bonusText.text = bonus.ToString();
        cashText.text = cash.ToString();
        newStarsText.text = newStars;
        starPriceText.text = starPrice;
        pickupsText.text = pickups;
        pickupPriceText.text = pickupPrice;
    }
}
