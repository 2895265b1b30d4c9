// Stand-in for the ZallalinSDK ads and billing plug-in: no ad or store service here. Ads print a
// line and a rewarded ad counts as watched at once. Billing answers unpaid: BuySucceeded is called
// only when a test's own call has set paid, which nothing else can reach. Not its code.
using UnityEngine;

public class ZallalinSDK : MonoBehaviour
{
    public enum InterstitialAdsType { InterstitialHeyzapAds, InterstitialHouseAd }

    static ZallalinSDK instance;
    public bool isHouseadOpen = true;
    internal bool paid;

    public static ZallalinSDK Instance()
    {
        if (instance == null)
        {
            GameObject temp = new GameObject("ZallalinSDK");
            DontDestroyOnLoad(temp);
            instance = temp.AddComponent<ZallalinSDK>();
        }
        return instance;
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        Debug.Log("Ad: interstitial " + type);
    }

    public void HideBannerAd()
    {
        Debug.Log("Ad: banner hidden");
    }

    public void WatchRewardAd(RewardWatchAdButton button)
    {
        if (button == null) return;
        Debug.Log("Ad: rewarded ad watched");
        if (button.finishWatchAdAction != null) button.finishWatchAdAction();
    }

    public void BillItem(ZallalinComponent item, string key)
    {
        Debug.Log("Billing: " + key + (paid ? " paid" : " not paid"));
        if (paid) item.BuySucceeded();
    }
}
