using UnityEngine;

/// <summary>
/// Base of the screens that show the interstitial when the player leaves them.
/// </summary>
public class AdsCalling : MonoBehaviour
{
    public void googleInterstitialAds()
    {
        if (GlobalValues.isAdsOn && PlayerPrefs.GetInt("removeAds", 0) == 0)
        {
            Ads_Script.current.ShowInterstitial();
        }
    }
}
