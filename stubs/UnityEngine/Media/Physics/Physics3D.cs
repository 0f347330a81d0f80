// Stand-in for Unity's 3D physics types Collider, BoxCollider, CharacterController, CollisionFlags and Physics
// (outside code, not rebuilt): plain values; nothing collides in 3D (the scene that uses them is not in this
// build).
namespace UnityEngine
{
    public class Collider : Component
    {
        [field: SerializeField]
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>
    /// Walks its object by Move. With no 3D collisions it moves freely and is never grounded.
    /// </summary>
    public class CharacterController : Collider
    {
        /// <summary>Whether the last Move ended touching ground: never, with no 3D collisions.</summary>
        public bool isGrounded { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            transform.position += motion;
            isGrounded = false;
            return CollisionFlags.None;
        }
    }

    public enum CollisionFlags
    {
        None = 0
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
    }
}
