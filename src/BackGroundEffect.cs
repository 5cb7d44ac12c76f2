using System.Collections;
using UnityEngine;
using uCPf;

/// <summary>
/// this class helps in changing the color of the background gradually over time
/// </summary>
[RequireComponent(typeof(GradationUI))]
public class BackGroundEffect : MonoBehaviour
{
    GradationUI gradationUI;

    void Start()
    {
        gradationUI = GetComponent<GradationUI>();

        StartCoroutine(ColorChanger());
    }

    IEnumerator ColorChanger()
    {
        // Loops for the object's lifetime, fading one vertex at a time over about 5 seconds plus
        // one frame.
        while (true)
        {
            // Select the vertex to be changed 
            int vertex = UnityEngine.Random.Range(0, 3);
            // Get the current color
            Color fromColor = gradationUI.colors[vertex];
            // Get the end color
            Color toColor = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);

            float lerpTime = 0;
            // Lerp clamps t at 1, so after 5 s the color equals toColor and the loop ends. For
            // example, at 2.5 s, t is 0.5.
            while (gradationUI.colors[vertex] != toColor)
            {
                // Interpolates the color gradually
                gradationUI.colors[vertex] = Color.Lerp(fromColor, toColor, lerpTime / 5);
                // Increase the lerpTime with time
                lerpTime += Time.deltaTime;
                // Updates the colors
                gradationUI.UpdateColors();
                yield return null;
            }
            yield return null;
        }
    }
}
