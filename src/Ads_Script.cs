/*
 * Keeps one ad object across scenes: the first Ads_Script to wake becomes current and survives
 * scene loads, and later copies, such as the one each Home load builds, destroy themselves. Start
 * loads two banners and an interstitial only when ads are on and removeAds is not set.
 * ShowInterstitial shows a loaded interstitial and at once loads a fresh one for next time.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class Ads_Script : MonoBehaviour
{
    public static Ads_Script current;

    BannerView banner1;
    BannerView banner2;
    InterstitialAd interstitial;

    void Awake()
    {
        if (current != null && current != this)
        {
            Destroy(gameObject);
            return;
        }
        current = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (current != this)
        {
            return;
        }
        if (GlobalValues.isAdsOn && PlayerPrefs.GetInt("removeAds", 0) == 0)
        {
            banner1 = new BannerView(GlobalValues.bannerID1, AdPosition.Top);
            banner1.LoadAd(new AdRequest());
            banner2 = new BannerView(GlobalValues.bannerID2, AdPosition.Bottom);
            banner2.LoadAd(new AdRequest());
            loadInterstitial();
        }
    }

    void loadInterstitial()
    {
        interstitial = new InterstitialAd(GlobalValues.interstitialID);
        interstitial.LoadAd(new AdRequest());
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            loadInterstitial();
        }
    }

    public void HideBanner1()
    {
        if (banner1 != null)
        {
            banner1.Hide();
        }
    }

    public void HideBanner2()
    {
        if (banner2 != null)
        {
            banner2.Hide();
        }
    }
}
