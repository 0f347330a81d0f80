// Stand-in for Unity's UnityEngine.EventSystems.ExecuteEvents (outside code, not rebuilt): sends an event to the handlers on an object, as the input module does.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Sends events to the components of an object that implement a handler interface. Only
    /// enabled components on active objects receive them; an exception in a handler is logged
    /// and the other handlers still run.
    /// </summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } =
            (handler, data) => handler.OnPointerDown(ValidateEventData<PointerEventData>(data));

        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } =
            (handler, data) => handler.OnPointerUp(ValidateEventData<PointerEventData>(data));

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } =
            (handler, data) => handler.OnPointerClick(ValidateEventData<PointerEventData>(data));

        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get; } =
            (handler, data) => handler.OnInitializePotentialDrag(ValidateEventData<PointerEventData>(data));

        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } =
            (handler, data) => handler.OnBeginDrag(ValidateEventData<PointerEventData>(data));

        public static EventFunction<IDragHandler> dragHandler { get; } =
            (handler, data) => handler.OnDrag(ValidateEventData<PointerEventData>(data));

        public static EventFunction<IEndDragHandler> endDragHandler { get; } =
            (handler, data) => handler.OnEndDrag(ValidateEventData<PointerEventData>(data));

        /// <summary>
        /// Casts the data to the type a handler needs; throws if it is another kind.
        /// </summary>
        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            T result = data as T;
            if (result == null)
            {
                throw new ArgumentException(string.Format("Invalid type: {0} passed to event expecting {1}",
                    data == null ? "null" : data.GetType().Name, typeof(T).Name));
            }
            return result;
        }

        /// <summary>
        /// Calls the event on every component of target that implements T. Returns true if any
        /// component handled it.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
            where T : IEventSystemHandler
        {
            List<T> handlers = GetHandlers<T>(target);
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>
        /// True if the object has an enabled component implementing T.
        /// </summary>
        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            return GetHandlers<T>(go).Count > 0;
        }

        /// <summary>
        /// The object, from root up through its parents, that would handle T; null if none.
        /// </summary>
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (root == null)
            {
                return null;
            }
            for (Transform t = root.transform; t != null; t = t.parent)
            {
                if (CanHandleEvent<T>(t.gameObject))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static List<T> GetHandlers<T>(GameObject target) where T : IEventSystemHandler
        {
            List<T> handlers = new List<T>();
            if (target == null || !target.activeInHierarchy)
            {
                return handlers;
            }
            foreach (Component component in target.GetComponents<Component>())
            {
                if (component == null || !(component is T))
                {
                    continue;
                }
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                handlers.Add((T)(object)component);
            }
            return handlers;
        }
    }
}
