// Stand-in for Unity's UI (UnityEngine.UI): the components hold the values a screen shows;
// nothing is drawn. Buttons and toggles are pressed by the host.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour { }

    public class Graphic : UIBehaviour
    {
        public RectTransform rectTransform => transform as RectTransform;
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
    }

    public class MaskableGraphic : Graphic { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        /// <summary>
        /// Unlike Unity, which keeps the override apart and shows it in place of sprite, this stub
        /// writes it into sprite.
        /// </summary>
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public float fillAmount = 1;
        public Type type;
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic { public Texture texture; }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>Host: a click, as a touch on the button would give.</summary>
        public void Press() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        public ToggleGroup group;
        bool _isOn;
        public bool isOn
        {
            get => _isOn;
            // allowSwitchOff is not consulted, so turning off the group's last toggle that is on
            // works; Unity turns it back on when the group disallows switching off.
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (value && group != null) group.NotifyToggleOn(this);
                if (graphic != null) graphic.enabled = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        /// <summary>A toggle of the group turned on: the group's other active toggles turn off.</summary>
        public void NotifyToggleOn(Toggle on)
        {
            foreach (var t in FindObjectsOfType<Toggle>()) if (t != on && t.group == this) t.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        public bool wholeNumbers;
        float _value;
        public float value
        {
            get => _value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
        public float normalizedValue => maxValue == minValue ? 0 : (value - minValue) / (maxValue - minValue);
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public Text textComponent;
        string _text = "";
        public string text
        {
            get => _text;
            set { _text = value ?? ""; if (textComponent != null) textComponent.text = _text; }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        /// <summary>
        /// These are separate fields, so setting one doesn't change the others as Unity's
        /// properties do.
        /// </summary>
        public Vector2 normalizedPosition;
        public float verticalNormalizedPosition, horizontalNormalizedPosition;
    }

    /// <summary>
    /// Empty here, so nothing lays out, resizes, clips or shades children as Unity's do.
    /// </summary>
    public class GridLayoutGroup : UIBehaviour { }
    public class VerticalLayoutGroup : UIBehaviour { }
    public class HorizontalLayoutGroup : UIBehaviour { }
    public class ContentSizeFitter : UIBehaviour { }
    public class Mask : UIBehaviour { }
    public class Outline : UIBehaviour { }
    public class Shadow : UIBehaviour { }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { public int sortingOrder; public RenderMode renderMode; public Camera worldCamera; }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class CanvasGroup : Behaviour { public float alpha = 1; public bool interactable = true, blocksRaycasts = true; }
}
