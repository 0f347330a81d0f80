// Stand-in for Unity's UnityEngine.UI.ScrollRect (outside code, not rebuilt): a drag moves the content by the pointer's movement; inertia and the elastic or clamped edges run in LateUpdate; nothing rendered.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Lets the user drag a content rect inside a view rect (the viewport, or this object's rect).
    /// Positions are the content's anchoredPosition; pointer positions are screen units divided
    /// by the view's scale within its root canvas.
    /// </summary>
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType
        {
            Unrestricted = 0,
            Elastic = 1,
            Clamped = 2,
        }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;
        [SerializeField] private RectTransform m_Viewport;

        [NonSerialized] private Vector2 m_Velocity;
        [NonSerialized] private bool m_Dragging;
        [NonSerialized] private Vector2 m_PointerStartCursor;
        [NonSerialized] internal Vector2 m_ContentStartPosition;
        [NonSerialized] internal Vector2 m_PrevPosition;
        [NonSerialized] private bool m_HasPrevPosition;

        protected ScrollRect()
        {
        }

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public MovementType movementType
        {
            get { return m_MovementType; }
            set { m_MovementType = value; }
        }

        public bool inertia
        {
            get { return m_Inertia; }
            set { m_Inertia = value; }
        }

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        protected RectTransform viewRect
        {
            get { return m_Viewport != null ? m_Viewport : transform as RectTransform; }
        }

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            m_Velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null)
            {
                return;
            }
            m_PointerStartCursor = LocalCursor(eventData.position);
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_PrevPosition = m_ContentStartPosition;
            m_HasPrevPosition = true;
            m_Dragging = true;
        }

        /// <summary>
        /// Moves the content by the pointer's movement since the drag began, on the enabled axes.
        /// Past an edge an elastic rect moves less than the pointer; a clamped one stops.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null)
            {
                return;
            }
            Vector2 cursor = LocalCursor(eventData.position);
            Vector2 position = m_ContentStartPosition + (cursor - m_PointerStartCursor);
            Vector2 current = m_Content.anchoredPosition;
            Vector2 offset = CalculateOffset(new Vector2(position.x - current.x, position.y - current.y));
            if (m_MovementType == MovementType.Elastic)
            {
                Vector2 viewMin, viewMax;
                GetViewEdges(out viewMin, out viewMax);
                position.x += offset.x - Resist(offset.x, viewMax.x - viewMin.x);
                position.y += offset.y - Resist(offset.y, viewMax.y - viewMin.y);
            }
            else if (m_MovementType == MovementType.Clamped)
            {
                position += offset;
            }
            SetContentAnchoredPosition(position);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            m_Dragging = false;
        }

        /// <summary>
        /// After a drag: pulls an elastic rect back inside, or carries the content on with its
        /// slowing speed. During a drag: measures the speed.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (m_Content == null)
            {
                return;
            }
            float dt = Time.unscaledDeltaTime;
            Vector2 offset = CalculateOffset(Vector2.zero);
            if (!m_Dragging && (offset.x != 0f || offset.y != 0f || m_Velocity.x != 0f || m_Velocity.y != 0f))
            {
                Vector2 position = m_Content.anchoredPosition;
                float speedX = m_Velocity.x;
                float speedY = m_Velocity.y;
                position.x = Settle(position.x, offset.x, ref speedX, dt);
                position.y = Settle(position.y, offset.y, ref speedY, dt);
                m_Velocity = new Vector2(speedX, speedY);
                if (m_MovementType == MovementType.Clamped)
                {
                    Vector2 current = m_Content.anchoredPosition;
                    Vector2 clamp = CalculateOffset(new Vector2(position.x - current.x, position.y - current.y));
                    position += clamp;
                    // Speed into an edge stops there.
                    m_Velocity = new Vector2(clamp.x != 0f ? 0f : m_Velocity.x, clamp.y != 0f ? 0f : m_Velocity.y);
                }
                SetContentAnchoredPosition(position);
            }
            if (m_Dragging && m_Inertia && dt > 0f && m_HasPrevPosition)
            {
                Vector2 now = m_Content.anchoredPosition;
                Vector2 measured = new Vector2((now.x - m_PrevPosition.x) / dt, (now.y - m_PrevPosition.y) / dt);
                // The speed follows the measured one over about a tenth of a second.
                float follow = Math.Min(1f, dt * 10f);
                m_Velocity = new Vector2(m_Velocity.x + (measured.x - m_Velocity.x) * follow,
                    m_Velocity.y + (measured.y - m_Velocity.y) * follow);
            }
            m_PrevPosition = m_Content.anchoredPosition;
            m_HasPrevPosition = true;
        }

        protected override void OnDisable()
        {
            m_Dragging = false;
            m_Velocity = Vector2.zero;
            base.OnDisable();
        }

        /// <summary>
        /// Sets the content's position on the enabled axes only.
        /// </summary>
        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            Vector2 current = m_Content.anchoredPosition;
            if (!m_Horizontal)
            {
                position.x = current.x;
            }
            if (!m_Vertical)
            {
                position.y = current.y;
            }
            if (position.x != current.x || position.y != current.y)
            {
                m_Content.anchoredPosition = position;
            }
        }

        /// <summary>
        /// The view rect's edges in its own space.
        /// </summary>
        internal void GetViewEdges(out Vector2 min, out Vector2 max)
        {
            Rect r = viewRect.rect;
            min = new Vector2(r.x, r.y);
            max = new Vector2(r.x + r.width, r.y + r.height);
        }

        /// <summary>
        /// The content's edges in the view rect's space.
        /// </summary>
        internal virtual void GetContentEdges(out Vector2 min, out Vector2 max)
        {
            Vector3[] corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            RectTransform view = viewRect;
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector3 corner in corners)
            {
                Vector3 p = view.InverseTransformPoint(corner);
                minX = Math.Min(minX, p.x);
                minY = Math.Min(minY, p.y);
                maxX = Math.Max(maxX, p.x);
                maxY = Math.Max(maxY, p.y);
            }
            min = new Vector2(minX, minY);
            max = new Vector2(maxX, maxY);
        }

        /// <summary>
        /// How far the content, moved by delta, must move back to respect the edges (zero when
        /// Unrestricted). Content longer than the view must cover it; shorter content must stay
        /// inside it.
        /// </summary>
        internal Vector2 CalculateOffset(Vector2 delta)
        {
            if (m_MovementType == MovementType.Unrestricted || m_Content == null)
            {
                return Vector2.zero;
            }
            Vector2 viewMin, viewMax, contentMin, contentMax;
            GetViewEdges(out viewMin, out viewMax);
            GetContentEdges(out contentMin, out contentMax);
            float x = m_Horizontal ? AxisOffset(contentMin.x + delta.x, contentMax.x + delta.x, viewMin.x, viewMax.x) : 0f;
            float y = m_Vertical ? AxisOffset(contentMin.y + delta.y, contentMax.y + delta.y, viewMin.y, viewMax.y) : 0f;
            return new Vector2(x, y);
        }

        private static float AxisOffset(float contentMin, float contentMax, float viewMin, float viewMax)
        {
            if (contentMax - contentMin >= viewMax - viewMin)
            {
                if (contentMin > viewMin)
                {
                    return viewMin - contentMin;
                }
                if (contentMax < viewMax)
                {
                    return viewMax - contentMax;
                }
            }
            else
            {
                if (contentMin < viewMin)
                {
                    return viewMin - contentMin;
                }
                if (contentMax > viewMax)
                {
                    return viewMax - contentMax;
                }
            }
            return 0f;
        }

        /// <summary>
        /// The part of an overshoot that shows while dragging past an elastic edge: the further
        /// past, the less of it (never more than the view's size).
        /// </summary>
        private static float Resist(float offset, float viewSize)
        {
            if (offset == 0f || viewSize <= 0f)
            {
                return 0f;
            }
            return offset * viewSize / (viewSize + Math.Abs(offset));
        }

        /// <summary>
        /// One frame of movement on one axis after a drag.
        /// </summary>
        private float Settle(float position, float offset, ref float speed, float dt)
        {
            if (m_MovementType == MovementType.Elastic && offset != 0f)
            {
                // Closes a share of the gap each frame; the last half unit snaps.
                float share = m_Elasticity > 0f ? Math.Min(1f, dt / m_Elasticity) : 1f;
                float step = offset * share;
                if (Math.Abs(offset - step) < 0.5f)
                {
                    step = offset;
                }
                speed = 0f;
                return position + step;
            }
            if (m_Inertia)
            {
                speed *= (float)Math.Pow(m_DecelerationRate, dt);
                if (Math.Abs(speed) < 1f)
                {
                    speed = 0f;
                }
                return position + speed * dt;
            }
            speed = 0f;
            return position;
        }

        private Vector2 LocalCursor(Vector2 screenPosition)
        {
            // A screen pixel is one unit of the root canvas (not rescaled headless), so only the
            // view's scale within that canvas counts.
            Vector3 scale = viewRect.lossyScale;
            Transform root = null;
            for (Transform t = viewRect; t != null; t = t.parent)
            {
                if (t.GetComponent<Canvas>() != null) root = t;
            }
            if (root != null) scale = new Vector3(scale.x / root.lossyScale.x, scale.y / root.lossyScale.y, 1f);
            float x = scale.x != 0f ? screenPosition.x / scale.x : screenPosition.x;
            float y = scale.y != 0f ? screenPosition.y / scale.y : screenPosition.y;
            return new Vector2(x, y);
        }
    }
}
