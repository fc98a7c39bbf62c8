using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Admob : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Runs once per scene load; the banner view is not stored, so it is never hidden or
		// destroyed here.
		RequestBanner ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void RequestBanner(){
		string AppID = "ca-app-pub-0000000000000000/0000000000";
		// The banner is anchored to the bottom edge of the screen.
		BannerView bannerView = new BannerView (AppID, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}
}
