// Stand-in for Unity's UnityEngine.Rigidbody2D and RigidbodyType2D (outside code, not rebuilt): a 2D
// body that the hidden "[Physics2D]" object moves by its velocity and gravity on each fixed step.
namespace UnityEngine
{
    /// <summary>
    /// A 2D body. A dynamic one falls with Physics2D.gravity * gravityScale, moves by its velocity
    /// and stops on solid boxes; a kinematic one only moves by its velocity; a static one stays.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        Vector2 m_Velocity;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; PhysicsWorld2D.Ensure(); }
        }

        [field: SerializeField]
        public float gravityScale { get; set; } = 1f;

        [field: SerializeField]
        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;

        /// <summary>When off, the body and its colliders take no part in physics.</summary>
        [field: SerializeField]
        public bool simulated { get; set; } = true;

        /// <summary>
        /// Applies gravity and moves the transform; returns how far it moved.
        /// </summary>
        internal Vector2 Integrate(float dt)
        {
            Vector2 delta = Vector2.zero;
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                m_Velocity += Physics2D.gravity * gravityScale * dt;
                delta = m_Velocity * dt;
            }
            else if (bodyType == RigidbodyType2D.Kinematic)
            {
                delta = m_Velocity * dt;
            }
            if (delta != Vector2.zero) transform.position += new Vector3(delta.x, delta.y, 0f);
            return delta;
        }

        private void Awake()
        {
            PhysicsWorld2D.Ensure();
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }
}
