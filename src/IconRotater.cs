using UnityEngine;

/// <summary>
/// this class rotates a object on a given speed
/// </summary>
public class IconRotater : MonoBehaviour
{
    void Update()
    {
        // Turns 0.2 degrees per frame, so the speed follows frame rate: 12 degrees a second at 60
        // fps.
        transform.Rotate(0f, 0f, 0.2f);
    }
}
