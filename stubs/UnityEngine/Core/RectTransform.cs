// Stand-in for Unity's UnityEngine.RectTransform (outside code, not rebuilt). Plain layout: the anchored
// position is the local position's x/y; the size is sizeDelta plus the anchors' share of the parent's size.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        internal RectTransform()
        {
        }

        internal void CopyRect(RectTransform from)
        {
            m_SizeDelta = from.m_SizeDelta;
            m_AnchorMin = from.m_AnchorMin;
            m_AnchorMax = from.m_AnchorMax;
            m_Pivot = from.m_Pivot;
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        Vector2 size
        {
            get
            {
                Vector2 parentSize = parent is RectTransform p ? p.rect.size : Vector2.zero;
                return new Vector2(m_SizeDelta.x + parentSize.x * (m_AnchorMax.x - m_AnchorMin.x),
                    m_SizeDelta.y + parentSize.y * (m_AnchorMax.y - m_AnchorMin.y));
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 s = size;
                return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 s = m_SizeDelta;
            Vector2 parentSize = parent is RectTransform p ? p.rect.size : Vector2.zero;
            int i = (int)axis;
            s[i] = size - parentSize[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            m_SizeDelta = s;
        }

        /// <summary>
        /// Bottom-left, top-left, top-right, bottom-right, in world space.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }
    }
}
