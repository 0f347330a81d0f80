// Stand-in for Unity's UnityEngine.UI.InputField (outside code, not rebuilt): keeps its text; onValueChanged fires when it changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A text box the user types into.
    /// </summary>
    public class InputField : Selectable
    {
        /// <summary>
        /// The event a change of text invokes with the new text.
        /// </summary>
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        /// <summary>
        /// The event the end of editing invokes with the text.
        /// </summary>
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        protected InputField()
        {
        }

        /// <summary>
        /// The text; setting a different one invokes onValueChanged. Null is kept as empty.
        /// </summary>
        public string text
        {
            get { return m_Text ?? ""; }
            set
            {
                string newText = value ?? "";
                if (newText == (m_Text ?? ""))
                {
                    return;
                }
                m_Text = newText;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>
        /// Invoked by whoever ends the editing (the host), with the text.
        /// </summary>
        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }
    }
}
