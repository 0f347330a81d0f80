// Stand-in for Unity's UnityEngine.UI.Text (outside code, not rebuilt): keeps its string; nothing rendered.

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        protected Text()
        {
        }

        /// <summary>
        /// The string shown; null is kept as an empty string.
        /// </summary>
        public virtual string text
        {
            get { return m_Text ?? ""; }
            set { m_Text = value ?? ""; }
        }
    }
}
