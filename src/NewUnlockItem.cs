using System;
using UnityEngine.UI;

/// <summary>
/// A locked map's unlock buttons with their coin and real-money prices. The coin button runs the
/// card's coin purchase; the real-money button bills the item, and a finished purchase unlocks.
/// </summary>
public class NewUnlockItem : ZallalinComponent
{
    public Text coinsText;
    public Text usdText;
    private string paykey;
    private Action buyWithCoins;
    private Action unlocked;

    public void SetRealMoneyButton(string coins, string paykey, string usd, Action buyWithCoins, Action unlocked)
    {
        coinsText.text = coins;
        usdText.text = usd;
        this.paykey = paykey;
        this.buyWithCoins = buyWithCoins;
        this.unlocked = unlocked;
    }

    public void OnCoinsBuy()
    {
        buyWithCoins();
    }

    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, paykey);
    }

    public override void BuySucceeded()
    {
        unlocked();
    }
}
