// Stand-in for the house-ads plug-in's settings: the banner server that vg_banner asks and the app
// id it sends. The host points houseadslinkbanner at the ad-server stand-in (AdServer). Not its code.
using UnityEngine;

public class vg_interstitial : MonoBehaviour
{
    public static string houseadslinkbanner = string.Empty;
    public static string GBundleId = "com.example.game";
}
