// Stand-in for the UnityEngine.UI components that the game's scripts use; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;

        // Clamped to the slider's range, 0 to 1, as Unity's Slider clamps it.
        public float value { get => current; set => current = Math.Clamp(value, 0f, 1f); }
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
