// Stand-in for Unity's UnityEngine.CanvasGroup (outside code, not rebuilt): alpha, interactable and blocksRaycasts for a whole branch; Selectables below it read interactable.

namespace UnityEngine
{
    /// <summary>
    /// Settings shared by everything under its object. A Selectable below an enabled group with
    /// interactable false is not interactable, up to a group with ignoreParentGroups.
    /// </summary>
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;
        [SerializeField] private bool m_IgnoreParentGroups;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = value; }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }

        public bool ignoreParentGroups
        {
            get { return m_IgnoreParentGroups; }
            set { m_IgnoreParentGroups = value; }
        }
    }
}
