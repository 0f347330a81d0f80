// Stand-in for Unity's UnityEngine.SleepTimeout (outside code, not rebuilt): the special values of Screen.sleepTimeout.
namespace UnityEngine
{
    public sealed class SleepTimeout
    {
        public const int SystemSetting = -2;
    }
}
