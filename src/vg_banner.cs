/*
 * Fetches a banner description as XML from the server in vg_interstitial.houseadslinkbanner, keyed
 * by bundle id and device id, puts its image on instImage and reports an impression. A click
 * reports to the server, opens the link and loads the next banner with load=1. closenow destroys
 * the object after a short delay.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;


public class vg_banner : MonoBehaviour
{

    public Material tempmat;
    /// <summary>
    /// Target URL from the last banner; it is null until one loads, which keeps clicks inert.
    /// </summary>
    string blink;
    /// <summary>
    /// spotid and adid are sent back in the impression and click reports.
    /// </summary>
    string spotid;
    string adid;
    Texture2D bannerimg;

    public Image instImage;

    void Start()
    {
        StartCoroutine(loadbanner());
    }

    bool isAppInstalled(string bundleID)
    {
        return false;
    }

    void OnClick()
    {
        print("click");
        clicked();
    }

    public void clicked()
    {
        if (blink != null)
        {
            StartCoroutine(makeclick());
        }
    }

    public void closenow()
    {
        StartCoroutine(removenowdelay());
    }

    IEnumerator removenowdelay()
    {
        // Waits 0.05 s before destroying.
        yield return new WaitForSeconds(0.05f);
        Destroy(gameObject);
    }

    IEnumerator makeclick()
    {
        // The click report completes before the link opens and the next banner is requested.
        WWW www = new WWW(vg_interstitial.houseadslinkbanner + "/loadbannerrec.php?clicked=1&spotid=" + spotid + "&adid=" + adid + "&bid=" + vg_interstitial.GBundleId + "&deviceid=" + SystemInfo.deviceUniqueIdentifier);
        yield return www;
        Application.OpenURL(blink);
        StartCoroutine(loadbanner(1));
    }

    IEnumerator impressionok()
    {
        WWW www = new WWW(vg_interstitial.houseadslinkbanner + "/loadbannerrec.php?impressieok=1&spotid=" + spotid + "&adid=" + adid + "&bid=" + vg_interstitial.GBundleId + "&deviceid=" + SystemInfo.deviceUniqueIdentifier);
        yield return www;

    }


    /// <summary>
    /// start is sent as the load parameter: 0 at Start, 1 after a click, and incremented on each
    /// retry.
    /// </summary>
    public IEnumerator loadbanner(int start = 0)
    {
        Debug.Log("Load banner for " + vg_interstitial.GBundleId);
        WWW www = new WWW(vg_interstitial.houseadslinkbanner + "/loadbannerrec.php?load=" + start + "&bid=" + vg_interstitial.GBundleId + "&deviceid=" + SystemInfo.deviceUniqueIdentifier);
        yield return www;
        // An empty body also counts as failure, since LoadXml would have nothing to parse.
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
        {
            Debug.LogError("house ad Error:" + www.error);
            yield break;
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(www.text);
        // Selects the document element only if it is named "banner"; bannerinfo[0] assumes it
        // exists.
        XmlNodeList bannerinfo = doc.SelectNodes("banner");
        Debug.Log("Install check " + bannerinfo[0].SelectSingleNode("packed").InnerText);
        // "zero" in packed means no banner is shown and nothing is recorded.
        if (bannerinfo[0].SelectSingleNode("packed").InnerText == "zero")
        {

        }
        else if (!isAppInstalled(bannerinfo[0].SelectSingleNode("packed").InnerText))
        {
            WWW wwwimg = new WWW(bannerinfo[0].SelectSingleNode("image").InnerText);
            bannerimg = new Texture2D(300, 250, TextureFormat.RGB24, false);
            yield return wwwimg;
            Sprite imagespr = null;
            if (string.IsNullOrEmpty(wwwimg.error))
            {
                wwwimg.LoadImageIntoTexture(bannerimg);
                imagespr = Sprite.Create(bannerimg, new Rect(0, 0, bannerimg.width, bannerimg.height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                Debug.LogError("house ad Error:" + wwwimg.error);
            }
            // On an image error the sprite becomes null, but the ids and link are still stored and
            // the impression is still sent.
            instImage.sprite = imagespr;
            spotid = bannerinfo[0].SelectSingleNode("spotid").InnerText;
            adid = bannerinfo[0].SelectSingleNode("adid").InnerText;
            blink = bannerinfo[0].SelectSingleNode("link").InnerText;
            StartCoroutine(impressionok());
        }
        else
        {
            // Taken when the package is reported installed: waits a second and asks again with the
            // next load value.
            yield return new WaitForSeconds(1.0f);
            StartCoroutine(loadbanner(start + 1));
        }
    }
}
