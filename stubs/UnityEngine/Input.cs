// Stand-in for Unity's UnityEngine.Input (outside code, not rebuilt): key and mouse state that the host sets between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keyboard and mouse state. The host presses and releases keys with SetKey / SetMouseButton; a press
    /// or release is seen by GetKeyDown / GetKeyUp until the end of the frame, when the frame loop calls
    /// EndFrame.
    /// </summary>
    public static class Input
    {
        private static readonly object s_Lock = new object();
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Released = new HashSet<KeyCode>();
        private static Vector3 s_MousePosition;

        /// <summary>True while the key is held down.</summary>
        public static bool GetKey(KeyCode key)
        {
            lock (s_Lock)
            {
                return s_Held.Contains(key);
            }
        }

        /// <summary>True during the frame the key was pressed.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            lock (s_Lock)
            {
                return s_Pressed.Contains(key);
            }
        }

        /// <summary>True during the frame the key was released.</summary>
        public static bool GetKeyUp(KeyCode key)
        {
            lock (s_Lock)
            {
                return s_Released.Contains(key);
            }
        }

        /// <summary>True while mouse button 0 (left), 1 (right) or 2 (middle) is held down.</summary>
        public static bool GetMouseButton(int button)
        {
            return GetKey(MouseKey(button));
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(MouseKey(button));
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(MouseKey(button));
        }

        /// <summary>The mouse position in screen pixels (z is 0).</summary>
        public static Vector3 mousePosition
        {
            get
            {
                lock (s_Lock)
                {
                    return s_MousePosition;
                }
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
                else if (!down && s_Held.Remove(key))
                {
                    s_Released.Add(key);
                }
            }
        }

        /// <summary>Host: presses or releases mouse button 0, 1 or 2.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            SetKey(MouseKey(button), down);
        }

        /// <summary>Host: moves the mouse to a screen position in pixels.</summary>
        public static void SetMousePosition(Vector3 position)
        {
            lock (s_Lock)
            {
                s_MousePosition = new Vector3(position.x, position.y, 0f);
            }
        }

        /// <summary>Frame loop: ends the frame, so this frame's presses and releases are no longer "down"/"up".</summary>
        public static void EndFrame()
        {
            lock (s_Lock)
            {
                s_Pressed.Clear();
                s_Released.Clear();
            }
        }

        private static KeyCode MouseKey(int button)
        {
            if (button < 0 || button > 6)
            {
                throw new System.ArgumentException("Invalid mouse button index.", nameof(button));
            }
            return KeyCode.Mouse0 + button;
        }
    }
}
