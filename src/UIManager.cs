/*
 * Runs the finished-picture screen: it sets a random background colour, handles Escape, back and
 * home with an interstitial ad, and captures the screen to share or save. The capture hides the
 * buttons and whitens the background, waits for the end of the frame, reads the whole screen into
 * texture, restores the UI, and then shares (0) or saves to the gallery (1). currentColor is kept
 * so the background can be restored after the white capture.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using GoogleMobileAds.Api;

public class UIManager : AdsCalling
{
    public GameObject fireCrackers;
    public GameObject shareButton;
    public GameObject downloadButton;
    public GameObject backButton;
    public GameObject homeButton;

    public GameManager gameManager;

    private Color currentColor;

    private Texture2D texture;

    private Rect rect;

    private int imageSizeLimit = 256;

    private void Start()
    {
        rect = new Rect(0, 0, Screen.width, Screen.height);

        // Sized once to the screen in RGB24 with no mipmaps; ReadPixels later fills it from the
        // same rect.
        texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);

        // The integer Range excludes its maximum, so the index runs from 0 to Count-1; x, y and z
        // are used as red, green and blue.
        int colorIndex = UnityEngine.Random.Range(0, GlobalValues.colors.Count);

        currentColor = new Color(GlobalValues.colors[colorIndex].x, GlobalValues.colors[colorIndex].y, GlobalValues.colors[colorIndex].z);

        Camera.main.backgroundColor = currentColor;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // An open palette is closed first; otherwise an interstitial is requested before
            // leaving or resetting.
            if(gameManager.colorPallete.activeInHierarchy)
            {
                gameManager.done();
            }
            else
            {
               googleInterstitialAds();

               if (gameManager.resumePanel.activeInHierarchy)
               {
                   gameManager.resumePanel.SetActive(false);
                   SceneManager.LoadScene("List");
               }
               else
               {
                   gameManager.setValues();
               }
            }
        }
    }

    public void back()    //to set the value for loading the same scene for different model i.e. same grid count
    {
        MusicManager.musicManager.click();
        googleInterstitialAds();

        gameManager.setValues();
    }

    public void home()    //to set the value for loading the same scene for different model i.e. same grid count
    {
        MusicManager.musicManager.click();
        googleInterstitialAds();

        // SendMessage reaches every component on this GameObject that has a setValues method.
        gameObject.SendMessage("setValues");
    }

    //Method To Disapper UI while taking the Screeenshot .
    public void disapperUIbeforeScreenshot()
    {
        shareButton.SetActive(false);
        downloadButton.SetActive(false);
        backButton.SetActive(false);
        homeButton.SetActive(false);
        fireCrackers.SetActive(false);

        Camera.main.backgroundColor = Color.white;
    }

    //Method To Appear UI before the ihare method is called or after the screenshot is taken for sharing.
    public void apperUIAfterScreenshot()
    {
        shareButton.SetActive(true);
        downloadButton.SetActive(true);
        backButton.SetActive(true);
        homeButton.SetActive(true);
        fireCrackers.SetActive(true);

        Camera.main.backgroundColor = currentColor;
    }

    public void share()
    {
        disapperUIbeforeScreenshot();
        // Argument 0 makes the coroutine share the image; downloadImageToGallery passes 1 to save
        // it instead.
        StartCoroutine("saveCustomizeScreenshot", 0);
    }

    public void activeButtons()
    {
        apperUIAfterScreenshot();

        // With no rating choice saved, the fireworks stay hidden until noRating or yesRating turns
        // them back on.
        if (PlayerPrefs.GetInt("remindLater", 0) == 0)
        {
            fireCrackers.SetActive(false);
        }
    }

    public void noRating()
    {
        fireCrackers.SetActive(true);
    }

    public void yesRating()
    {
        Application.OpenURL(MostUsedMethod.Instance.getRateUsLink());
        fireCrackers.SetActive(true);

        PlayerPrefs.SetInt("remindLater", 1);
    }

    public void downloadImageToGallery()
    {
        disapperUIbeforeScreenshot();
        StartCoroutine("saveCustomizeScreenshot", 1);
    }

    private IEnumerator saveCustomizeScreenshot(int identifer)
    {
        // Waiting for the end of the frame lets the hidden buttons and white background render
        // before the pixels are read.
        yield return new WaitForEndOfFrame();

        // Copies the whole screen into the texture at (0,0); Apply then uploads the pixels so
        // sharing and saving see them.
        texture.ReadPixels(rect, 0, 0);

        texture.Apply();

        apperUIAfterScreenshot();

        if (identifer == 0)
        {
            Sharing.sharing.ShareScreenshotWithText(texture);
        }
        else if (identifer == 1)
        {
            // The file name is "Beauty3D_" plus a year-month-day_hour-minute-second timestamp; the
            // toast appears only when permission is Granted.
            if (NativeGallery.SaveImageToGallery(texture, "Beauty 3D Color by Number", "Beauty3D_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png", null) == NativeGallery.Permission.Granted)
            {
                Toast.current.Show("Saved to Gallery", 1.2f);
            }
        }
    }
}
