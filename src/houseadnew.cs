/*
 * Shows one banner from an ad server on this Image and opens its target on click. Awake starts the
 * download, then may hide the banner by a random draw or by a show-count schedule kept in
 * PlayerPrefs. It hides by zero scale, so the object stays active. loadbanner expects a text reply
 * that splits on "-vg-" into at least three parts: part 1 is the click URL and part 2 is the image
 * URL.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
public class houseadnew : ZallalinComponent
{
	Texture2D bannerimg;
	string bannerurl;

	[Header("按次数率出现:")]
	public int[] showCount;

	string bannerid = "YOUR_ANALYTICS_ID";

	string banneridIos = "YOUR_ANALYTICS_ID";

	[Header("按概率出现:")]
	public float showChangce = 1f;
	[Header("数据保存的key:")]
	public string saveKey = "Ad";
	[Header("广告服务器地址:")]
	public string serviceUrl = "ads.adserver.example";
	void Awake ()
	{
		name = "housead";
		// The Image stays hidden and transparent until a texture arrives.
		GetComponent<Image> ().sprite = null;
		GetComponent<Image> ().enabled = false;
		GetComponent<Image> ().color = new Color(1,1,1,0);
		StartCoroutine (loadbanner ());
		// Deactivating here also stops the loadbanner coroutine started above; the code below
		// still runs and updates the counters.
		if (!ZallalinSDK.Instance ().isHouseadOpen) {
			gameObject.SetActive (false);
		}
		// A showChangce of 1 always passes, since Random.Range(0f, 1f) never exceeds 1.
		if (Random.Range (0f, 1f) <= showChangce) {
		} else {
			transform.localScale = Vector3.zero;
			return;
		}
		// Example with showCount {2, 3}: the first two calls hide and count 1, then 2; the third
		// sees 2 >= 2, resets the count, moves to index 1 and shows. The index never passes the
		// last entry.
		if (showCount.Length > 0) {
			int showIndex = PlayerPrefs.GetInt (bannerid + saveKey + "Timse", 0);
			int nowIndex = PlayerPrefs.GetInt (bannerid + saveKey + "Index", 0);
			if (showIndex >= showCount [nowIndex]) {
				PlayerPrefs.SetInt (bannerid + saveKey + "Timse", 0);
				if (showCount.Length > nowIndex + 1) {
					PlayerPrefs.SetInt (bannerid + saveKey + "Index", nowIndex + 1);
				}
			} else {
				showIndex++;
				PlayerPrefs.SetInt (bannerid + saveKey + "Timse", showIndex);
				transform.localScale = Vector3.zero;
				return;
			}
		}
	}
	/// <summary>
	/// Does nothing until a sprite has loaded.
	/// </summary>
	public void OnClick ()
	{
		if (GetComponent<Image> ().sprite != null) {
			StartCoroutine (makeclick ());
		}
	}
	IEnumerator loadbanner ()
	{
		print (" loadhttp://" + serviceUrl + "/md.request.php?s="+bannerid+"&o=YOUR_O_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		WWW www = new WWW ("http://" + serviceUrl + "/md.request.php?s="+bannerid+"&o=YOUR_O_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		yield return www;
		string[] arr = www.text.Split (new string[]{ "-vg-" }, System.StringSplitOptions.None);
		if (arr.Length < 3) {
			Debug.LogError ("house ad Error:" + www.error);
			yield break;
		}
		bannerurl = arr [1].ToString ();
		www = new WWW (arr [2].ToString ());
		bannerimg = new Texture2D (300, 250, TextureFormat.RGB24, false);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			// LoadImageIntoTexture resizes the texture, so the sprite rect uses the loaded size.
			www.LoadImageIntoTexture (bannerimg);
			GetComponent<Image> ().color = new Color(1,1,1,1);
			Sprite adsprite = Sprite.Create (bannerimg, new Rect (0, 0, bannerimg.width, bannerimg.height), new Vector2 (0.5f, 0.5f));
			GetComponent<Image> ().sprite = adsprite;
			GetComponent<Image> ().enabled = true;
		} else {
			GetComponent<Image> ().sprite = null;
			Debug.LogError ("house ad Error:" + www.error);
		}
	}
	public override void FreashData ()
	{
		gameObject.SetActive (ZallalinSDK.Instance ().isHouseadOpen);
	}
	IEnumerator makeclick ()
	{
		// The reply body is the URL that gets opened.
		WWW www = new WWW (bannerurl + "&givelink=1");
		yield return www;
		Application.OpenURL (www.text);
	}

}
