// Stand-in for the Google Mobile Ads Unity plugin's API: only what GoogleMobileAdsScript calls.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top }
	public class AdSize { public static readonly AdSize SmartBanner = new AdSize (); }
	public class AdRequest { public class Builder { public AdRequest Build () => new AdRequest (); } }
	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

	// A loaded banner shows at its position.
	public class BannerView : PlaceholderAd {
		readonly AdPosition position;
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) : base ("banner") { this.position = position; }
		protected override void Loaded () => Console.WriteLine ("banner ad shown at " + position);
	}

	public class InterstitialAd : PlaceholderAd {
		public InterstitialAd (string adUnitId) : base ("interstitial") { }
		public bool IsLoaded () => loaded;
		public void Show () { if (loaded) Open (); }
	}
}
