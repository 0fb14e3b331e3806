// Stand-in for Unity's UnityEngine.UI: graphics and controls that hold their state; no rendering or layout.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public bool raycastTarget { get; set; } = true;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = System.Math.Clamp(value, 0f, 1f); }
        /// <summary>
        /// Does nothing here, unlike Unity, which resizes the image's rectangle to the sprite's
        /// pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        string t = "";
        public string text { get => t; set => t = value ?? ""; }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow { }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }

    public class GraphicRaycaster : UIBehaviour { }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        float v;
        /// <summary>
        /// Changing the bounds here leaves the stored value unclamped, unlike Unity, which clamps
        /// it again.
        /// </summary>
        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        public float value { get => v; set => v = System.Math.Clamp(value, minValue, maxValue); }
    }

    public class InputField : Selectable
    {
        string t = "";
        public string text { get => t; set => t = value ?? ""; }
    }

    public class Toggle : Selectable { }
    public class Scrollbar : Selectable { }
    public class Dropdown : Selectable { }
    public class ScrollRect : UIBehaviour { }
}
