// Stand-in for Unity's UnityEngine.GUI (outside code, not rebuilt): immediate-mode GUI with no screen and no IMGUI events, so nothing is ever clicked.
namespace UnityEngine
{
    public class GUI
    {
        /// <summary>Draws a button; true when it was clicked this event, which never happens headless.</summary>
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }
}
