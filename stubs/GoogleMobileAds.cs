// Stand-in for the mobile-ads SDK (GoogleMobileAds.Api), not the SDK: no ad service is reached; a
// banner request is printed with its ad unit, size and position, and so is its destroy.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ("Banner");
		readonly string name;

		AdSize (string name)
		{
			this.name = name;
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdSize size;
		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		public void LoadAd (AdRequest request)
		{
			Engine.Log ("BannerView.LoadAd " + adUnitId + " " + size + " " + position);
		}

		public void Destroy ()
		{
			Engine.Log ("BannerView.Destroy " + adUnitId);
		}
	}
}
