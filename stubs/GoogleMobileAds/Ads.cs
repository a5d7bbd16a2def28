// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), with no ad network: a load
// fails, on the next frame as the real one answers later, unless a test's own call lets ads fill.
// A shown interstitial is closed by the player on the frame after.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdRequest
    {
        private static bool _fills;

        /// <summary>
        /// Stand-in only: whether later loads fill.
        /// </summary>
        public static void LetAdsFill(bool fills)
        {
            _fills = fills;
        }

        internal static void Reset()
        {
            _fills = false;
            BannerView.Created.Clear();
            InterstitialAd.Created.Clear();
        }

        /// <summary>
        /// Answers the load on the next frame through the ad's own events.
        /// </summary>
        internal static void Answer(Action loaded, Action<AdFailedToLoadEventArgs> failed)
        {
            Engine.Later(() =>
            {
                if (_fills)
                    loaded();
                else
                    failed(new AdFailedToLoadEventArgs { Message = "No fill" });
            });
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            Created.Add(this);
        }

        /// <summary>
        /// Stand-in only: every banner made, in order.
        /// </summary>
        public static readonly List<BannerView> Created = new List<BannerView>();

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
#pragma warning disable CS0067 // raised when a player taps the banner; no player taps it here
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore CS0067

        public bool IsShown { get; private set; }

        public bool IsDestroyed { get; private set; }

        public void LoadAd(AdRequest request)
        {
            AdRequest.Answer(
                () => { if (AdLoaded != null) AdLoaded(this, EventArgs.Empty); },
                args => { if (AdFailedToLoad != null) AdFailedToLoad(this, args); });
        }

        public void Show() { IsShown = true; }

        public void Hide() { IsShown = false; }

        public void Destroy()
        {
            IsShown = false;
            IsDestroyed = true;
        }
    }

    public class InterstitialAd
    {
        private bool _loaded;

        public InterstitialAd(string adUnitId)
        {
            Created.Add(this);
        }

        /// <summary>
        /// Stand-in only: every interstitial made, in order.
        /// </summary>
        public static readonly List<InterstitialAd> Created = new List<InterstitialAd>();

        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public bool IsShown { get; private set; }

        public bool IsDestroyed { get; private set; }

        public void LoadAd(AdRequest request)
        {
            AdRequest.Answer(
                () => _loaded = true,
                args => { if (AdFailedToLoad != null) AdFailedToLoad(this, args); });
        }

        public bool IsLoaded() { return _loaded && !IsDestroyed; }

        public void Show()
        {
            IsShown = true;
            Engine.Later(() =>
            {
                IsShown = false;
                if (AdClosed != null)
                    AdClosed(this, EventArgs.Empty);
            });
        }

        public void Destroy() { IsDestroyed = true; }
    }
}
