// Stand-in for Unity's UnityEngine.Screen (outside code, not rebuilt): a portrait 1080 x 1920 screen that the host may resize.
namespace UnityEngine
{
    /// <summary>The display: 1080 x 1920 pixels, portrait, until SetResolution changes it.</summary>
    public static class Screen
    {
        private static int s_Width = 1080;
        private static int s_Height = 1920;

        /// <summary>Width in pixels.</summary>
        public static int width
        {
            get { return s_Width; }
        }

        /// <summary>Height in pixels.</summary>
        public static int height
        {
            get { return s_Height; }
        }

        /// <summary>Seconds of no input before the screen dims; see SleepTimeout for the special values.</summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// <summary>Sets the screen size in pixels.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
        }
    }
}
