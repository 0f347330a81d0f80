// Stand-in for Unity's UnityEngine.Input (outside code, not rebuilt): key state that the host sets between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The host presses and releases keys with SetKey; a press is seen by GetKeyDown until the end of
    /// the frame, when the frame loop calls EndFrame.
    /// </summary>
    public static class Input
    {
        private static readonly object s_Lock = new object();
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            lock (s_Lock)
            {
                return s_Held.Contains(key);
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (s_Lock)
            {
                return s_Pressed.Contains(key);
            }
        }

        /// <summary>Host: presses (down = true) or releases a key. Repeating the current state changes nothing.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            lock (s_Lock)
            {
                if (down && s_Held.Add(key))
                {
                    s_Pressed.Add(key);
                }
                else if (!down)
                {
                    s_Held.Remove(key);
                }
            }
        }

        /// <summary>Frame loop: ends the frame, so this frame's presses are no longer "down".</summary>
        public static void EndFrame()
        {
            lock (s_Lock)
            {
                s_Pressed.Clear();
            }
        }
    }
}
