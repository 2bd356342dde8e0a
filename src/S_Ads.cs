/*
 * Keeps one persistent ad component that other scripts reach through the static instance, and
 * routes banner, interstitial and rewarded-video calls to the Tapdaq AdManager. Awake keeps the
 * first copy across scene loads and destroys any later copies. The getter finds a copy, or creates
 * one, when none exists.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using Tapdaq;
using GameAnalyticsSDK;

public class S_Ads : MonoBehaviour
{

	public static S_Ads _instance=null;

	/// <summary>
	/// Finds an existing component, or builds a new persistent object that carries one, so this
	/// getter never returns null.
	/// </summary>
	public static S_Ads instance
	{
		get{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType (typeof(S_Ads)) as S_Ads;

				if (_instance == null) {

					GameObject container = new GameObject ("S_Ads");

					DontDestroyOnLoad (container);

					_instance = container.AddComponent<S_Ads> ();
				}
			}

			return _instance;
		}
	}

	bool instantiated = false; 

	void Awake()
	{
		if (_instance == null) 
		{
			_instance = gameObject.GetComponent<S_Ads> ();
			DontDestroyOnLoad (this);
		}

		else if(this != _instance)
			Destroy(gameObject);

	}


	public void ShowBannerAd()
	{
		// A stored "removead" value of 1 blocks banners and interstitials, but not rewarded video.
		if (PlayerPrefs.GetInt ("removead") == 1)
			return;

		if (S_AdsSetting.GetBannerPosition() == "Top") 
		{
			print ("===top" + S_AdsSetting.GetBannerPosition());
			AdManager.ShowBanner (Tapdaq.TDBannerPosition.TOP);
		}
		else if (S_AdsSetting.GetBannerPosition() == "Bottom")
		{
			AdManager.ShowBanner (Tapdaq.TDBannerPosition.BOTTOM);
			print ("===bottom");
		}
	}

	public void	HideBannerAd()
	{
		AdManager.HideBanner ();
	}


	public void Showinterstitial()
	{
		if (PlayerPrefs.GetInt ("removead") == 1)
			return;
		
		// Falls back to a video placement when no interstitial is loaded; if neither is ready,
		// nothing is shown.
		if(AdManager.IsInterstitialReady ("default"))
		{
			AdManager.ShowInterstitial ("default");
		}
		else if(AdManager.IsVideoReady ("default"))
		{
			AdManager.ShowVideo ("default");
		}

	}

	/// <summary>
	/// Returns false when no rewarded video is loaded, so the caller can show its own message.
	/// </summary>
	public bool ShowRewardedVideo()
	{
		if (AdManager.IsRewardedVideoReady ("default")) 
		{
			AdManager.ShowRewardVideo ("default");
			return true;
		}

		return false;

	}
}
