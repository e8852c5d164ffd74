// Stand-ins for the ad, analytics and share plug-ins: each prints what it was asked to do.
using UnityEngine;

public class NendAdIcon : MonoBehaviour
{
	/// <summary>
	/// Show and Hide only log here and nothing appears or disappears, whereas the nend icon view is
	/// actually shown and hidden.
	/// </summary>
	public void Show() => Debug.Log(gameObject.name + " Show");
	public void Hide() => Debug.Log(gameObject.name + " Hide");
}

public class ImobileManager : MonoBehaviour
{
	public static void ShowImobile() => Debug.Log("ImobileManager ShowImobile");
	public static void HideImobile() => Debug.Log("ImobileManager HideImobile");
}

public class GoogleMobileAdsScript : MonoBehaviour
{
	public static GoogleMobileAdsScript instance;

	void Awake() => instance = this;
	public void ShowBanner() => Debug.Log("GoogleMobileAds ShowBanner");
	public void HideBanner() => Debug.Log("GoogleMobileAds HideBanner");
	public void ShowInterstitial() => Debug.Log("GoogleMobileAds ShowInterstitial");
}

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake() => instance = this;
	public void LogScreen(string title) => Debug.Log("GoogleAnalytics LogScreen " + title);
}

public static class SocialConnector
{
	public static void Share(string text, string url, string textureUrl) => Debug.Log("SocialConnector Share \"" + text + "\" " + url + " " + textureUrl);
}
