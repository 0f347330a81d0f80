using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A loop scroll list along the horizontal axis, cells from left to right: LoopVerticalScrollRect
    /// turned on its side. It is also a carousel: once the content is released and slow, the cell
    /// nearest midPoint glides onto it, and when it is there onScrollSelected fires with that
    /// cell's Transform as args[0], unless it is the cell reported last (a frame with no cells, as
    /// after ClearCells, forgets that one).
    /// </summary>
    public class LoopHorizontalScrollRect : LoopScrollRect
    {
        /// <summary>
        /// Below this speed (units a second) a released content stops coasting and snaps.
        /// </summary>
        const float SnapSpeed = 100f;

        /// <summary>
        /// Roughly the seconds the glide takes to close most of the gap to midPoint.
        /// </summary>
        const float SnapTime = 0.1f;

        /// <summary>
        /// The carousel's centre.
        /// </summary>
        public Transform midPoint;

        public UserDelegate onScrollSelected = new UserDelegate();

        bool dragging;
        Transform selected;
        int selectedIndex = -1;

        public LoopHorizontalScrollRect() { }

        protected override float GetSize(RectTransform item)
        {
            // Each item's step is its preferred width plus the spacing.
            return LayoutUtility.GetPreferredWidth(item) + contentSpacing;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.x;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(value, 0);
        }

        protected override void Awake()
        {
            base.Awake();

            // Set after base.Awake so the base setup cannot overwrite it.
            directionSign = 1;
            GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
            if (grid != null && grid.constraint != GridLayoutGroup.Constraint.FixedRowCount)
            {
                LogSystem.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            // The 1-unit margin adds an item slightly before the right edge comes into view.
            if (viewBounds.max.x > contentBounds.max.x - 1)
            {
                // add right
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    // The removal threshold stays above the largest item added so far, so an item
                    // just added is not removed on the next pass.
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.max.x < contentBounds.max.x - threshold)
            {
                // remove right
                float size = DeleteItemAtEnd();
                if (size > 0)
                {
                    changed = true;
                }
            }

            if (viewBounds.min.x < contentBounds.min.x + 1)
            {
                // add left
                float size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.min.x > contentBounds.min.x + threshold)
            {
                // remove left
                float size = DeleteItemAtStart();
                if (size > 0)
                {
                    changed = true;
                }
            }
            return changed;
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                dragging = true;
            }
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                dragging = false;
            }
        }

        protected override void OnDisable()
        {
            dragging = false;
            base.OnDisable();
        }

        /// <summary>
        /// After the base has moved the content: snaps when released and slow, then reports the
        /// cell that came to rest on midPoint. A cell is known by its Transform and its index, since
        /// pooled cell objects come back for other indices.
        /// </summary>
        protected override void LateUpdate()
        {
            base.LateUpdate();
            if (content == null || midPoint == null)
            {
                return;
            }
            Transform nearest = NearestCell();
            if (nearest == null)
            {
                selected = null;
                selectedIndex = -1;
                return;
            }
            if (dragging || Mathf.Abs(velocity.x) >= SnapSpeed || !Snap(nearest))
            {
                return;
            }
            int index = itemTypeStart + nearest.GetSiblingIndex();
            if (nearest != selected || index != selectedIndex)
            {
                selected = nearest;
                selectedIndex = index;
                onScrollSelected.ExecuteCalls(nearest);
            }
        }

        /// <summary>
        /// The x of a world point in the view's space.
        /// </summary>
        float ViewX(Vector3 world)
        {
            return viewRect.InverseTransformPoint(world).x;
        }

        Transform NearestCell()
        {
            float mid = ViewX(midPoint.position);
            Transform nearest = null;
            float best = float.MaxValue;
            for (int i = 0; i < content.childCount; i++)
            {
                Transform cell = content.GetChild(i);
                if (!cell.gameObject.activeSelf)
                {
                    continue;
                }
                float distance = Mathf.Abs(ViewX(cell.position) - mid);
                if (distance < best)
                {
                    best = distance;
                    nearest = cell;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Moves the content a share of the way that puts cell on midPoint; the last half unit
        /// snaps. At the first or last cell of the list the content never leaves its edge, and
        /// while it is past an edge the base pulls it back first. True once the content is at
        /// rest (cell on midPoint, or as near as the edges allow).
        /// </summary>
        bool Snap(Transform cell)
        {
            float gap = ViewX(midPoint.position) - ViewX(cell.position);
            var corners = new Vector3[4];
            content.GetWorldCorners(corners);
            float contentMin = Mathf.Min(ViewX(corners[0]), ViewX(corners[2]));
            float contentMax = Mathf.Max(ViewX(corners[0]), ViewX(corners[2]));
            Rect view = viewRect.rect;
            float viewMin = view.x;
            float viewMax = view.x + view.width;
            bool firstShown = itemTypeStart <= 0;
            bool lastShown = itemTypeEnd >= totalCount;
            if (firstShown && lastShown && contentMax - contentMin < viewMax - viewMin)
            {
                return true;
            }
            if ((firstShown && contentMin > viewMin + 0.5f) || (lastShown && contentMax < viewMax - 0.5f))
            {
                return false;
            }
            if (firstShown)
            {
                gap = Mathf.Min(gap, viewMin - contentMin);
            }
            if (lastShown)
            {
                gap = Mathf.Max(gap, viewMax - contentMax);
            }
            if (gap == 0)
            {
                return true;
            }
            StopMovement();
            float step = gap * Mathf.Min(1f, Time.unscaledDeltaTime / SnapTime);
            if (Mathf.Abs(gap - step) < 0.5f)
            {
                step = gap;
            }
            SetContentAnchoredPosition(content.anchoredPosition + new Vector2(step, 0));
            return step == gap;
        }
    }
}
