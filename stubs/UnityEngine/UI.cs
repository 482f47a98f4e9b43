// Stand-in for the Unity engine: the UI components (UnityEngine.UI). They hold their values; nothing
// is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Slider : Behaviour
    {
        float current;
        float max = 1f;

        /// <summary>
        /// Setting minValue here does not re-clamp value, whereas Unity's Slider clamps the current
        /// value into the new range.
        /// </summary>
        public float minValue { get; set; }

        public float maxValue { get { return max; } set { max = value; this.value = current; } }

        /// <summary>Clamped to minValue..maxValue.</summary>
        public float value
        {
            get { return current; }
            set { current = value < minValue ? minValue : value > max ? max : value; }
        }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) { listeners += call; }

        public void Invoke() { listeners?.Invoke(); }
    }
}
