/*
 * Requests a smart banner at the top of the screen and an interstitial as soon as the component
 * starts, and both use the default request from createAdRequest. Most event handlers only print;
 * the exception is the interstitial's load handler, which shows it immediately, so it appears the
 * moment it is ready. OnDestroy destroys both ads together.
 */
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using GoogleMobileAds.Common;

public class GoogleMobileAdsScript : MonoBehaviour
{
		/// <summary>
		/// Created in RequestBanner from Start and released in OnDestroy.
		/// </summary>
		private BannerView bannerView;
		private InterstitialAd interstitial;

		// Use this for initialization
		void Start ()
		{
				RequestBanner ();
				RequestInterstitial ();
		}

		/// <summary>
		/// Relies on Start having created both ads.
		/// </summary>
		void OnDestroy ()
		{
				bannerView.Destroy ();
				interstitial.Destroy ();
		}

		void OnGUI ()
		{
		}

		private void RequestBanner ()
		{

				string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

				// SmartBanner matches the screen width, and AdPosition.Top anchors the banner to
				// the top edge.
				bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
				// Register for ad events.
				bannerView.AdLoaded += HandleAdLoaded;
				bannerView.AdFailedToLoad += HandleAdFailedToLoad;
				bannerView.AdOpened += HandleAdOpened;
				bannerView.AdClosing += HandleAdClosing;
				bannerView.AdClosed += HandleAdClosed;
				bannerView.AdLeftApplication += HandleAdLeftApplication;
				

				// Start loading ad
				bannerView.LoadAd (createAdRequest ());
		}

		private void RequestInterstitial ()
		{
				Debug.Log ("RequestInterstitial");
		
				string adUnitId = "ca-app-pub-YYYYYYYYYYYYYYYY/YYYYYYYYYY";
		
				// Create an interstitial.
				interstitial = new InterstitialAd (adUnitId);
				// Register for ad events.
				interstitial.AdLoaded += HandleInterstitialLoaded;
				interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
				interstitial.AdOpened += HandleInterstitialOpened;
				interstitial.AdClosing += HandleInterstitialClosing;
				interstitial.AdClosed += HandleInterstitialClosed;
				interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

		
				// Load an interstitial ad
				interstitial.LoadAd (createAdRequest ());
		}

		// Returns an ad request.
		private AdRequest createAdRequest ()
		{
				// No keywords, test devices or targeting are set, so both ads get the same default
				// request.
				return new AdRequest.Builder ()
					.Build ();
		}

		private void ShowInterstitial ()
		{
				Debug.Log ("ShowInterstitial");
				// If this is called before loading finishes, it only logs a message instead of
				// showing anything.
				if (interstitial.IsLoaded ()) {
						interstitial.Show ();
				} else {
						print ("Interstitial is not ready yet.");
				}
		}

		#region Banner callback handlers
	
		public void HandleAdLoaded (object sender, EventArgs args)
		{
				print ("HandleAdLoaded event received.");
		}

		public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
		{
				print ("HandleFailedToReceiveAd event received with message: "
				+ args.Message);
		}

		public void HandleAdOpened (object sender, EventArgs args)
		{
				print ("HandleAdOpened event received");
		}

		/// <summary>
		/// This is subscribed from inside the class, so being private does not stop it from working
		/// as a handler.
		/// </summary>
		void HandleAdClosing (object sender, EventArgs args)
		{
				print ("HandleAdClosing event received");
		}

		public void HandleAdClosed (object sender, EventArgs args)
		{
				print ("HandleAdClosed event received");
		}

		public void HandleAdLeftApplication (object sender, EventArgs args)
		{
				print ("HandleAdLeftApplication event received");
		}
		#endregion

		#region Interstitial callback handlers

		public void HandleInterstitialLoaded (object sender, EventArgs args)
		{
				print ("HandleInterstitialLoaded event received.");
				// Showing from the loaded callback displays the interstitial as soon as it loads.
				// It shows once per request, because nothing requests another one after it closes.
				ShowInterstitial ();
		}

		public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
		{
				// Nothing here retries after a failure, so no interstitial appears.
				print ("HandleInterstitialFailedToLoad event received with message: "
				+ args.Message);
		}

		public void HandleInterstitialOpened (object sender, EventArgs args)
		{
				print ("HandleInterstitialOpened event received");
		}

		void HandleInterstitialClosing (object sender, EventArgs args)
		{
				print ("HandleInterstitialClosing event received");
		}

		public void HandleInterstitialClosed (object sender, EventArgs args)
		{
				print ("HandleInterstitialClosed event received");
		}

		public void HandleInterstitialLeftApplication (object sender, EventArgs args)
		{
				print ("HandleInterstitialLeftApplication event received");
		}
		#endregion
}
