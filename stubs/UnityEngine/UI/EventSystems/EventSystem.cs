// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (outside code, not rebuilt): only the current instance; pointer input is sent with ExecuteEvents.

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The scene's event system. The most recently enabled one is current.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        protected override void OnEnable()
        {
            base.OnEnable();
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
            base.OnDisable();
        }
    }
}
