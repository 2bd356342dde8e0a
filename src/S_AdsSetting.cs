/*
 * Sets up Tapdaq and GameAnalytics once per run and passes on ad events. OnEnable registers the
 * app credentials and the callbacks on the first enable only. Start calls AdManager.Init once and
 * keeps the object alive across scenes. When the config has loaded, its callback preloads the
 * placements. The inspector banner position is copied to a static field so S_Ads can read it, and
 * a validated reward is handed to the S_Rewardedvideo stored in reward_obj.
 */
using UnityEngine;
using Tapdaq;
using GameAnalyticsSDK;

public class S_AdsSetting : MonoBehaviour
{
	/// <summary>
	/// These flags are static and outlive scene reloads, so a second instance of this component
	/// neither registers the callbacks again nor initialises the SDK again.
	/// </summary>
	static bool init = false;
	static bool Setting_Instant = false;
	static bool Is_R_VideoAvailable= false; 

	[SerializeField]
	public enum Banner_Pos
	{
		Top,
		Bottom
	}

	public Banner_Pos Banner_Position;

	static Banner_Pos Ban_Pos;

    public string App_ID = "YOUR_TAPDAQ_APP_ID";
    public string Client_Key = "YOUR_TAPDAQ_CLIENT_KEY";

	// Use this for initialization
	void Awake()
	{
		GameAnalytics.Initialize ();
	}

	void Start ()
	{
		// This runs on every instance, so the instance that started most recently decides the
		// banner side.
		Ban_Pos = Banner_Position;

		if (!Setting_Instant) 
		{
			print ("ads init");
			AdManager.Init ();
			Setting_Instant = true;
			DontDestroyOnLoad (this);
		}
	}


	void OnEnable()
	{
		if (!init)
		{
			init = true;
			
			TDSettings.getInstance().android_applicationID = App_ID;
			TDSettings.getInstance().android_clientKey     = Client_Key;
			TDSettings.getInstance().autoReloadAds = true;

			TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
			TDCallbacks.AdAvailable += OnAdAvailable;
			TDCallbacks.TapdaqConfigFailedToLoad += OnTapdaqConfigFailToLoad;
			TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;

		}
	}

	//  Application pause handling, useful for some ad networks
	void OnApplicationPause( bool pauseStatus )
	{
		AdManager.OnApplicationPause( pauseStatus );
	}


	void OnTapdaqConfigLoaded()
	{
		// With ads removed, only the rewarded video is still loaded.
		if (PlayerPrefs.GetInt ("removead") != 1) 
		{
			AdManager.LoadInterstitial ("default");
			AdManager.LoadVideo ("default");
			AdManager.RequestBanner (Tapdaq.TDMBannerSize.STANDARD);
		}
		AdManager.LoadRewardedVideo ("default");
	}

	public static string GetBannerPosition()
	{
		print (Ban_Pos + ".....");
		// Returns "Top" or "Bottom", the same enum names that S_Ads compares against.
		if (Ban_Pos == Banner_Pos.Top)
			return (Banner_Pos.Top).ToString ();

		else if (Ban_Pos == Banner_Pos.Bottom)
			return (Banner_Pos.Bottom).ToString ();

		else
			return string.Empty;
	}


	void OnAdAvailable(Tapdaq.TDAdEvent e)
	{
		print ("ad ready" + e.adType + ": " + (e.tag == "ḿain_menu"));

		if (e.adType == "REWARD_AD")
		{
			Is_R_VideoAvailable = true;
		}
	}

	void OnTapdaqConfigFailToLoad(Tapdaq.TDAdError error)
	{
		print ("failed to init" + error.message);
	}


	void OnRewardVideoValidated(TDVideoReward videoReward)
	{
		// Nothing happens when no rewarded-video caller has registered itself.
		if (videoReward.RewardValid)
		{
			if (reward_obj != null)
			{
				reward_obj.RewardSuccess ();
			}
		}
	}
		
	public static S_Rewardedvideo reward_obj = null;
}
