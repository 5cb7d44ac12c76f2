using System.IO;
using UnityEngine;

/// <summary>
/// Shares a picture with the game's share text and link through the device's share sheet.
/// </summary>
public class Sharing : MonoBehaviour
{
    public static Sharing sharing;

    void Awake()
    {
        sharing = this;
    }

    public void ShareScreenshotWithText(Texture2D texture)
    {
        File.WriteAllBytes(Application.persistentDataPath + "/" + MostUsedMethod.Instance.screenShotName, texture.EncodeToPNG());
        MostUsedMethod.Instance.shareMethod();
    }
}
