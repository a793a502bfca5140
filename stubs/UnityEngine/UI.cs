// Stand-in for Unity's UnityEngine.UI (Graphic, Text, Image, Slider, Toggle, Button): plain data, written from the game's callers.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Something drawn on the canvas; here only its colour.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
    }

    /// <summary>
    /// A slider: value is kept within minValue..maxValue, and a change raises onValueChanged.
    /// </summary>
    public class Slider : MonoBehaviour
    {
        public float minValue;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        private float _value;

        public float value
        {
            get { return _value; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == _value)
                {
                    return;
                }
                _value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }

        public class SliderEvent : UnityEvent<float>
        {
        }
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool _isOn;

        /// <summary>A change raises onValueChanged, which the scene wires.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>Raised by a click; the scene wires it.</summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
