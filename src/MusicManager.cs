/*
 * Keeps one audio object alive across scenes and publishes it in the static musicManager, through
 * which other scripts play click sounds.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager musicManager;

    /// <summary>
    /// Gates click() and errorClick() only; muting is separate and handled by soundOff and soundOn.
    /// </summary>
    public bool isMusicOn;

    public AudioSource backgroundSource;
    public AudioSource clickSource;
    public AudioSource errorSource;

    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);

        musicManager = this;
    }

    /// <summary>
    /// Mutes only the background and click sources; errorSource stays audible whenever isMusicOn is
    /// true.
    /// </summary>
    public void soundOff()
    {
        this.backgroundSource.mute = true;
        this.clickSource.mute = true;
    }

    public void soundOn()
    {
        this.backgroundSource.mute = false;
        this.clickSource.mute = false;
    }

    public void click()
    {
        if (isMusicOn)
        {
            this.clickSource.Play();
        }
    }

    public void errorClick()
    {
        if (isMusicOn)
        {
            this.errorSource.Play();
        }
    }
}
