using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// a small ui element that contains a warning or notificarion
/// </summary>
public class Toast : MonoBehaviour
{
    public static Toast current;
    Text toast_Text;
    CanvasGroup _canvasGroup;

    void Awake()
    {
        // The last instance to wake becomes current. It starts invisible through alpha 0 while
        // staying active.
        current = this;
        _canvasGroup = GetComponent<CanvasGroup>();
        toast_Text = GetComponentInChildren<Text>();

        _canvasGroup.alpha = 0;
    }

    /// <summary>
    /// function to display the toast with a default duration  of 1.5 sec
    /// </summary>
    /// <param name="message"> string to be displayed</param>
    /// <param name="hideDelay"> duration after which it should hide</param>
    public void Show(string message, float hideDelay = 1.5f)
    {
        toast_Text.text = message;
        _canvasGroup.alpha = 1;
        // A second Show within the delay cancels the first call's Hide, so each message keeps its
        // own delay.
        CancelInvoke("Hide");
        Invoke("Hide", hideDelay);
    }

    // fucntion to hide the toast
    void Hide()
    {
        _canvasGroup.alpha = 0;
    }
}
