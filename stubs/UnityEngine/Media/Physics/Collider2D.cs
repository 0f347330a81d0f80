// Stand-in for Unity's UnityEngine.Collider2D and BoxCollider2D (outside code, not rebuilt): axis-aligned boxes
// in world space that the hidden "[Physics2D]" object tests for contacts.
namespace UnityEngine
{
    /// <summary>
    /// A 2D shape for physics. A trigger reports overlaps without stopping anything.
    /// </summary>
    public class Collider2D : Behaviour
    {
        [field: SerializeField]
        public bool isTrigger { get; set; }

        /// <summary>The shape's centre relative to its object, in local units.</summary>
        [field: SerializeField]
        public Vector2 offset { get; set; }

        /// <summary>The body the collider belongs to: on its object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        /// <summary>
        /// The world-space box of the shape; a plain collider is a point at its offset.
        /// </summary>
        internal virtual void GetWorldBox(out Vector2 min, out Vector2 max)
        {
            Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            min = new Vector2(c.x, c.y);
            max = min;
        }

        private void OnEnable()
        {
            PhysicsWorld2D.Ensure();
        }
    }

    /// <summary>
    /// A box of size (local units, scaled by the object's lossyScale) around offset. Rotation is
    /// ignored: the box stays axis-aligned.
    /// </summary>
    public sealed class BoxCollider2D : Collider2D
    {
        [field: SerializeField]
        public Vector2 size { get; set; } = Vector2.one;

        internal override void GetWorldBox(out Vector2 min, out Vector2 max)
        {
            Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            Vector3 scale = transform.lossyScale;
            float hw = Mathf.Abs(size.x * scale.x) * 0.5f;
            float hh = Mathf.Abs(size.y * scale.y) * 0.5f;
            min = new Vector2(c.x - hw, c.y - hh);
            max = new Vector2(c.x + hw, c.y + hh);
        }
    }
}
