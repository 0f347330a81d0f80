// Stand-in for Unity's UnityEngine.CanvasRenderer (outside code, not rebuilt): the component a UI graphic draws through; here it draws nothing.

namespace UnityEngine
{
    /// <summary>
    /// Carries a UI element's geometry to the canvas. Nothing is drawn headless, so it holds no
    /// state.
    /// </summary>
    public sealed class CanvasRenderer : Component
    {
    }
}
