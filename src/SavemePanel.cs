using UnityEngine;

/// <summary>
/// Offers a way back into a failed level: pay CashSave's price in coins or watch a rewarded ad.
/// Only the choices the player has are shown. Declining shows the fail panel.
/// </summary>
public class SavemePanel : MonoBehaviour
{
    public CashSave CashSave;
    public bool hasad;
    public RewardWatchAdButton watchAdButton;
    public GameObject panel;

    void Start()
    {
        watchAdButton.availableActionButton = OnWatchAd;
        watchAdButton.finishWatchAdAction = Saveme;
    }

    /// <summary>
    /// Stops play behind the panel.
    /// </summary>
    public void ShowPanel()
    {
        TimeManager.scale = 0;
        CashSave.gameObject.SetActive(Main.Sington().GetUserData().money >= CashSave.priceNumber);
        watchAdButton.gameObject.SetActive(hasad);
        panel.SetActive(true);
    }

    private void OnWatchAd(RewardWatchAdButton target)
    {
        ZallalinSDK.Instance().WatchRewardAd(target);
    }

    public void OnCashSave()
    {
        if (Main.Sington().GetUserData().money < CashSave.priceNumber)
        {
            return;
        }
        Main.Sington().GetUserData().money -= CashSave.priceNumber;
        Saveme();
    }

    public void OnNoThanks()
    {
        panel.SetActive(false);
        CarParkGameRule.single.ShowFail();
    }

    /// <summary>
    /// Puts the player back in the level; a clock that had run out starts again from the level's
    /// Time.
    /// </summary>
    private void Saveme()
    {
        CarParkGameRule rule = CarParkGameRule.single;
        panel.SetActive(false);
        rule.isFail = false;
        rule.userCar.canControl = true;
        TimeManager.scale = 1;
        if (rule.time <= 0)
        {
            rule.time = Main.Sington().GetNowLevelData(rule.level).Time;
        }
    }
}
