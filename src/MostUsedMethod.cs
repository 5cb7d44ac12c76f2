using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Holds store, social and ad-unit settings and builds the links that the UI opens for rating, more
/// apps, liking and sharing. It picks Amazon or Play Store forms from isAmazon and from which
/// Android packages are installed. Instance lazily creates one persistent GameObject carrying this
/// component, so callers such as ListManager and UIManager need no scene setup. Start copies
/// isAmazon and isAdsOn from GlobalValues, so the links follow those flags only after Start has
/// run. The rate-prompt state lives in PlayerPrefs, and the package checks and sharing go through
/// AndroidJavaClass calls.
/// </summary>
public class MostUsedMethod : MonoBehaviour {
    /// <summary>
    /// Assigned only inside the Instance getter, so a MostUsedMethod already placed in a scene is
    /// not returned by Instance.
    /// </summary>
    private static MostUsedMethod current;

    public bool isAmazon;

    public bool isAdsOn;

    #region play_infor
    /// <summary>
    /// Appended as is to the more-apps search links, so it must already be in URL query form.
    /// </summary>
    public string playStoreDeveloperName = "Sample+Games";
    #endregion

    #region ios
    public string iosMoreAppLink = "https://itunes.apple.com/us/developer/sample-games/id0000000000";
    public string iosRateUsLink = "https://itunes.apple.com/us/app/sample-color-app/id0000000000?ls=1&mt=8";
    #endregion

    #region Amazone
    /// <summary>
    /// Rate links end in "p=" or "id=" and have Application.identifier appended directly.
    /// </summary>
    public string amazonRateUsLink = "amzn://apps/android?p=";
    public string amazonRateUsLinkHttp = "http://www.amazon.com/gp/mas/dl/android?p=";
    public string playRateUsLink = "market://details?id=";
    public string playRateUsLinkHttp = "https://play.google.com/store/apps/details?id=";

    // Google play store redirects
    public string playMoreAppLink = "market://search?q=pub:";
    public string playMoreAppLinkHttp = "http://play.google.com/store/search?q=pub:";

    // amazone store redirect and http
    public string amazonMoreAppLink = "amzn://apps/android?p=x&showAll=1";
    public string amazonMoreAppLinkHttp = "http://www.amazon.com/gp/mas/dl/android?p=x&showAll=1";
    #endregion

    #region like_share
    public string fb = "fb://page/0000000000000000";
    public string facebook = "https://www.facebook.com/Sample-Page-0000000000000000/";

    public string screenShotName = "screentoshare.png";
    #endregion

    #region admob
    public string IosBannerId = "YOUR_IOS_BANNER_AD_UNIT_ID";
    public string IosInterId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
    public string IosVideoId = "YOUR_IOS_VIDEO_AD_UNIT_ID";

    public string androidBannerId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public string androidInterId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    public string androidVideoId = "YOUR_ANDROID_VIDEO_AD_UNIT_ID";
    #endregion

    /// <summary>
    /// Static, so the flag is shared across scenes and instances; TakeScreenShotandSave sets it.
    /// </summary>
    public static bool isTakenAlread = false;

    /// <summary>
    /// Until this runs, isAmazon keeps its default value and the link getters choose the Play Store
    /// branch.
    /// </summary>
    private void Start()
    {
        isAmazon = GlobalValues.isAmazon;
        isAdsOn = GlobalValues.isAdsOn;
    }

    // Admob id's
    public string getAdmobBannerId()
    {
        return androidBannerId;
    }

    public string getAdmobInterId()
    {
        return androidInterId;
    }

    public string getAdmobVideoId()
    {
        return androidVideoId;
    }

    public static MostUsedMethod Instance
    {
        get
        {
            // The first access builds the GameObject, and later accesses return that same
            // component.
            if (current == null)
            {
                GameObject go = new GameObject();

                current = go.AddComponent<MostUsedMethod>();

                go.name = "MostUsedMethod";

                // Keeps the object through scene loads, so current stays valid after a LoadScene
                // call.
                DontDestroyOnLoad(go);
            }

            return current;
        }

        set
        {
            
        }
    }

    /*-------------------------------- Rate Us Method  ---------------------------------------------*/
    public string getRateUsLink()
    {
        if (this.isAmazon)
        {
            if (checkPackageAppIsPresent("com.amazon.venezia"))
            {
                return amazonRateUsLink + Application.identifier;
            }
            else
            {
                return amazonRateUsLinkHttp + Application.identifier;
            }
        }
        else
        {
             return playRateUsLinkHttp + Application.identifier;
    }
 
    }

    public string getMoreAppLink()
    {
        if (this.isAmazon)
        {
            if (checkPackageAppIsPresent("com.amazon.venezia"))
            {
                return amazonMoreAppLink.Replace("x", Application.identifier);
            }
            else
            {
                return amazonMoreAppLinkHttp.Replace("x", Application.identifier);
            }
        }
        else if (checkPackageAppIsPresent("com.android.vending") || checkPackageAppIsPresent("com.google.market"))
        {
            return playMoreAppLink + playStoreDeveloperName;
        }

        return playMoreAppLinkHttp + playStoreDeveloperName;
    }

