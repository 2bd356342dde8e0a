/*
 * Thin wrappers for UI events: ad calls passed on to the S_Ads singleton, scene loading by build
 * index, clearing all PlayerPrefs, and opening a URL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class S_AdsOnClick : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void ShowInterstitialAd()
	{
		S_Ads.instance.Showinterstitial ();
	}

	public void ShowBannerAd()
	{

		S_Ads.instance.ShowBannerAd ();
	}

	public void loadScene(int no)
	{
		SceneManager.LoadScene (no);

	}

	public void ClearPlayPref()
	{
		// This also erases the "removead" flag, so ads show again.
		PlayerPrefs.DeleteAll ();
	}


	public void OpenURL(string url)
	{
		Application.OpenURL (url);
	}
}
