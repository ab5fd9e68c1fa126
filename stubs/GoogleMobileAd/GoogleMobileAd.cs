// Stand-in for the Google Mobile Ad plugin: prints each call and raises the load, open and close
// events at once; no ad is requested or shown.
using System;
using UnityEngine;

public enum GoogleGender { MALE = 1 }
public enum AndroidMonth { MARCH = 2 }
public enum GADBannerSize { SMART_BANNER = 1 }

public static class GoogleMobileAd
{
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialOpened;
	public static event Action OnInterstitialClosed;
	public static event Action OnRewardedVideoAdClosed;

	static void Log(string call) { Console.WriteLine("GoogleMobileAd: " + call); }

	public static void Init() { Log("Init"); }
	public static void SetGender(GoogleGender gender) { Log("SetGender " + gender); }
	public static void AddKeyword(string keyword) { Log("AddKeyword " + keyword); }
	public static void SetBirthday(int year, AndroidMonth month, int day) { Log("SetBirthday " + year + " " + month + " " + day); }
	public static void AddTestDevice(string deviceId) { Log("AddTestDevice " + deviceId); }
	public static void CreateAdBanner(TextAnchor anchor, GADBannerSize size) { Log("CreateAdBanner " + anchor + " " + size); }

	public static void LoadInterstitialAd()
	{
		Log("LoadInterstitialAd");
		if (OnInterstitialLoaded != null) OnInterstitialLoaded();
	}

	public static void ShowInterstitialAd()
	{
		Log("ShowInterstitialAd");
		// Unlike the plugin, where closed follows only when the user dismisses the ad, both events
		// fire here before ShowInterstitialAd returns.
		if (OnInterstitialOpened != null) OnInterstitialOpened();
		if (OnInterstitialClosed != null) OnInterstitialClosed();
	}

	public static void LoadRewardedVideo() { Log("LoadRewardedVideo"); }

	public static void ShowRewardedVideo()
	{
		Log("ShowRewardedVideo");
		if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
	}
}
