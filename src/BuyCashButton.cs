/*
 * Shop button that shows its coin amount and price, asks the SDK to bill the item key on click,
 * and in BuySucceeded adds AddCoin to the user's money and plays the Buy sound.
 */
using UnityEngine.UI;
using DarkTonic.MasterAudio;

/// <summary>
/// 购买金币按钮
/// </summary>
public class BuyCashButton : ZallalinComponent
{
    public string key;
    public int AddCoin;
    public string price;
    public bool removeAd;
    
    public Text coinText;
    public Text priceText;
    string prefix = "$ ";
    void Start()
    {
        coinText.text = AddCoin.ToString();
        // With price "0.99", the label reads "$ 0.99".
        priceText.text = prefix + price;
    }

    public void ClickBuy()
    {
        
        ZallalinSDK.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        Main.Sington().GetUserData().money += AddCoin;
        UnityEngine.Debug.Log("BuyOK");
        if (removeAd)
        {
        }
        MasterAudio.PlaySound("Buy");
    }

    
}
