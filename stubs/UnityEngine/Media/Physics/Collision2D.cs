// Stand-in for Unity's UnityEngine.Collision2D (outside code, not rebuilt): what OnCollisionEnter2D and
// OnCollisionExit2D receive about the other side of a contact.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D collider)
        {
            gameObject = collider.gameObject;
        }

        /// <summary>The incoming collider's object.</summary>
        public GameObject gameObject { get; private set; }
    }
}
