// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData (outside code, not rebuilt): the pointer's screen positions and state; the sender fills it in.

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// A pointer (mouse or touch) event: where it is, how far it moved since the last event,
    /// where it was pressed, and which objects it pressed or drags.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// Mouse buttons; a touch counts as Left.
        /// </summary>
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2,
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        /// <summary>Current screen position.</summary>
        public Vector2 position { get; set; }

        /// <summary>Screen movement since the previous event.</summary>
        public Vector2 delta { get; set; }

        /// <summary>Screen position where the press began.</summary>
        public Vector2 pressPosition { get; set; }

        public InputButton button { get; set; }

        /// <summary>The object that received the press.</summary>
        public GameObject pointerPress { get; set; }

        /// <summary>The object being dragged.</summary>
        public GameObject pointerDrag { get; set; }

        /// <summary>True while a drag is going on.</summary>
        public bool dragging { get; set; }

        /// <summary>Number of clicks in a row.</summary>
        public int clickCount { get; set; }
    }
}
