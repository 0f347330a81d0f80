// Stand-in for Unity's UnityEngine.GUITexture (outside code, not rebuilt): a flat screen image that
// draws nothing headless.
namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
    }
}
