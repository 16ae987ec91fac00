/*
 * Wraps the Android ad controller singleton for one scene. Awake publishes the instance through
 * GetInstance, and Start, unless the saved "Ads" value is 1, initializes the controller, registers
 * the interstitial callbacks and requests the first interstitial. The callbacks keep two flags in
 * step with the ad: loaded sets ready, opened sets open, and closed clears both, shows the banner
 * again and requests the next ad. The single medium-rectangle banner is created on first request
 * and is afterwards moved, shown, hidden or destroyed through banner1.
 */
using UnityEngine;

public class GoogleAdMobManager : MonoBehaviour
{
	private const string MY_BANNERS_AD_UNIT_ID = "";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	public GoogleMobileAdBanner banner1;
	private bool IsInterstisialsAdReady;
	private bool IsInterstisialsAdOpen;
	private static GoogleAdMobManager instance;

	public static GoogleAdMobManager GetInstance()
	{ 
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void Start ()
	{
		if (PlayerPrefs.GetInt ("Ads", 0) == 1) 
		{
			return;
		}
		SA_Singleton<AndroidAdMobController>.Instance.Init (string.Empty);

		SA_Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID (MY_INTERSTISIALS_AD_UNIT_ID);

		SA_Singleton<AndroidAdMobController>.Instance.OnInterstitialLoaded += OnInterstisialsLoaded;
		SA_Singleton<AndroidAdMobController>.Instance.OnInterstitialOpened += OnInterstisialsOpen;
		SA_Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += OnInterstisialsClosed;

		LoadInterstitialAd();

	}


	/// <summary>
	/// Counts as open while the banner is on screen or an interstitial is showing.
	/// </summary>
	public bool IsAdsOpened()
	{
		if(banner1 != null && banner1.IsOnScreen)
		{
			return true;
		}

		if(IsInterstisialsAdOpen)
		{
			return true;
		}

		return false;
	}

	public bool IsAdsReady()
	{
		if(IsInterstisialsAdReady)
		{
			return true;
		}

		return false;
	}


	
	public void LoadInterstitialAd() 
	{
		SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd ();
	}



	public void ShowInterstitialAd() 
	{
		SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd ();
	}


	 
	public void CreateBannerCustomPos(int _x , int _y) 
	{
		// An existing banner is moved and shown instead of a second one being created.
		if (banner1 != null) 
		{
			BannerShow(_x, _y);
			return;
		}

		banner1 = SA_Singleton<AndroidAdMobController>.Instance.CreateAdBanner (_x,_y, GADBannerSize.MEDIUM_RECTANGLE);
	}

	public void BannerHide() 
	{
		if(banner1 == null)
		{
			return;
		}

		banner1.Hide();
	}

	public void BannerShow() 
	{
		if(banner1 == null)
		{
			return;
		}

		banner1.Show();
	}

	void BannerShow(int _x , int _y) 
	{
		if(banner1 == null)
		{
			return;
		}

		banner1.SetBannerPosition(_x , _y);
		banner1.Show();
	}

	void BannerRefresh() 
	{
		banner1.Refresh();
	}

	public void BannerDestrouy() 
	{
		if(banner1 == null)
		{
			return;
		}

		SA_Singleton<AndroidAdMobController>.Instance.DestroyBanner (banner1.id);
		// Clearing the reference lets the next CreateBannerCustomPos build a new banner.
		banner1 = null;
	}
	 
	private void OnBannerLoaded(GoogleMobileAdBanner eventBanner) 
	{
	}

	void OnInterstisialsLoaded ()
	{
		IsInterstisialsAdReady = true;
	}

	void OnInterstisialsOpen ()
	{
		IsInterstisialsAdOpen = true;
	}

	void OnInterstisialsClosed ()
	{
		if(PlayerPrefs.GetInt("Ads" , 0) == 0)
		{
			BannerShow ();
		}
		IsInterstisialsAdOpen = false;
		IsInterstisialsAdReady = false;
		SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
	}
	 


}
