// Stand-in for the AppBrain SDK: only what AppbrainHelper calls. With no ad network here, its
// interstitial is a blank placeholder, shown as a printed line once Init has run.
using System;

namespace AppLift {
	public class AppBrain {
		static AppBrain ads;

		public static void Init () {
			ads = new AppBrain ();
			Console.WriteLine ("AppBrain initialized");
		}

		public static AppBrain GetAds () => ads;

		public void ShowInterstitial (bool value) => Console.WriteLine ("AppBrain interstitial shown (blank placeholder)");
	}
}
