using UnityEngine;

/// <summary>
/// this class load the specific scene when the button is clicked
/// </summary>
public class LevelLoader : MonoBehaviour
{
    public void LoadLevel(string levelName)
    {
        // The name must match a scene included in the build settings.
        Application.LoadLevel(levelName);
    }
}
