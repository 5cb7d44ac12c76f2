/*
 * Drives the home screen. On Start it migrates old saved progress once, creates the music object
 * on first entry, and restores the music and long-press toggles. Escape closes open panels or asks
 * to quit, and the button handlers load the List scene, open links, share the icon, show panels,
 * or toggle and persist settings in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public class Home : MonoBehaviour
{
    public Texture2D icon;
    public GameObject exitPanel;
    public GameObject settingPanel;
    public GameObject tutorialPanel;
    public GameObject musicPrefab;
    public VideoPlayer videoPlayer;
    public Toggle longPress;
    public Toggle music;
    void Start()
    {
        // Runs the one-time progress migration; the flag stays 1 afterwards, so later launches
        // skip it.
        if (PlayerPrefs.GetInt("isNewTemplate", 0) == 0)
        {
            saveOldProgress();
            PlayerPrefs.SetInt("isNewTemplate", 1);
        }
        // isMusicActive is static, so the music object is created only on the first Home load per
        // run; returning to Home takes the else branch and reuses the existing MusicManager.
        if (!GlobalValues.isMusicActive)
        {
            GameObject musicObj = Instantiate(musicPrefab);
            musicObj.name = "Music";
            GlobalValues.isMusicActive = true;
            Invoke("userSetting", .05f);
        }
        else
        {
            // Each flag is cleared before its toggle is switched on; setting Toggle.isOn raises
            // onValueChanged when the value changes, so a listener such as musicFunction or
            // brushSelection flips the flag back to true.
            if (MusicManager.musicManager.isMusicOn)
            {
                MusicManager.musicManager.isMusicOn = false;
                music.isOn = true;
            }
            if (GlobalValues.isLongPress)
            {
                GlobalValues.isLongPress = false;
                longPress.isOn = true;
            }
        }

    }
    public void yes()
    {
        MusicManager.musicManager.click();
        Application.Quit();
    }
    public void no()
    {
        MusicManager.musicManager.click();
        exitPanel.SetActive(false);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes whichever of the settings and tutorial panels are open; only when
            // neither is open does it show the exit confirmation.
            if (settingPanel.activeSelf || tutorialPanel.activeSelf)
            {
                if (settingPanel.activeSelf)
                {
                    settingPanel.SetActive(false);
                }
                if (tutorialPanel.activeSelf)
                {

                    tutorialPanel.SetActive(false);
                }
            }
            else
            {
                exitPanel.SetActive(true);
            }
        }
    }
    public void Play()
    {
        MusicManager.musicManager.click();
        SceneManager.LoadScene("List");
    }
    public void likeUs()
    {
        MusicManager.musicManager.click();
        Application.OpenURL(MostUsedMethod.Instance.getlikeUsLink());
    }
    public void rateUs()
    {
        MusicManager.musicManager.click();
        Application.OpenURL(MostUsedMethod.Instance.getRateUsLink());
    }

    public void shareUs()
    {
        MusicManager.musicManager.click();
        Sharing.sharing.ShareScreenshotWithText(icon);
    }
    public void setting()
    {
        settingPanel.SetActive(true);
    }
    /// <summary>
    /// Flips music and persists the new state as IsMusicOn 1 or 0, which userSetting reads on a
    /// later launch.
    /// </summary>
    public void musicFunction()
    {
        if (MusicManager.musicManager.isMusicOn)
        {
            MusicManager.musicManager.soundOff();
            MusicManager.musicManager.isMusicOn = false;
            PlayerPrefs.SetInt("IsMusicOn", 0);
        }
        else
        {
            MusicManager.musicManager.soundOn();
            MusicManager.musicManager.isMusicOn = true;
            PlayerPrefs.SetInt("IsMusicOn", 1);

        }
    }
    public void brushSelection()
    {
        if (GlobalValues.isLongPress)
        {
            GlobalValues.isLongPress = false;
            PlayerPrefs.SetInt("IsLongPress", 0);
        }
        else
        {
            GlobalValues.isLongPress = true;
            PlayerPrefs.SetInt("IsLongPress", 1);

        }
    }
    public void removeAds()
    {
        PlayerPrefs.SetInt("removeAds", 1);
        Ads_Script.current.HideBanner1();
        Ads_Script.current.HideBanner2();
    }
    public void userSetting()
    {
        if (PlayerPrefs.GetInt("IsLongPress", 0) == 1)
        {
            GlobalValues.isLongPress = false;
            longPress.isOn = true;
        }
        if (PlayerPrefs.GetInt("IsMusicOn", 0) == 1)
        {
            MusicManager.musicManager.isMusicOn = false;
            music.isOn = true;
        }
    }

    public void closeSettingPanel()
    {
        settingPanel.SetActive(false);
    }
    public void openTutorialPanel()
    {
        tutorialPanel.SetActive(true);
        videoPlayer.Play();
    }
    public void closeTutorialPanel()
    {
        tutorialPanel.SetActive(false);
        videoPlayer.Pause();
    }
    /// <summary>
    /// Reads each model's progress as an int and rewrites it as a float under the same key. For
    /// models with progress, the record under the model index is split into colon-separated
    /// entries; each becomes the count of '0' characters in its part after the dash, a dash, then
    /// that part, so a-0101:b-00 becomes 2-0101:2-00. Every entry must contain a dash, since
    /// entry[1] is read unguarded.
    /// </summary>
    public void saveOldProgress()
    {
        for (int i = 0; i < GlobalValues.totalModels; i++)
        {
           float progress =  PlayerPrefs.GetInt("p" + i.ToString(),0);
            PlayerPrefs.SetFloat("p"+i.ToString(), progress);
            if (progress > 0)
            {
                string record = PlayerPrefs.GetString(i.ToString(), "0");
                string[] entries = record.Split(':');
                record = null;
                for (int j = 0; j < entries.Length; j++)
                {
                    string[] entry = entries[j].Split('-');
                    int zeroCount = entry[1].Count(s => (s == '0'));
                    // record starts as null, which C# concatenates as an empty string.
                    record += zeroCount + "-" + entry[1] + ":";
                }
                // Strips the trailing colon; record is non-null here because Split always returns
                // at least one entry.
                record = record.Remove(record.Length - 1);
                PlayerPrefs.SetString(i.ToString(), record);
            }
        }
    }
}
