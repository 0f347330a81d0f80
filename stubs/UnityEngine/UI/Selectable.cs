// Stand-in for Unity's UnityEngine.UI.Selectable (outside code, not rebuilt): the interactable state of a control, including the CanvasGroups above it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        protected Selectable()
        {
        }

        /// <summary>
        /// The control's own switch; see IsInteractable for the effective state.
        /// </summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>
        /// True when the control is interactable and no enabled CanvasGroup above it (up to one
        /// that ignores parent groups) has interactable false.
        /// </summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        stop = true;
                    }
                }
                if (stop)
                {
                    break;
                }
            }
            return true;
        }
    }
}
