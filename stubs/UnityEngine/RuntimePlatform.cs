// Stand-in for Unity's UnityEngine.RuntimePlatform (outside code, not rebuilt): the platforms, with Unity's values.
namespace UnityEngine
{
    /// <summary>The platform a game runs on.</summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }
}
