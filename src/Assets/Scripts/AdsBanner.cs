/*
 * Manages one Google Mobile Ads banner and one interstitial, reachable through a static Instance
 * set by the first AdsBanner to start. CreateBanner builds a smart banner at the given position,
 * wires the load handlers that update IsFailedToLoad and raise OnLoaded or OnFailedToLoad, then
 * loads and shows it. ShowBanner, HideBanner and DestroyBanner act on that banner, so CreateBanner
 * has to run first. CreateInterstitial creates and loads the interstitial, ShowInterstitial shows
 * it only once it has loaded, and it is destroyed when it closes or fails to load.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Assets.Scripts
{
    public class AdsBanner : MonoBehaviour
    {
        public static AdsBanner Instance;

        private BannerView _bannerView;
        private InterstitialAd _interstitial;

        public bool IsBannerCreated { get; set; }
        public bool IsFailedToLoad { get; set; }

        public void Start()
        {
            // Only the first instance to run Start becomes Instance; later ones leave it
            // unchanged.
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void CreateBanner(AdPosition adPosition)
        {
            const string adUnitId = "BANNER_AD_UNIT_ID";

            // Create a smart banner at the requested position.
            _bannerView = new BannerView(adUnitId, AdSize.SmartBanner, adPosition);

            // Register for ad events.
            _bannerView.AdLoaded += HandleAdLoaded;
            _bannerView.AdFailedToLoad += HandleAdFailedToLoad;
            _bannerView.AdOpened += HandleAdOpened;
            _bannerView.AdClosing += HandleAdClosing;
            _bannerView.AdClosed += HandleAdClosed;
            _bannerView.AdLeftApplication += HandleAdLeftApplication;

// Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();

// Load the banner with the request.
            _bannerView.LoadAd(request);
            // Show is called straight after LoadAd without waiting for AdLoaded, and
            // IsBannerCreated turns true whatever the load outcome; IsFailedToLoad reports that
            // outcome separately.
            _bannerView.Show();
            IsBannerCreated = true;
        }

        public void CreateInterstitial()
        {
            _interstitial = new InterstitialAd("INTERSTITIAL_AD_UNIT_ID");

// Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
// Load the interstitial with the request.
            _interstitial.LoadAd(request);
            _interstitial.AdClosed += InterstitialOnAdClosed;
            _interstitial.AdFailedToLoad += InterstitialOnAdFailedToLoad;
        }

        private void InterstitialOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
        {
            if (_interstitial != null)
            {
                // The field still holds the destroyed ad after this; a new CreateInterstitial call
                // replaces it.
                _interstitial.Destroy();
            }
        }

        public void ShowInterstitial()
        {
            // Nothing is shown while the ad has not finished loading; the call simply returns.
            if (_interstitial != null && _interstitial.IsLoaded())
            {
                _interstitial.Show();
            }
        }

        private void InterstitialOnAdClosed(object sender, EventArgs eventArgs)
        {
            if (_interstitial != null)
            {
                _interstitial.Destroy();
            }
        }

        public void DestroyBanner()
        {
            // Dereferences _bannerView directly, so it requires an earlier CreateBanner call;
            // ShowBanner and HideBanner have the same precondition.
            _bannerView.Destroy();
            IsBannerCreated = false;
        }

        public void ShowBanner()
        {
            _bannerView.Show();
        }

        public void HideBanner()
        {
            _bannerView.Hide();
        }

        public event EventHandler OnFailedToLoad;
        public event EventHandler OnLoaded;

        public void HandleAdLoaded(object sender, EventArgs args)
        {
            IsFailedToLoad = false;
            if (OnLoaded != null)
            {
                // Listeners receive this component as sender and null event args.
                OnLoaded(this, null);
            }
        }

        public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            IsFailedToLoad = true;
            if (OnFailedToLoad != null)
            {
                OnFailedToLoad(this, null);
            }
        }

        public void HandleAdOpened(object sender, EventArgs args)
        {
            print("HandleAdOpened event received");
        }

        private void HandleAdClosing(object sender, EventArgs args)
        {
            print("HandleAdClosing event received");
        }

        public void HandleAdClosed(object sender, EventArgs args)
        {
            print("HandleAdClosed event received");
        }

        public void HandleAdLeftApplication(object sender, EventArgs args)
        {
            print("HandleAdLeftApplication event received");
        }
    }
}
