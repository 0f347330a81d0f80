// Stand-in for Unity's UnityEngine.Time (outside code, not rebuilt): the clock of the frame loop in Host.
namespace UnityEngine
{
    public static class Time
    {
        static float m_DeltaTime;
        internal static bool inFixedStep;

        /// <summary>
        /// The scaled time of this frame; inside FixedUpdate the fixed step, as in Unity.
        /// </summary>
        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : m_DeltaTime; }
            internal set { m_DeltaTime = value; }
        }

        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            m_DeltaTime = 0f;
            unscaledDeltaTime = 0f;
            time = 0f;
            unscaledTime = 0f;
            fixedTime = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
