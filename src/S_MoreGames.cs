/*
 * Shows a cross-promotion button. Start hides the button and requests campaign JSON for this user,
 * bundle identifier and platform. When the reply has an icon, the image is downloaded into a 512
 * by 512 texture and set on the button, the button is shown, and an impression request is sent. A
 * click opens the campaign link and sends a click request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class S_MoreGames : MonoBehaviour
{

	/// <summary>
	/// The field names match the JSON keys, which JsonUtility requires.
	/// </summary>
	[System.Serializable]
	public class RootObject
	{
		public int campaign_id;
		public string url;
		public string icon;
		public int status;
		public string message;
	}

	private Texture2D downloadedImage;

	public Button Promotion_Button;

	string campaignid;
	string gameLink;

	string Platform = "android";
	string UserId = "YOUR_USER_ID"; 

	string url = "http://promo.example/urlmanager/public/get-campaign/";
	string imp = "http://promo.example/urlmanager/public/campaigns-promo/";
	string click = "http://promo.example/urlmanager/public/campaigns-promo/";
	
	
	void Start () 
	{
		Promotion_Button.gameObject.SetActive (false);
		StartCoroutine(FetchJson());
	}

	IEnumerator FetchJson()
	{
		string bundleId = Application.identifier;
		// The request path is the base, the user id, the bundle identifier and the platform,
		// joined by slashes.
		string url_ = url + UserId+"/"+bundleId+"/"+Platform;

		WWW www = new WWW(url_);
		yield return www;

		if(www.error == null)
		{
			DeserializeJson(www.text);
		}
		else
		{
			print("ERROR: "+ www.error);
		}
	}

	void DeserializeJson(string dataAsJson)
	{
		
		RootObject root = JsonUtility.FromJson<RootObject> (dataAsJson); 
		campaignid = root.campaign_id.ToString();


		// A missing icon counts as no campaign, so the button stays hidden.
		if(root.icon == null)
		{
			print("ERROR, in fetching icon" + root.message);
		}

		else
		{
			StartCoroutine(DownloadImageFromServer(root.icon));

			gameLink = root.url;
		}
	}
			
	public IEnumerator DownloadImageFromServer(string downloadUrl)
        {
       WWW www = new WWW(downloadUrl);
       yield return www;
 
       if (www.error == null) {
           downloadedImage = new Texture2D(512, 512);
           www.LoadImageIntoTexture(downloadedImage);

		// A pivot of (1, 1) places the pivot at the top-right corner of the full 512 by 512 rect.
		Sprite sprite = Sprite.Create(downloadedImage, new Rect(0,0,512,512), new Vector2 (1, 1));
		Promotion_Button.image.sprite = sprite;
		// A listener is added each time an icon loads.
		Promotion_Button.onClick.AddListener (OnButtonClink);
		Promotion_Button.gameObject.SetActive (true);

	       string url_imp = imp+campaignid+ "/impression";

	       WWW php = new WWW(url_imp);
       } else {
           print("ERROR icon : " + www.error);
       }
   }

	public void OnButtonClink()
	{
		Application.OpenURL(gameLink);
		string url_click = click+campaignid+ "/click";
		WWW php = new WWW(url_click);
	}




}
