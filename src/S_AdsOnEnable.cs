/*
 * Works like the disable variant but runs on each activation: unless ads are removed, it can show
 * an interstitial and show or hide the banner, according to the inspector choices.
 */
using UnityEngine;
using Tapdaq;

public class S_AdsOnEnable : MonoBehaviour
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



	// Use this for initialization

	void OnEnable()
	{
		
		if (PlayerPrefs.GetInt ("removead") == 1)
			return;

		if (Select_Ad == Interstitial_Ads.Show)
		{
			S_Ads.instance.Showinterstitial ();
		}


		// Nill leaves the banner untouched; the two choices are independent, so both can act on
		// one enable.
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

	// Update is called once per frame
	void Update ()
	{

	}
}
