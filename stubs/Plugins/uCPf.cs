// Stand-in of the uCPf colour picker plug-in: only what the game calls.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace uCPf
{
    public class ColorPicker : MonoBehaviour
    {
        public UnityEvent<Color> onValueChanged = new UnityEvent<Color>();
        Color current;

        public Color color
        {
            get { return current; }
            set
            {
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void Show(Color color)
        {
            gameObject.SetActive(true);
            this.color = color;
        }
    }

    public class GradationUI : MonoBehaviour
    {
        public Color[] colors = { Color.white, Color.white, Color.white, Color.white };

        // No gradient renderer: the Image shows the mean of the corner colours.
        public void UpdateColors()
        {
            Image image = GetComponent<Image>();
            if (image == null)
            {
                return;
            }
            float r = 0, g = 0, b = 0, a = 0;
            foreach (Color c in colors)
            {
                r += c.r;
                g += c.g;
                b += c.b;
                a += c.a;
            }
            int n = colors.Length;
            image.color = new Color(r / n, g / n, b / n, a / n);
        }
    }
}
