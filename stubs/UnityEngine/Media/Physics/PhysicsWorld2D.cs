// Stand-in for Unity's 2D physics engine (outside code, not rebuilt): on each fixed step the hidden object
// "[Physics2D]" moves the bodies, stops dynamic ones on solid boxes and sends the contact messages.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Steps the 2D physics on its hidden object: gravity and velocity, landing on (and being pushed
    /// out of) solid boxes, then OnCollisionEnter2D/Exit2D and OnTriggerEnter2D/Exit2D to both sides
    /// as contacts begin and end.
    /// </summary>
    internal class PhysicsWorld2D : MonoBehaviour
    {
        // Boxes closer than this touch, as Unity's default contact offset.
        const float ContactOffset = 0.01f;
        // Overlaps smaller than this are rounding, not penetration.
        const float Slop = 0.0001f;

        static PhysicsWorld2D instance;
        Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

        /// <summary>A collider taking part in this step, with the body it belongs to.</summary>
        class Shape
        {
            public Collider2D collider;
            public Rigidbody2D body;
            public Vector2 min;
            public Vector2 max;

            public void Refresh()
            {
                collider.GetWorldBox(out min, out max);
            }
        }

        class Contact
        {
            public Shape a;
            public Shape b;
            public bool trigger;
        }

        /// <summary>
        /// Makes the hidden "[Physics2D]" object if it does not exist yet.
        /// </summary>
        internal static void Ensure()
        {
            if (instance != null) return;
            GameObject go = new GameObject("[Physics2D]");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<PhysicsWorld2D>();
        }

        private void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime;
            List<Shape> shapes = GatherShapes();
            foreach (Rigidbody2D body in FindObjectsOfType<Rigidbody2D>())
            {
                if (!body.simulated) continue;
                Vector2 moved = body.Integrate(dt);
                if (body.bodyType == RigidbodyType2D.Dynamic) Resolve(body, moved, shapes);
            }
            foreach (Shape s in shapes) s.Refresh();
            UpdateContacts(shapes);
        }

        /// <summary>
        /// Every enabled collider on an active object, with its simulated body if it has one;
        /// colliders of bodies that are not simulated are left out.
        /// </summary>
        static List<Shape> GatherShapes()
        {
            List<Shape> shapes = new List<Shape>();
            foreach (Collider2D c in FindObjectsOfType<Collider2D>())
            {
                if (!c.isActiveAndEnabled) continue;
                Rigidbody2D body = c.attachedRigidbody;
                if (body != null && !body.simulated) continue;
                Shape s = new Shape { collider = c, body = body };
                s.Refresh();
                shapes.Add(s);
            }
            return shapes;
        }

        /// <summary>
        /// Pushes a dynamic body out of the solid boxes of everything else. A box it came down onto
        /// stops it on top (velocity.y = 0), one it rose into stops it below, one it ran into stops
        /// it at the side; for an overlap it did not move into, the shortest way out is taken.
        /// </summary>
        static void Resolve(Rigidbody2D body, Vector2 moved, List<Shape> shapes)
        {
            List<Shape> own = new List<Shape>();
            foreach (Shape s in shapes)
            {
                if (s.body == body && !s.collider.isTrigger) own.Add(s);
            }
            if (own.Count == 0) return;

            for (int pass = 0; pass < 4; pass++)
            {
                bool pushed = false;
                foreach (Shape s in own)
                {
                    foreach (Shape o in shapes)
                    {
                        if (o.body == body || o.collider.isTrigger) continue;
                        s.Refresh();
                        o.Refresh();
                        float penX = Mathf.Min(s.max.x, o.max.x) - Mathf.Max(s.min.x, o.min.x);
                        float penY = Mathf.Min(s.max.y, o.max.y) - Mathf.Max(s.min.y, o.min.y);
                        if (penX <= Slop || penY <= Slop) continue;

                        Vector2 push = PushOut(s, o, moved, penX, penY);
                        Vector2 v = body.velocity;
                        if (push.y > 0f && v.y < 0f || push.y < 0f && v.y > 0f) v.y = 0f;
                        if (push.x > 0f && v.x < 0f || push.x < 0f && v.x > 0f) v.x = 0f;
                        body.velocity = v;
                        body.transform.position += new Vector3(push.x, push.y, 0f);
                        pushed = true;
                    }
                }
                if (!pushed) return;
            }
        }

        static Vector2 PushOut(Shape s, Shape o, Vector2 moved, float penX, float penY)
        {
            Vector2 prevMin = s.min - moved;
            Vector2 prevMax = s.max - moved;
            if (prevMin.y >= o.max.y - ContactOffset) return new Vector2(0f, o.max.y - s.min.y);
            if (prevMax.y <= o.min.y + ContactOffset) return new Vector2(0f, o.min.y - s.max.y);
            if (prevMax.x <= o.min.x + ContactOffset) return new Vector2(o.min.x - s.max.x, 0f);
            if (prevMin.x >= o.max.x - ContactOffset) return new Vector2(o.max.x - s.min.x, 0f);
            if (penY <= penX)
            {
                return s.min.y + s.max.y >= o.min.y + o.max.y ? new Vector2(0f, o.max.y - s.min.y) : new Vector2(0f, o.min.y - s.max.y);
            }
            return s.min.x + s.max.x >= o.min.x + o.max.x ? new Vector2(o.max.x - s.min.x, 0f) : new Vector2(o.min.x - s.max.x, 0f);
        }

        /// <summary>
        /// Finds the contacts of this step and sends Exit for those that ended, then Enter for new
        /// ones. Solid boxes are in contact when they touch; a trigger when it overlaps. Collisions
        /// need a dynamic body on one side, triggers any body; colliders of one body never meet.
        /// </summary>
        void UpdateContacts(List<Shape> shapes)
        {
            Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
            for (int i = 0; i < shapes.Count; i++)
            {
                Shape a = shapes[i];
                if (a.body == null) continue;
                for (int j = 0; j < shapes.Count; j++)
                {
                    Shape b = shapes[j];
                    if (b.body == a.body) continue;
                    if (b.body != null && j < i) continue;
                    bool trigger = a.collider.isTrigger || b.collider.isTrigger;
                    if (!trigger && a.body.bodyType != RigidbodyType2D.Dynamic && (b.body == null || b.body.bodyType != RigidbodyType2D.Dynamic)) continue;
                    float gapX = Mathf.Max(a.min.x, b.min.x) - Mathf.Min(a.max.x, b.max.x);
                    float gapY = Mathf.Max(a.min.y, b.min.y) - Mathf.Min(a.max.y, b.max.y);
                    bool meet = trigger ? gapX < 0f && gapY < 0f : gapX <= ContactOffset && gapY <= ContactOffset;
                    if (!meet) continue;
                    now[Key(a.collider, b.collider)] = new Contact { a = a, b = b, trigger = trigger };
                }
            }

            List<Contact> ended = new List<Contact>();
            foreach (KeyValuePair<(int, int), Contact> old in contacts)
            {
                if (!now.ContainsKey(old.Key)) ended.Add(old.Value);
            }
            List<Contact> begun = new List<Contact>();
            foreach (KeyValuePair<(int, int), Contact> c in now)
            {
                if (!contacts.ContainsKey(c.Key)) begun.Add(c.Value);
            }
            contacts = now;

            foreach (Contact c in ended) Send(c, false);
            foreach (Contact c in begun) Send(c, true);
        }

        static (int, int) Key(Collider2D a, Collider2D b)
        {
            int ia = a.GetInstanceID(), ib = b.GetInstanceID();
            return ia < ib ? (ia, ib) : (ib, ia);
        }

        static void Send(Contact c, bool enter)
        {
            string message = (c.trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter2D" : "Exit2D");
            Notify(c.a, c.b, message, c.trigger);
            Notify(c.b, c.a, message, c.trigger);
        }

        /// <summary>
        /// Sends a contact message to self's collider object and, when it differs, to its body's
        /// object; objects gone or inactive by now get nothing.
        /// </summary>
        static void Notify(Shape self, Shape other, string message, bool trigger)
        {
            if (self.collider == null || other.collider == null) return;
            object arg = trigger ? (object)other.collider : new Collision2D(other.collider);
            GameObject first = self.collider.gameObject;
            if (first.activeInHierarchy) first.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (self.body != null && self.body.gameObject != first && self.body.gameObject.activeInHierarchy)
            {
                self.body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
