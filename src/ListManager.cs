/*
 * Runs the list scene: back navigation, the Escape key, and a rating panel offered on the third
 * screen opening.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ListManager : MonoBehaviour
{
    public GameObject ratingPanel;

    private void Start()
    {
        // The panel appears only when the counter is exactly 3 and the player has not yet chosen
        // to rate.
        if (GlobalValues.numberofScreenOpen == 3 && PlayerPrefs.GetInt("remindLater", 0) == 0)
        {
            ratingPanel.SetActive(true);
        }
    }

    public void back()
    {
        MusicManager.musicManager.click();
        SceneManager.LoadScene("Home");
    }

    /// <summary>
    /// Hides the panel without saving anything, so it can appear again the next time the counter
    /// equals 3.
    /// </summary>
    public void noRating()
    {
        ratingPanel.SetActive(false);
    }

    public void yesRating()
    {
        Application.OpenURL(MostUsedMethod.Instance.getRateUsLink());
        ratingPanel.SetActive(false);

        // Setting remindLater to 1 stops this panel here and keeps the fireworks from being hidden
        // in UIManager.activeButtons.
        PlayerPrefs.SetInt("remindLater", 1);
    }

    private void Update()
    {
        // Escape closes an open rating panel first; only a second press returns Home, without the
        // click sound that back() plays.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ratingPanel.activeInHierarchy)
            {
                ratingPanel.SetActive(false);
            }
            else
            {
                SceneManager.LoadScene("Home");
            }
        }
    }
}
