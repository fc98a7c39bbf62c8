using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Admob : MonoBehaviour {

	BannerView bannerView;

	// Use this for initialization
	void Start () {
		// Runs once per scene load; the banner view is stored and destroyed with this scene.
		RequestBanner ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDestroy () {
		bannerView.Destroy ();
	}
	private void RequestBanner(){
		string AdUnitID = "ca-app-pub-0000000000000000/0000000000";
		// The banner is anchored to the bottom edge of the screen.
		bannerView = new BannerView (AdUnitID, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}
}
