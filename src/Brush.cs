using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The brush image of long-press mode: while it shows, gestures are locked and dragging paints.
/// </summary>
public class Brush : MonoBehaviour
{
    public void activeBrush()
    {
        GlobalValues.isGestureUnlock = false;
        GetComponent<Image>().enabled = true;
    }

    public void deActiveBrush()
    {
        GlobalValues.isGestureUnlock = true;
        GetComponent<Image>().enabled = false;
    }
}
