/*
 * Wraps two ad SDKs behind static calls: a Google Mobile Ads banner, and Fyber banner,
 * interstitial and rewarded-video ads. Start initializes Fyber, and a six-second Timer opens the
 * FyberStarted gate; Fyber request methods do nothing before then. Callbacks bound in OnEnable
 * cache each delivered ad in a static field, which the show methods start and which is later
 * cleared. Ad removal comes from BaseSceneManager's opened items or a flag stored in PlayerPrefs.
 * A finished rewarded video either logs a GameSparks event or, when started by ShowRewardidRevive,
 * continues the run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using FyberPlugin;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;

using GoogleMobileAds.Api;

public class FyberUnity : MonoBehaviour {
	public static BannerAd bannerAd = null;
	public static  FyberPlugin.Ad RewardedAd;
	public Settings settings;

	/// <summary>
	/// Gate checked by all three Fyber request methods; Timer sets it, and OnAdNotAvailable clears
	/// it until Timer runs again.
	/// </summary>
	static bool FyberStarted=false;
	static bool PreventAds;

	static BannerView banner;//Admob

	/// <summary>
	/// Only the first call, or the first after HideBannerADMOB(true), creates and loads a view; any
	/// other call just shows the existing one.
	/// </summary>
	public static void RequestBannerADMOB()
	{
		if(banner!=null)
		{ 
			ShowBannerADMOB();
			return;
		}

        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";

		// Create a 320x50 banner at the top of the screen.
		banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the banner with the request.
		banner.LoadAd(request);

    }

    public static void ShowBannerADMOB()
    {
        if (banner != null)
        {
            banner.Show();
        }
    }

    /// <summary>
    /// Destroying nulls the field, so the next RequestBannerADMOB builds a fresh view; hiding keeps
    /// the view for a later show.
    /// </summary>
    public static void HideBannerADMOB(bool DestroyBanner)
	{
        if (banner == null)
            return;

        if (DestroyBanner)
        {
            banner.Destroy();
            banner = null;
        }
        else
        {
            banner.Hide();
        }
    }

	//--------------------------------------------
	bool Initialized=false;

    /// <summary>
    /// DontDestroyOnLoad keeps this object, its subscriptions and any running Timer alive across
    /// scene loads.
    /// </summary>
    void Start () {
        DontDestroyOnLoad (this);
		// Обязательно! Инициализация Fyber Marketplace SDK
		Fyber.With("YOUR_FYBER_APP_ID")
	         .WithSecurityToken("YOUR_FYBER_SECURITY_TOKEN")
	         .Start();

		// Включение или выключение логов (по умолчанию логи выключены)
		FyberLogger.EnableLogging(false);
		StartCoroutine (Timer());
	}


	/// <summary>
	/// Initialized is set on the first run and never reset, so only that run requests a rewarded
	/// video; runs restarted by OnAdNotAvailable only reopen the gate.
	/// </summary>
	IEnumerator Timer()
	{
		yield return new WaitForSeconds (6);
		FyberStarted = true;

		if(!Initialized)
		{
			Initialized = true;
			RequestRewardedVideo ();
		}
	}


	public static void RequestInterstitialAd()
	{
		// Этот метод позволяет запросить InterstitialAd
		// Будет использоваться дефолтный Placement ID = "Interstitial"

		if (CheckRemoveAds ()) return;
		if (FyberStarted == false)
			return;
		
		// A cached interstitial blocks new requests until ShowInterstitial or OnAdStarted clears
		// it.
		if (interstitialAd != null)
			return;
		InterstitialRequester.Create().Request();
	}

	/// <summary>
	/// This request does not call CheckRemoveAds, unlike the interstitial and banner requests.
	/// </summary>
	public static void RequestRewardedVideo()
	{
         print ("Requesting Rewarded Video");
        if (FyberStarted == false)
            return;
		
		if (RewardedAd != null)
			return;

        RewardedVideoRequester.Create().NotifyUserOnCompletion(false).Request();
    }



	/// <summary>
	/// With a BaseSceneManager present, it reads the removeAds item, which must parse as an
	/// integer; a value such as "2" sets PreventAds and stores RA=1, while a missing key returns
	/// false without reading PlayerPrefs. With no BaseSceneManager, only the stored RA flag counts.
	/// </summary>
	static bool CheckRemoveAds()
	{
		if (PreventAds) return true;

			//Runtime
			if (BaseSceneManager.instance != null) 
		{
			if (BaseSceneManager.instance.OpenedItems.ContainsKey ("removeAds")) 
			{
				if (int.Parse (BaseSceneManager.instance.OpenedItems ["removeAds"].ToString ()) > 0) 
				{
					PreventAds = true;
			
					PlayerPrefs.SetInt ("RA", 1);
					return true;
				}
			}
		} else
			{
				if (PlayerPrefs.HasKey ("RA") && PlayerPrefs.GetInt ("RA") > 0) {
					PreventAds = true;
					return true;
				}
			}

		return false;
	}

	public static void RemoveAds()
	{
		PreventAds = true;
		PlayerPrefs.SetInt ("RA", 1);

		if (bannerAd != null) {
			bannerAd.Destroy ();
			bannerAd = null;
		}
	}


	/// <summary>
	/// With ads removed, any cached Fyber banner is destroyed; otherwise a cached banner is
	/// reshown, or a new one is requested that OnAdAvailable will display.
	/// </summary>
	public static void RequestBanner()
	{
		if (CheckRemoveAds ()) 
		{
			if (bannerAd != null) {
				bannerAd.Destroy ();
				bannerAd = null;
			}

			return;
		}
	
		if (FyberStarted == false)
			return;
		
		if (bannerAd != null)
			
			bannerAd.Show ();
		else
			BannerRequester.Create().WithNetworkSize(AdMobNetworkBannerSizes.BANNER).Request();
    }

	public static void ShowBanner()
	{
		if (bannerAd != null) {
			((Ad)bannerAd.DisplayAtTop ()).Start ();
		}
	}

	public static void HideBanner()
	{
		if (bannerAd != null) {
			bannerAd.Hide ();
		}
	}

	public static void UnhideBanner()
	{
		if (bannerAd != null) {
			bannerAd.Show ();
		}
	}

	public static void DestroyBanner()
	{
		if (bannerAd != null) {
			bannerAd.Destroy ();
			bannerAd = null;
		}
	}


	/// <summary>
	/// Clearing the field lets RequestInterstitialAd fetch the next ad; OnAdFinished shows the
	/// banner again.
	/// </summary>
	public static void ShowInterstitial()
	{
		if (interstitialAd != null) {
			if (bannerAd != null) {
				bannerAd.Hide ();
			}

			interstitialAd.Start ();
			interstitialAd = null;
		}
	}
//------------------------------------------------------
	public static void ShowRewardid()
	{
		// The cached ad is not cleared here; OnAdStarted clears it when the SDK reports the start.
		if (RewardedAd != null) {
			if (bannerAd != null) {
				bannerAd.Hide ();
			}

			RewardedAd.Start ();
        }
    }

    //Специальный флаг обработки вознаграждения для восстановления игры после завершения
    static bool RewardedForRevive = false;
	public static void ShowRewardidRevive()
	{
		if (RewardedAd != null) 
		{
			if (bannerAd != null) {
				bannerAd.Hide ();
			}
			// Set before Start so OnAdFinished routes the reward to the revive instead of the
			// backend event. It is reset when the view ends, so an unfinished view pays neither.
			RewardedForRevive = true;
			RewardedAd.Start ();
		}
	}
	//------------------------------------------------------
	void OnEnable() {
		// Привязываем обработчики
		FyberCallback.NativeError  += OnNativeExceptionReceivedFromSDK; // Опционально, рекомендуется для биндинга в пользовательских объявлениях
		// Each handler bound here is removed in OnDisable.
		FyberCallback.AdAvailable  += OnAdAvailable;
		FyberCallback.AdNotAvailable += OnAdNotAvailable;
		FyberCallback.RequestFail  += OnRequestFail;
		FyberCallback.AdStarted    += OnAdStarted;
		FyberCallback.AdFinished   += OnAdFinished;

		SceneManager.sceneLoaded += SceneManager_SceneLoaded;
	}

	void OnDisable() { 
		// Отвязываем обработчики
		FyberCallback.NativeError  -= OnNativeExceptionReceivedFromSDK;
		FyberCallback.AdAvailable  -= OnAdAvailable;
		FyberCallback.AdNotAvailable -= OnAdNotAvailable;
		FyberCallback.RequestFail  -= OnRequestFail;
		FyberCallback.AdStarted    -= OnAdStarted;
		FyberCallback.AdFinished   -= OnAdFinished;

		SceneManager.sceneLoaded -= SceneManager_SceneLoaded;
	}

	/// <summary>
	/// Hides the Fyber banner whenever the scene at build index 1 loads.
	/// </summary>
	private void SceneManager_SceneLoaded(Scene arg0, LoadSceneMode arg1)
	{
		if (arg0.buildIndex == 1)
		{
			HideBanner();
		}
	}

	public void OnNativeExceptionReceivedFromSDK(string message) {
		print ("Native Exception Fyber" + message);
	}

	/// <summary>
	/// Stores each delivered ad by format; a rewarded ad also enables the rewarded button, and a
	/// banner is displayed at the top at once.
	/// </summary>
	private void OnAdAvailable(Ad ad) { 
		print ("Ad available");

		if (ad.AdFormat == AdFormat.INTERSTITIAL) 
		{ 
			interstitialAd = ad as Ad;
		} 
		if (ad.AdFormat == AdFormat.REWARDED_VIDEO) 
		{
			RewardedAd = ad as Ad;
			BaseSceneManager.instance.RewardedButton.SetActive (true);
		}
		if (ad.AdFormat == AdFormat.BANNER)
		{
			bannerAd = ad as BannerAd;
			ShowBanner();
		}
	}

	/// <summary>
	/// A no-fill in any format closes the gate and restarts Timer, so Fyber requests are refused
	/// for six seconds, and drops the cached ad of that format.
	/// </summary>
	private void OnAdNotAvailable(AdFormat adFormat) { 
		print ("Ad not available");
		FyberStarted = false;
		StartCoroutine (Timer ());

		if (adFormat == AdFormat.INTERSTITIAL) { 

				interstitialAd = null;
		} 
		if (adFormat == AdFormat.REWARDED_VIDEO) { 

				RewardedAd = null;
		} 
		if (adFormat == AdFormat.BANNER)
		{
				bannerAd = null;
        }
	}

	private void OnRequestFail(RequestError error) { 
        Debug.Log("OnRequestError: " + error.Description);
    }

	/// <summary>
	/// Mutes sound and clears the cached ad, so the next request for that format can go out.
	/// </summary>
	private void OnAdStarted(Ad ad) {
			if (ad.AdFormat == AdFormat.INTERSTITIAL) {

			Settings.Instance.MuteAll();
				interstitialAd = null;
			} 
			if (ad.AdFormat == AdFormat.REWARDED_VIDEO) {
			Settings.Instance.MuteAll();

			RewardedAd = null;
			} 
	}

	private void OnAdFinished(AdResult result) {
		if (result.AdFormat == AdFormat.INTERSTITIAL) {
				if (bannerAd != null) {
					bannerAd.Show ();
				}
			Settings.Instance.UnMuteAll();

			} 

		// The rewarded button is hidden, and a new video is requested at once; this works because
		// OnAdStarted already cleared RewardedAd.
		if (result.AdFormat == AdFormat.REWARDED_VIDEO) {
			BaseSceneManager.instance.RewardedButton.SetActive (false);

			//Запрос повторный нового ролика
			RequestRewardedVideo();

			// Only a view watched to the end pays out.
			if (result.Status == AdStatus.OK && result.Message == "CLOSE_FINISHED") 
				{
				if (RewardedForRevive == false) {
					// A durable event keyed rvideo reports the view; only a reply without errors
					// shows the reward message and refreshes player data.
					LogEventRequest thisLog = new LogEventRequest ();
					thisLog.SetDurable (true);
					thisLog.SetEventKey ("rvideo");

					//ЗАПРОС
					thisLog.Send ((obj) => 
						{
						//    ВЫЗВАТЬ СООБШШЕНИЕ ЕСЛИ НЕ ОШИБКА
						if (!obj.HasErrors) 
							{
							BaseSceneManager.instance.PlayerRewarded.GetComponent<GameMessage> ().Field2.SetActive (true);
							BaseSceneManager.instance.PlayerRewarded.SetActive (true);

							GameSparksLogic.Instance.RefreshPlayerData ();
							}
						});
				} 
				else 
				{
					// Reset before continuing, so a later ordinary view is not treated as a
					// revive.
					RewardedForRevive = false;
					//Дать возможность продолжить
					if (RunManager.instance != null) 
						{
						RunManager.instance.GetComponent<Revive> ().ContineWithAd ();
						}
				}
				} 
			else RewardedForRevive = false;
			Settings.Instance.UnMuteAll();
			}
	}

    public static FyberPlugin.Ad interstitialAd = null;
}
