// Stand-in for Unity's UnityEngine.Sprite (outside code, not rebuilt): a rectangle of a texture with a pivot,
// made by Sprite.Create.
namespace UnityEngine
{
    /// <summary>
    /// A rectangle of a texture drawn as a 2D image.
    /// </summary>
    public class Sprite : Object
    {
        /// <summary>The texture the sprite is cut from (null for an empty sprite).</summary>
        public Texture2D texture { get; private set; }

        /// <summary>The sprite's rectangle in the texture, in pixels.</summary>
        public Rect rect { get; private set; }

        /// <summary>The pivot in pixels from the rectangle's bottom-left corner.</summary>
        public Vector2 pivot { get; private set; }

        /// <summary>Texture pixels per world unit.</summary>
        public float pixelsPerUnit { get; private set; }

        /// <summary>
        /// Makes a sprite of a rectangle of the texture; pivot is normalised (0..1 of the rectangle).
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.pixelsPerUnit = pixelsPerUnit;
            return sprite;
        }
    }
}
