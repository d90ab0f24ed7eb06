// Stand-in for the Unity engine's UI, TextMeshPro and rendering enums: the UI keeps its values and
// draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        SrcAlpha = 5,
        OneMinusSrcAlpha = 10
    }

    public enum CullMode
    {
        Off = 0
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text { get; set; }
        public Color color { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : Behaviour
    {
        public class SubmitEvent
        {
            List<System.Action<string>> m_listeners = new List<System.Action<string>>();

            public void AddListener(System.Action<string> _call)
            {
                m_listeners.Add(_call);
            }

            public void RemoveAllListeners()
            {
                m_listeners.Clear();
            }

            public void Invoke(string _text)
            {
                foreach (System.Action<string> call in m_listeners.ToArray())
                {
                    call(_text);
                }
            }
        }

        public string text { get; set; }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        /// <summary>
        /// Does nothing in this stub. In TextMeshPro it gives the field focus for typing.
        /// </summary>
        public void Select()
        {
        }
    }
}
