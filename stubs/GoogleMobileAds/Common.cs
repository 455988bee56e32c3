// Stand-in for the Google Mobile Ads Unity plugin: what BannerView and InterstitialAd share. With no
// ad network here, LoadAd loads a blank placeholder ad; each effect prints one line.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
	public class PlaceholderAd {
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		readonly string kind;
		protected bool loaded;

		protected PlaceholderAd (string kind) { this.kind = kind; }

		public void LoadAd (AdRequest request) {
			loaded = true;
			Console.WriteLine (kind + " ad loaded (blank placeholder)");
			Loaded ();
			AdLoaded?.Invoke (this, EventArgs.Empty);
		}

		protected virtual void Loaded () { }

		protected void Open () {
			Console.WriteLine (kind + " ad shown");
			AdOpened?.Invoke (this, EventArgs.Empty);
		}

		public void Destroy () {
			loaded = false;
			Console.WriteLine (kind + " ad destroyed");
		}
	}
}
