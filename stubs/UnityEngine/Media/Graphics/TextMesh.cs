// Stand-in for Unity's UnityEngine.TextMesh (outside code, not rebuilt): 3D text; keeps its text and colour,
// draws nothing headless.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [field: SerializeField]
        public string text { get; set; } = "";

        [field: SerializeField]
        public Color color { get; set; } = Color.white;
    }
}
