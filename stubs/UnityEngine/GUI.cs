// Stand-in for Unity's UnityEngine.GUI (outside code, not rebuilt): immediate-mode GUI with no screen and no IMGUI events, so nothing is ever clicked.
namespace UnityEngine
{
    /// <summary>Unity's immediate-mode GUI. Headless there are no GUI events, so a button is never clicked.</summary>
    public class GUI
    {
        /// <summary>Draws a button; true when it was clicked this event, which never happens headless.</summary>
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }
}
