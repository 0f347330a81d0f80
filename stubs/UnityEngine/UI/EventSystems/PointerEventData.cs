// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData (outside code, not rebuilt): the pointer's screen positions and state; the sender fills it in.

namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// Mouse buttons; a touch counts as Left.
        /// </summary>
        public enum InputButton
        {
            Left = 0,
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public InputButton button { get; set; }

        public bool dragging { get; set; }
    }
}
