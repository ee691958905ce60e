// Stand-in for the UnityEngine.UI module: Text, Image, Button, InputField, ScrollRect, Slider and the layout groups
// as data holders with consistent values (no drawing, no layout engine).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public Material material { get; set; } = new Material { name = "Default UI Material" };

        public RectTransform rectTransform => transform as RectTransform;

        /// <summary>
        /// Null here; Unity returns a white texture.
        /// </summary>
        public virtual Texture mainTexture => null;

        public virtual void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        public float fillAmount { get; set; } = 1f;

        /// <summary>
        /// A null sprite gives null here; Unity falls back to the material's texture or white.
        /// </summary>
        public override Texture mainTexture => sprite == null ? null : sprite.texture;

        public override void SetNativeSize()
        {
            // Uses the whole texture size; Unity uses the sprite rect over pixels per unit.
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        private Image _image;

        public Image image
        {
            get => _image != null ? _image : _image = GetComponent<Image>();
            set => _image = value;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool vertical { get; set; } = true;
        public float verticalNormalizedPosition { get; set; } = 1f;
    }

    public class Slider : Selectable
    {
        public float maxValue { get; set; } = 1f;
        public float value { get; set; }
    }

    public abstract class LayoutGroup : MonoBehaviour { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
