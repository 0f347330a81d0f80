// Stand-in for Unity's UnityEngine.Rigidbody2D, RigidbodyType2D and ForceMode2D (outside code, not rebuilt): a
// 2D body that the hidden "[Physics2D]" object moves by its velocity and gravity on each fixed step.
namespace UnityEngine
{
    /// <summary>
    /// A 2D body. A dynamic one falls with Physics2D.gravity * gravityScale, moves by its velocity
    /// and stops on solid boxes; a kinematic one only moves by its velocity; a static one stays.
    /// </summary>
    public sealed class Rigidbody2D : Component
    {
        Vector2 m_Velocity;
        Vector2 m_Force;
        Vector2? m_MoveTarget;

        /// <summary>World units per second.</summary>
        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; PhysicsWorld2D.Ensure(); }
        }

        /// <summary>How much of Physics2D.gravity pulls the body.</summary>
        [field: SerializeField]
        public float gravityScale { get; set; } = 1f;

        [field: SerializeField]
        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        /// <summary>When off, the body and its colliders take no part in physics.</summary>
        [field: SerializeField]
        public bool simulated { get; set; } = true;

        [field: SerializeField]
        public float mass { get; set; } = 1f;

        /// <summary>The body's world position (its transform's x and y).</summary>
        public Vector2 position
        {
            get { Vector3 p = transform.position; return new Vector2(p.x, p.y); }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>
        /// Adds a force over the next step (Force) or a change of momentum now (Impulse).
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) m_Velocity += force / mass;
            else m_Force += force;
            PhysicsWorld2D.Ensure();
        }

        /// <summary>Moves the body to a world position during the next step.</summary>
        public void MovePosition(Vector2 position)
        {
            m_MoveTarget = position;
            PhysicsWorld2D.Ensure();
        }

        /// <summary>
        /// Applies gravity and the forces of this step and moves the transform; returns how far it
        /// moved.
        /// </summary>
        internal Vector2 Integrate(float dt)
        {
            Vector2 delta = Vector2.zero;
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                m_Velocity += (Physics2D.gravity * gravityScale + m_Force / mass) * dt;
                delta = m_Velocity * dt;
            }
            else if (bodyType == RigidbodyType2D.Kinematic)
            {
                delta = m_Velocity * dt;
            }
            if (m_MoveTarget.HasValue && bodyType != RigidbodyType2D.Static)
            {
                delta = m_MoveTarget.Value - position;
            }
            m_Force = Vector2.zero;
            m_MoveTarget = null;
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

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }
}
