// Stand-in for Unity's UnityEngine.Collision2D (outside code, not rebuilt): what OnCollisionEnter2D and
// OnCollisionExit2D receive about the other side of a contact.
namespace UnityEngine
{
    /// <summary>
    /// A contact seen from one side: collider is the incoming (other) collider, otherCollider this
    /// side's own.
    /// </summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Collider2D otherCollider, Rigidbody2D rigidbody, Rigidbody2D otherRigidbody)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
            this.rigidbody = rigidbody;
            this.otherRigidbody = otherRigidbody;
            gameObject = collider.gameObject;
            transform = collider.transform;
        }

        /// <summary>The incoming collider.</summary>
        public Collider2D collider { get; private set; }

        /// <summary>This side's collider.</summary>
        public Collider2D otherCollider { get; private set; }

        /// <summary>The incoming body (null for a collider without one).</summary>
        public Rigidbody2D rigidbody { get; private set; }

        /// <summary>This side's body.</summary>
        public Rigidbody2D otherRigidbody { get; private set; }

        /// <summary>The incoming collider's object.</summary>
        public GameObject gameObject { get; private set; }

        public Transform transform { get; private set; }
    }
}
