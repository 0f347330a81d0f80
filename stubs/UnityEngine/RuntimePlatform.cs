// Stand-in for Unity's UnityEngine.RuntimePlatform (outside code, not rebuilt): the platforms, with Unity's values.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }
}
