// Stand-in of the iTween plug-in: only what the game calls.
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool rotate;
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        begin(target, false, target.transform.position, position, time);
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        begin(target, true, target.transform.eulerAngles, rotation, time);
    }

    static void begin(GameObject target, bool rotate, Vector3 from, Vector3 to, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.from = from;
        tween.to = to;
        tween.time = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0 ? elapsed / time : 1;
        // This stub steps linearly, whereas iTween eases MoveTo and RotateTo by default.
        Vector3 value = t >= 1 ? to : Vector3.Lerp(from, to, t);
        if (rotate)
        {
            transform.eulerAngles = value;
        }
        else
        {
            transform.position = value;
        }
        if (t >= 1)
        {
            Destroy(this);
        }
    }
}
