// Stand-in for Unity's UnityEngine.Screen (outside code, not rebuilt): a portrait 1080 x 1920 screen.
namespace UnityEngine
{
    public static class Screen
    {
        private static int s_Width = 1080;
        private static int s_Height = 1920;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        /// <summary>Seconds of no input before the screen dims; see SleepTimeout for the special values.</summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
