/*
 * When this object is disabled, it can show an interstitial and can show or hide the banner,
 * according to the two inspector fields.
 */
using UnityEngine;

public class S_AdsOnDisable : MonoBehaviour
{
	public enum Interstitial_Ads
	{
		Nill,
		Show
		
	}

	public Interstitial_Ads Select_Ad;

	public enum Banner_Ad
	{
		Nill,
		Show,
		Hide

	}

	public Banner_Ad Select_Banner;


	void OnDisable()
	{
		
		// With ads removed, even a Hide request is skipped.
		if (PlayerPrefs.GetInt ("removead") == 1)
			return;

		if (Select_Ad == Interstitial_Ads.Show)
		{
			S_Ads.instance.Showinterstitial ();
		}


		if (Select_Banner == Banner_Ad.Show) 
		{
			S_Ads.instance.ShowBannerAd ();
		}

		else if (Select_Banner == Banner_Ad.Hide) 
		{
			S_Ads.instance.HideBannerAd ();
		}


	}

	void Start ()
	{

	}

	void Update ()
	{

	}
}
