// Stand-in for Unity's UnityEngine.Physics2D (outside code, not rebuilt): the 2D gravity the hidden
// "[Physics2D]" object applies.
namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>World units per second squared (Unity's default is (0, -9.81)).</summary>
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
    }
}
