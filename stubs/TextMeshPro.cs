// Stand-in for TextMeshPro (TMPro): the text label and the input field that the scripts use.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }

    public class TMP_InputField : Component
    {
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        string value;

        /// <summary>Setting it, as typing does, invokes onValueChanged.</summary>
        public string text
        {
            get => value;
            set
            {
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
