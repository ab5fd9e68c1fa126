using UnityEngine;

public class ADManager : MonoBehaviour {



	private bool IsInterstisialsAdReady;//是否可以显示插屏广告
	private static int bannerId=0;

	private static ADManager _inter;
	public bool InterstisialADIsReady { get { return IsInterstisialsAdReady; } }

	/// <summary>
	/// Creates a persistent object on first access that survives scene loads. Ads still need a
	/// separate Init call.
	/// </summary>
	public static ADManager inter
	{
		get
		{
			if(_inter==null)
			{
				GameObject go=new GameObject();
				go.name="ADManager";
				go.AddComponent<ADManager>();
				DontDestroyOnLoad(go);
				_inter=go.GetComponent<ADManager>();
			}
			return _inter;
		}
	}

	//初始化广告
	public void Init()
	{
		// Each call adds the handlers again, so Init should run once.
		GoogleMobileAd.OnInterstitialClosed += OnInterstitialClosed;
		GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialOpened += OnInterstisialsOpen;

		GoogleMobileAd.OnRewardedVideoAdClosed += OnVideoClosed;

		GoogleMobileAd.Init();// Call to Googlemobile Ads static class and Init
		GoogleMobileAd.SetGender(GoogleGender.MALE);// Call to set Google gender
		GoogleMobileAd.AddKeyword("game");// Call to add a keyword
		GoogleMobileAd.SetBirthday(1989, AndroidMonth.MARCH, 18);// Call to set bithday
		GoogleMobileAd.AddTestDevice("YOUR_TEST_DEVICE_ID");// Call to add test device Tablet for ads
		GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);

		LoadInterstitial();
		LoadVideo();
	}

	//加载插屏广告
	public static void LoadInterstitial()
	{
		GoogleMobileAd.LoadInterstitialAd();
	}
	
	//展示插屏广告
	public static void ShowInterstitial()
	{
		GoogleMobileAd.ShowInterstitialAd();
	}

	//加载视频广告
	public static void LoadVideo()
	{
		GoogleMobileAd.LoadRewardedVideo();
	}


	//显示视频广告
	public static void ShowVideo()
	{
		GoogleMobileAd.ShowRewardedVideo ();
	}

	//展示插屏广告回调
	void OnInterstisialsLoaded()
	{
		// Set on load and cleared on open, so a shown ad is not reported ready until the next load
		// completes.
		IsInterstisialsAdReady = true;
	}

	void OnInterstisialsOpen()
	{
		IsInterstisialsAdReady = false;
	}

	/// <summary>
	/// Reloads after closing so another interstitial can be shown later.
	/// </summary>
	void OnInterstitialClosed()
	{
		LoadInterstitial();
	}

	void OnVideoOpen()
	{
		

	}

	/// <summary>
	/// Reloads after closing so the next rewarded video is queued.
	/// </summary>
	void OnVideoClosed()
	{
		LoadVideo();
	}
}
