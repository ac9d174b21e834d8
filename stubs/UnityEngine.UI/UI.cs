// Stand-in for UnityEngine.UI: Text, Image, Button (onClick, invoked as a press would), Slider and
// InputField (onValidateInput and the events that typing fires). Nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class InputField : Selectable
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        public class SubmitEvent : UnityEvent<string> { }

        public class OnChangeEvent : UnityEvent<string> { }

        public string text = "";
        public OnValidateInput onValidateInput;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        /// <summary>Types the characters one by one, as the keyboard would; a validator's '\0' drops one.</summary>
        public void Append(string input)
        {
            foreach (char typed in input)
            {
                char c = onValidateInput != null ? onValidateInput(text, text.Length, typed) : typed;
                if (c == '\0') continue;
                text += c;
                onValueChanged.Invoke(text);
            }
        }

        /// <summary>Ends the editing, as leaving the field does.</summary>
        public void EndEdit() => onEndEdit.Invoke(text);
    }
}
