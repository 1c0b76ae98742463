/*
 * Stand-in for the engine's UI components (UnityEngine.UI): they hold what the scripts set, and
 * nothing is drawn.
 */
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        /// <summary>Half the font size a character, a rough width of the text's line.</summary>
        public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
    }

    public class Selectable : Behaviour
    {
        Graphic graphic;
        public Graphic targetGraphic { get { return graphic ?? GetComponent<Graphic>(); } set { graphic = value; } }
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        string content = "";
        public Text textComponent;
        public string text
        {
            get { return content; }
            set { content = value; if (textComponent != null) textComponent.text = value; }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition, verticalNormalizedPosition;
    }

    public class Mask : Behaviour { }
}
