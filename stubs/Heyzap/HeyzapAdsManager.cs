// Stand-in for the Heyzap ads plug-in: no ad service here, a banner prints a line. Not its code.
using UnityEngine;

public class HeyzapAdsManager
{
    static HeyzapAdsManager instance;

    public static HeyzapAdsManager Instance()
    {
        if (instance == null) instance = new HeyzapAdsManager();
        return instance;
    }

    public void ShowBannerAd()
    {
        Debug.Log("Ad: banner shown");
    }
}
