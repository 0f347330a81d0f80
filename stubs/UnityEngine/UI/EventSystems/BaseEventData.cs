// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData (outside code, not rebuilt): the data passed with an event.

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
