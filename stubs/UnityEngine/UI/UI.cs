// Stand-in for Unity's UI (UnityEngine.UI), written from how src/ calls it: each element holds
// its values. A Text reports every change of its text, which is how the host shows the screen.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        /// <summary>Raised on every change of a Text's text (the host prints it).</summary>
        public static event Action<Text> Changed;
        string value = string.Empty;
        public string text
        {
            get => value;
            set
            {
                string v = value ?? string.Empty;
                if (v == this.value) return;
                this.value = v;
                Changed?.Invoke(this);
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        public string text = string.Empty;
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
    // src/ names this namespace and uses nothing from it.
    static class NamespaceMarker { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
