using UnityEngine;

/// <summary>
/// this class triggers a web link in the browser
/// </summary>
public class OpenBrowser : MonoBehaviour 
{
	public void OpenHTML (string url) 
	{
		// The url is passed on unchanged, so store or app schemes open whichever app handles them.
		Application.OpenURL (url);
	}
}
