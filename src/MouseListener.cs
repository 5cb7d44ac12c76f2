using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// class call when mouse clicked
/// </summary>
public class MouseListener : MonoBehaviour
{
    private bool isButtonDown;

    private float time;

	/// <summary>
	/// In long-press mode, a press on a grey block arms the hold timer. It does not arm while the
	/// color panel is open.
	/// </summary>
	public void OnMouseDown()
	{
		if (GlobalValues.isLongPress)
		{
			if (this.gameObject.tag == "grey" && !GlobalValues.isColorPanelOpen)
			{
				this.isButtonDown = true;
			}
		}
	}

    /// <summary>
    /// occured when mouse hovered
    /// call the changecolor method when touch
    /// </summary>
    public void OnMouseOver()
    {
		if (this.isButtonDown)
		{
			time += Time.deltaTime;

			// OnMouseOver runs every frame the pointer stays on the collider, adding deltaTime.
			// After 0.3 s the brush shows and the block is colored once, because isButtonDown is
			// cleared.
			if (time >= 0.3f)
			{
				GlobalValues.brushImage.gameObject.GetComponent<Brush>().activeBrush();
                this.isButtonDown = false;
				this.changeColor();			
			}
		}
    }

    /// <summary>
    /// occured when mouse up after clicked
    /// </summary>
    public void OnMouseUp()
    {
		if (GlobalValues.isLongPress)
		{
			this.isButtonDown = false;

			time = 0;

			GlobalValues.brushImage.gameObject.GetComponent<Brush>().deActiveBrush();
		}

        if (this.gameObject.tag == "grey")
        {
			// A release colors the block only while the EventSystem has no selected object and the
			// color panel is closed.
			if (EventSystem.current.currentSelectedGameObject == null && !GlobalValues.isColorPanelOpen)
			{
				this.changeColor();
			}
        }
    }

	public void OnMouseEnter()
	{
		// Dragging across grey blocks paints each one entered, unless gesture unlock or the color
		// panel is active.
		if (this.gameObject.tag == "grey" && (!GlobalValues.isGestureUnlock && !GlobalValues.isColorPanelOpen))
		{
			this.changeColor();
		}
	}

    /// <summary>
    /// change the color of the clicked grey block
    /// after changing it automatic triggers complete method
    /// </summary>
    public void changeColor()
    {
        this.gameObject.GetComponent<MeshRenderer>().material = this.transform.parent.GetComponent<CheckSameColorCompletion>().getMaterial();
        // Retagging as "color" makes every "grey" check here skip this block from now on.
        this.gameObject.tag = "color";
        this.transform.parent.gameObject.SendMessage("complete");

        GlobalValues.effects.transform.position = this.transform.position;
        GlobalValues.effects.Play();
    }
}
