// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData (outside code, not rebuilt): the data passed with an event.

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Data sent with an event; a handler may mark it used.
    /// </summary>
    public class BaseEventData
    {
        private readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }

        /// <summary>
        /// True once a handler has called Use.
        /// </summary>
        public bool used { get; private set; }

        public void Use()
        {
            used = true;
        }

        public void Reset()
        {
            used = false;
        }
    }
}
