/*
 * Checks the house ad and banner against Scenes.Ads: how often the house ad shows, that its image
 * loads, and that clicks open the ad link and report impression and click.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HouseAdTests : Play
{
    static Vector3 Shown(params int[] showCount)
    {
        var go = new GameObject("ad");
        go.SetActive(false);
        go.AddComponent<Image>();
        houseadnew ad = go.AddComponent<houseadnew>();
        ad.showCount = showCount;
        ad.serviceUrl = Scenes.Ads.Url.Substring("http://".Length);
        go.SetActive(true);
        return go.transform.localScale;
    }

    [Fact]
    public void HouseAdShowsEveryTimeOrAfterItsCountOfSkips()
    {
        Assert.Equal(Vector3.one, Shown());
        Assert.Equal(Vector3.one, Shown());
        // With a count of 2, two showings are skipped and the third shows. The skips are counted
        // across fresh objects, and the stored counter is back to 0 afterwards.
        Assert.Equal(Vector3.zero, Shown(2));
        Assert.Equal(Vector3.zero, Shown(2));
        Assert.Equal(Vector3.one, Shown(2));
        Assert.Equal(0, PlayerPrefs.GetInt("YOUR_ANALYTICS_IDAdTimse"));
    }

    [Fact]
    public void HouseAdLoadsItsBannerAndOpensTheLinkWhenClicked()
    {
        Run("wait 0.1");
        Image image = Get<Image>("housead");
        Assert.True(image.enabled);
        Assert.Equal(300f, image.sprite.rect.width);
        Run("tap housead OnClick");
        Assert.Contains("OpenURL " + Scenes.Ads.AdLink, Output);
    }

    [Fact]
    public void BannerLoadsCountsItsImpressionAndRecordsTheClick()
    {
        Run("wait 0.1", "tap Banner OnClick");
        Assert.Equal(250f, Get<Image>("Banner").sprite.rect.height);
        Assert.Contains("OpenURL " + Scenes.Ads.AdLink, Output);
        // Both the impression and the click reach the ad service as query flags.
        Assert.Contains(Scenes.Ads.Requests, r => r.Contains("impressieok=1"));
        Assert.Contains(Scenes.Ads.Requests, r => r.Contains("clicked=1"));
    }
}
