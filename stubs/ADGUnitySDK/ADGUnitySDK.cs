// Stand-in for the ADG ad service's Unity SDK: no ads are fetched; it keeps the settings and
// whether the banner is shown, and logs each call.
using UnityEngine;

public static class ADGUnitySDK
{
	public static string AndroidLocationID;
	public static string AdType;
	public static bool IsIOSEasyPosition;
	public static float X;
	public static float Y;
	public static string Horizontal;
	public static string Vertical;
	public static float Width;
	public static float Height;
	public static string IOSInterLocationID;
	public static string AndroidInterLocationID;
	public static int BackgroundType;
	public static int CloseButtonType;

	public static bool isBannerShown;

	public static void initADG()
	{
		Debug.Log("Ad banner set up: " + AndroidLocationID + " " + Horizontal + "/" + Vertical);
	}

	public static void showADG()
	{
		isBannerShown = true;
		Debug.Log("Ad banner shown");
	}

	public static void hideADG()
	{
		isBannerShown = false;
		Debug.Log("Ad banner hidden");
	}

	public static void loadInterADG()
	{
		Debug.Log("Interstitial ad loaded: " + AndroidInterLocationID);
	}

	public static void showInterADG()
	{
		Debug.Log("Interstitial ad shown");
	}

	public static void finishADG()
	{
		isBannerShown = false;
		Debug.Log("Ad service finished");
	}
}