    /*---------------------------like Us Method Description  ---------------------*/
    public string getlikeUsLink()
    {
        // Opens the page through the app link when that package is installed, and through the web
        // page otherwise.
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            return fb;
        }
        else
        {
            return facebook;
        }
    }

    /*-----------------Method To Get Share Us Link --------------------------------------------*/
    public string getshareUsLink()
    {
        // Both branches return http forms and skip the package check.
        if (isAmazon)
        {
            return amazonRateUsLinkHttp + Application.identifier;
        }
        else
        {
	    return playRateUsLinkHttp + Application.identifier;
        }
    }

    /// <summary>
    /// Works only where the Android Java bridge exists. It walks the installed package list and
    /// returns true at the first exact name match, or false when nothing matches, including an
    /// empty list.
    /// </summary>
    public static bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

        // Get All the packages .
        AndroidJavaObject installedPackages = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

        int size = installedPackages.Call<int>("size"); // Get the Number of Packages .

        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject singlePackage = installedPackages.Call<AndroidJavaObject>("get", i);
            // We will get the package name here .
            string packageName = singlePackage.Get<string>("packageName");
            // Each element's Java reference is released before the next iteration, once its name
            // has been read.
            singlePackage.Dispose();

            if (packageName.CompareTo(package) == 0)
            {
                return true;
            }
        }

        return false;
    }

    /*------------------------------------------ Sharing Methods ---------------------------------------------------*/
    public void shareMethod(string url="",string message ="", bool takeScreenShot = true)
    {
        Debug.Log("OnShareCalled");

        // Empty or null arguments are replaced by a default message and the store share link, so
        // shareMethod() works with no arguments.
        if (string.IsNullOrEmpty(message))
        {
            message = "This Game is Awsome Play it.";
        }

        if (string.IsNullOrEmpty(url))
        {
            url = getshareUsLink();
        }

        // Hands the text, and the saved screenshot when asked, to the device's share sheet.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message + " " + url);
        // The attached file is persistentDataPath plus screenShotName, the same name that
        // TakeScreenShotandSave passes to CaptureScreenshot.
        if (takeScreenShot)
        {
            intent.Call<AndroidJavaObject>("setType", "image/png");
            AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", "file://" + Application.persistentDataPath + "/" + screenShotName);
            intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);
        }
        else
        {
            intent.Call<AndroidJavaObject>("setType", "text/plain");
        }
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        // createChooser wraps the intent so the user picks the target app from a dialog titled
        // "Share".
        currentActivity.Call("startActivity", intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "Share"));
    }

    public void TakeScreenShotandSave()
    {
        ScreenCapture.CaptureScreenshot(screenShotName);
        isTakenAlread = true;
    }

    /*--------------------------------------------- ADS Functionality Methods  ------------------------------------------------------------*/
    public bool shouldShowRemoveAdsButton()
    {
        // Reads GlobalValues directly rather than this instance's copied flags.
        if (GlobalValues.isAmazon && GlobalValues.isAdsOn)
        {
            return true;
        }

        return false;
    }

    /*------------------------------------------------Rate Us Functionality Methods ----------------------------------------------------*/
    public int gamePlayedCount
    {
        get
        {
            // Stored under "gpcount"; a fresh install reads 0.
            return PlayerPrefs.GetInt("gpcount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("gpcount", value);
        }
    }

    public bool isRated
    {
        get
        {
            // Any nonzero stored value reads as rated; the setter writes only 1 or 0.
            return PlayerPrefs.GetInt("israted1", 0) != 0;
        }
        set
        {
            PlayerPrefs.SetInt("israted1", value ? 1 : 0);
        }
    }

    public bool ShouldShowRate()
    {
        // Strictly greater than 5: a count of 5 returns false, while a count of 6 returns true
        // unless the player has already rated.
        if (gamePlayedCount > 5)
        {
            return !isRated;
        }
        return false;
    }

    /*----------------------------------------------Show Leaderboard ------------------------------------------------------------------*/

    public bool shouldShowLeaderboard()
    {
        return false;
    }

    public void YesRateUs()
    {
                // Saved before the store opens, so ShouldShowRate returns false even if the app is
                // left at this point.
                isRated = true;      
        Application.OpenURL(getRateUsLink());
    }

    /*-------------------------------------------------- End Of Methods Region -----------------------------*/

    public struct DataReturned
    {
        /// <summary>
        /// Plain holder that pairs a count with a list of package names; nothing here checks that
        /// the two agree.
        /// </summary>
        int dataReturned_int;
        List<string> dataReturned_list;

        public int count
        {
            get
            {
                return this.dataReturned_int;
            }
            set
            {
                this.dataReturned_int = value;
            }
        }

        public List<string> Packages
        {
            get
            {
                return this.dataReturned_list;
            }
            set
            {
                this.dataReturned_list = value;
            }
        }
    }
}
