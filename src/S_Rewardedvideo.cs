/*
 * Starts a rewarded video tagged with a name, counts each request in PlayerPrefs and
 * GameAnalytics, and grants the matching reward when S_AdsSetting reports a validated view.
 */
using UnityEngine;
using Tapdaq;

using GameAnalyticsSDK;

public class S_Rewardedvideo : MonoBehaviour
{
	// for Watching level for unlocking purpose

	public GameObject NovideoAvlaible_Dialog;

	public GameManagerScript gms;
	public LevelSelectionControllerScript lsc;

	/// <summary>
	/// This is static, so the last requested name applies whichever instance receives the reward.
	/// </summary>
	static string Name;


	void Start ()
	{
		
		gms = FindObjectOfType <GameManagerScript>();
		lsc = FindObjectOfType <LevelSelectionControllerScript>();

	}


	void Update ()
	{

	}

	public void RewardSuccess()
	{
		// Looked up again here instead of relying on the references found in Start.
		gms = FindObjectOfType <GameManagerScript>();
		lsc = FindObjectOfType <LevelSelectionControllerScript>();

		if (Name == null)
			return;
		
		switch (Name)
		{
		case "level":
			print ("earncoins:");
			lsc.unLockNectLevel ();
			break;

		case "rewardVid":
			print ("player1>>>>>>>>>" + gameObject.name);
			gms.RewardVideoBtn ();
			break;

		default:
			break;

		}

	}


	public void ShowRewardedVideo (string RewardName)
	{
		Name = RewardName; 

		S_AdsSetting.reward_obj = this;
		
		// A name that was never stored reads as 0, so the first request logs 1.
		int Count = PlayerPrefs.GetInt (RewardName); 
		Count++;
		PlayerPrefs.SetInt (RewardName, Count);
		GameAnalytics.NewDesignEvent (RewardName, Count);

        // The no-video dialog is optional; if it is not assigned, the failure shows nothing.
        if (!S_Ads.instance.ShowRewardedVideo())
        {
            if (NovideoAvlaible_Dialog != null)
                NovideoAvlaible_Dialog.SetActive(true);
        }
	}

}
