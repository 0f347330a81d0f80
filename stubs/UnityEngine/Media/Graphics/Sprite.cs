// Stand-in for Unity's UnityEngine.Sprite (outside code, not rebuilt): a texture made into a sprite by
// Sprite.Create.
namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>The texture the sprite is cut from (null for an empty sprite).</summary>
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            return sprite;
        }
    }
}
