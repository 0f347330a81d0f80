// Stand-in for Unity's UnityEngine.Renderer (outside code, not rebuilt): nothing is drawn headless.
namespace UnityEngine
{
    public class Renderer : Component
    {
    }
}
