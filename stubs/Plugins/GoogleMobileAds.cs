// Stand-in of the Google Mobile Ads plug-in: only the Api types the game names. No network; ads are printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        string adUnitId;
        AdPosition position;

        public BannerView(string adUnitId, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Host.Print("ad: banner " + adUnitId + " shown at " + position);
        }

        public void Hide()
        {
            Host.Print("ad: banner " + adUnitId + " hidden");
        }
    }

    public class InterstitialAd
    {
        string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // This stub marks the ad loaded at once, whereas the plug-in loads it over the
            // network, so IsLoaded stays false until the request finishes.
            loaded = true;
            Host.Print("ad: interstitial " + adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Host.Print("ad: interstitial " + adUnitId + " shown");
            }
        }
    }
}
