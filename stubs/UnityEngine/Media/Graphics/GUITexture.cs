// Stand-in for Unity's UnityEngine.GUITexture (outside code, not rebuilt): a flat screen image; keeps its
// texture and colour, draws nothing headless.
namespace UnityEngine
{
    /// <summary>
    /// A texture drawn flat on the screen.
    /// </summary>
    public class GUITexture : Behaviour
    {
        [field: SerializeField]
        public Texture texture { get; set; }

        [field: SerializeField]
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }
}
