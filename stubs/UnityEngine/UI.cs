// Stand-in for the UnityEngine.UI module: Text, Image, Button, InputField, ScrollRect, Slider and the layout groups
// as data holders with consistent values (no drawing, no layout engine). A change of what the screen shows
// (text, sprite, colour) counts as a scene change for the host's settling.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        private Color _color = Color.white;

        public Color color
        {
            get => _color;
            set
            {
                if (_color != value) Host.Changed();
                _color = value;
            }
        }

        public Material material { get; set; } = new Material { name = "Default UI Material" };

        public RectTransform rectTransform => transform as RectTransform;

        public virtual Texture mainTexture => null;

        public virtual void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        private Sprite _sprite;

        public Sprite sprite
        {
            get => _sprite;
            set
            {
                if (_sprite != value) Host.Changed();
                _sprite = value;
            }
        }

        public float fillAmount { get; set; } = 1f;

        public override Texture mainTexture => sprite == null ? null : sprite.texture;

        public override void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        }
    }

    public class Text : MaskableGraphic
    {
        private string _text = "";

        public string text
        {
            get => _text;
            set
            {
                if (_text != value) Host.Changed();
                _text = value;
            }
        }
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
        private string _text = "";

        public string text
        {
            get => _text;
            set
            {
                if (_text != value) Host.Changed();
                _text = value;
            }
        }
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
