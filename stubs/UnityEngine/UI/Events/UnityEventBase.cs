// Stand-in for Unity's UnityEngine.Events.UnityEventBase (outside code, not rebuilt): keeps the runtime listeners in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Base of every UnityEvent: the list of listeners added in code. The list is not serialized,
    /// so a cloned object starts with no listeners, as in Unity.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private List<Delegate> m_Calls;

        private List<Delegate> Calls
        {
            get { return m_Calls ?? (m_Calls = new List<Delegate>()); }
        }

        public void RemoveAllListeners()
        {
            Calls.Clear();
        }

        /// <summary>
        /// Adds a listener at the end; null is ignored.
        /// </summary>
        protected void AddCall(Delegate call)
        {
            if (call != null)
            {
                Calls.Add(call);
            }
        }

        /// <summary>
        /// The listeners as they are when an Invoke starts; listeners added or removed by a
        /// listener take effect from the next Invoke.
        /// </summary>
        protected Delegate[] GetCalls()
        {
            return Calls.ToArray();
        }
    }
}
