// Stand-in for Unity's UnityEngine.Component and Behaviour (outside code, not rebuilt): the link to the
// object, component look-ups, messages and the enabled flag that drives OnEnable/OnDisable.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        // Lifecycle state the frame loop keeps: Awake sent, Start sent, OnEnable sent without OnDisable.
        internal bool awoken, started, enableSent;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_GameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        /// <summary>
        /// Turning a behaviour on or off on an active object sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!ReferenceEquals(m_GameObject, null) && m_GameObject.inScene && m_GameObject.activeInHierarchy && !destroyed)
                {
                    Host.SetEnabledState(this, value);
                }
            }
        }

        internal void SetEnabledQuietly(bool value)
        {
            m_Enabled = value;
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !ReferenceEquals(m_GameObject, null) && m_GameObject.activeInHierarchy; }
        }
    }
}
