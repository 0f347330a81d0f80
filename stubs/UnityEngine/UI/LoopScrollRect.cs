// Stand-in for the loop scroll rect library's UnityEngine.UI.LoopScrollRect base (outside code, not rebuilt): a ScrollRect that keeps only the cells near the view under its content, taking them from a prefab source and filling them from a data source.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// A scroll list of totalCount cells along one axis, of which only the cells near the view
    /// exist. Cells are shown in index order from the content's start edge (the left edge when
    /// directionSign is 1, the top edge when it is -1), each one step of GetSize after the
    /// previous; the content's length is the sum of the steps. The derived class decides, in
    /// UpdateItems, when to add or remove a cell at either end; the base adds and removes them,
    /// keeping the cells that stay in place. Edges stop the content only at the first and last
    /// cell. RefillCells starts the list; nothing is shown before it.
    /// </summary>
    public abstract class LoopScrollRect : ScrollRect
    {
        [NonSerialized] public LoopScrollPrefabSource prefabSource;

        [NonSerialized] public LoopScrollDataSource dataSource;

        public int totalCount;

        /// <summary>
        /// How far past the view a cell may lie before UpdateItems removes it.
        /// </summary>
        protected float threshold = 0f;

        /// <summary>
        /// Index of the first cell shown.
        /// </summary>
        protected int itemTypeStart = 0;

        /// <summary>
        /// Index after the last cell shown.
        /// </summary>
        protected int itemTypeEnd = 0;

        /// <summary>
        /// 1: cells go from the content's min edge towards its max edge (left to right); -1: from
        /// the max edge towards the min edge (top to bottom).
        /// </summary>
        protected int directionSign = 0;

        private const float OpenEdge = 1e7f;

        [NonSerialized] private List<RectTransform> m_Cells;
        [NonSerialized] private bool m_Started;
        [NonSerialized] private bool m_Filling;

        protected LoopScrollRect()
        {
        }

        /// <summary>
        /// The step a cell takes along the axis (its size plus the spacing).
        /// </summary>
        protected abstract float GetSize(RectTransform item);

        /// <summary>
        /// The component of a vector along the scroll axis.
        /// </summary>
        protected abstract float GetDimension(Vector2 vector);

        /// <summary>
        /// A vector of the given length along the scroll axis.
        /// </summary>
        protected abstract Vector2 GetVector(float value);

        /// <summary>
        /// Adds or removes at most one cell at each end for the view and content bounds (both in
        /// the view's space); returns true if it changed anything. Called until it returns false.
        /// </summary>
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        /// <summary>
        /// The gap between cells: the spacing along the axis of the content's layout group, 0
        /// without one.
        /// </summary>
        protected float contentSpacing
        {
            get
            {
                if (content == null)
                {
                    return 0f;
                }
                GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
                if (grid != null)
                {
                    return Math.Abs(AxisOf(grid.spacing));
                }
                HorizontalOrVerticalLayoutGroup group = content.GetComponent<HorizontalOrVerticalLayoutGroup>();
                return group != null ? group.spacing : 0f;
            }
        }

        private List<RectTransform> Cells
        {
            get { return m_Cells ?? (m_Cells = new List<RectTransform>()); }
        }

        private int Sign
        {
            get { return directionSign < 0 ? -1 : 1; }
        }

        private bool IsHorizontalAxis
        {
            get { return GetVector(1f).x != 0f; }
        }

        /// <summary>
        /// A loop scroll rect moves along its axis only.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            horizontal = IsHorizontalAxis;
            vertical = !IsHorizontalAxis;
        }

        /// <summary>
        /// Gives back the shown cells and shows the list again from the cell at offset, placed at
        /// the view's start edge, then adds cells until the view is covered.
        /// </summary>
        public void RefillCells(int offset = 0)
        {
            if (content == null)
            {
                return;
            }
            StopMovement();
            ReturnAllCells();
            itemTypeStart = Math.Max(0, Math.Min(offset, totalCount));
            itemTypeEnd = itemTypeStart;
            m_Started = true;
            Relayout(0f);
            MoveContentAlongAxis(ViewStart() - ContentStart());
            Fill();
        }

        /// <summary>
        /// Gives every shown cell back to the prefab source (or destroys it without one); nothing
        /// is shown until the next RefillCells.
        /// </summary>
        public void ClearCells()
        {
            ReturnAllCells();
            itemTypeStart = 0;
            itemTypeEnd = 0;
            m_Started = false;
            if (content != null)
            {
                Relayout(0f);
            }
        }

        /// <summary>
        /// Adds the cell before the first one; returns its step, 0 if there is none to add.
        /// </summary>
        protected float NewItemAtStart()
        {
            if (!m_Started || itemTypeStart <= 0)
            {
                return 0f;
            }
            RectTransform cell = TakeCell(itemTypeStart - 1);
            if (cell == null)
            {
                return 0f;
            }
            itemTypeStart--;
            Cells.Insert(0, cell);
            cell.SetAsFirstSibling();
            float size = GetSize(cell);
            Relayout(size);
            return size;
        }

        /// <summary>
        /// Adds the cell after the last one; returns its step, 0 if there is none to add.
        /// </summary>
        protected float NewItemAtEnd()
        {
            if (!m_Started || itemTypeEnd >= totalCount)
            {
                return 0f;
            }
            RectTransform cell = TakeCell(itemTypeEnd);
            if (cell == null)
            {
                return 0f;
            }
            itemTypeEnd++;
            Cells.Add(cell);
            cell.SetAsLastSibling();
            float size = GetSize(cell);
            Relayout(0f);
            return size;
        }

        /// <summary>
        /// Gives back the first cell; returns its step, 0 if none is shown.
        /// </summary>
        protected float DeleteItemAtStart()
        {
            if (Cells.Count == 0)
            {
                return 0f;
            }
            RectTransform cell = Cells[0];
            float size = cell != null ? GetSize(cell) : 0f;
            Cells.RemoveAt(0);
            ReturnCell(cell, itemTypeStart);
            itemTypeStart++;
            Relayout(-size);
            return size;
        }

        /// <summary>
        /// Gives back the last cell; returns its step, 0 if none is shown.
        /// </summary>
        protected float DeleteItemAtEnd()
        {
            if (Cells.Count == 0)
            {
                return 0f;
            }
            int last = Cells.Count - 1;
            RectTransform cell = Cells[last];
            float size = cell != null ? GetSize(cell) : 0f;
            Cells.RemoveAt(last);
            itemTypeEnd--;
            ReturnCell(cell, itemTypeEnd);
            Relayout(0f);
            return size;
        }

        protected override void SetContentAnchoredPosition(Vector2 position)
        {
            base.SetContentAnchoredPosition(position);
            Fill();
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();
            Fill();
        }

        /// <summary>
        /// The content's edges, left open on a side where more cells remain, so only the first
        /// and last cell stop the content.
        /// </summary>
        internal override void GetContentEdges(out Vector2 min, out Vector2 max)
        {
            base.GetContentEdges(out min, out max);
            if (!m_Started)
            {
                return;
            }
            bool moreBefore = itemTypeStart > 0;
            bool moreAfter = itemTypeEnd < totalCount;
            if (Sign > 0 ? moreBefore : moreAfter)
            {
                min = WithAxis(min, AxisOf(min) - OpenEdge);
            }
            if (Sign > 0 ? moreAfter : moreBefore)
            {
                max = WithAxis(max, AxisOf(max) + OpenEdge);
            }
        }

        /// <summary>
        /// Lets UpdateItems add and remove cells until it changes nothing more.
        /// </summary>
        private void Fill()
        {
            if (m_Filling || !m_Started || content == null || prefabSource == null)
            {
                return;
            }
            m_Filling = true;
            try
            {
                int passes = 4 * Math.Max(0, totalCount) + 16;
                for (int i = 0; i < passes; i++)
                {
                    Vector2 viewMin, viewMax, contentMin, contentMax;
                    GetViewEdges(out viewMin, out viewMax);
                    base.GetContentEdges(out contentMin, out contentMax);
                    if (!UpdateItems(ToBounds(viewMin, viewMax), ToBounds(contentMin, contentMax)))
                    {
                        break;
                    }
                }
            }
            finally
            {
                m_Filling = false;
            }
        }

        private RectTransform TakeCell(int index)
        {
            if (prefabSource == null)
            {
                Debug.LogError("LoopScrollRect " + name + ": no prefabSource to take cells from");
                return null;
            }
            GameObject go = prefabSource.GetObject(index);
            if (go == null)
            {
                return null;
            }
            RectTransform cell = go.transform as RectTransform;
            if (cell == null)
            {
                Debug.LogError("LoopScrollRect " + name + ": cell " + go.name + " has no RectTransform");
                return null;
            }
            cell.SetParent(content, false);
            if (!go.activeSelf)
            {
                go.SetActive(true);
            }
            if (dataSource != null)
            {
                dataSource.ProvideData(cell, index);
            }
            return cell;
        }

        private void ReturnCell(RectTransform cell, int index)
        {
            if (cell == null)
            {
                return;
            }
            if (prefabSource != null)
            {
                prefabSource.ReturnObject(cell, index);
            }
            else
            {
                Destroy(cell.gameObject);
            }
        }

        private void ReturnAllCells()
        {
            for (int i = Cells.Count - 1; i >= 0; i--)
            {
                ReturnCell(Cells[i], itemTypeStart + i);
            }
            Cells.Clear();
        }

        /// <summary>
        /// Sizes the content to the cells' steps and places the cells, then moves the content so
        /// the cells that stayed keep their place: grownAtStart is the length added (or, when
        /// negative, removed) before them.
        /// </summary>
        private void Relayout(float grownAtStart)
        {
            float startBefore = ContentStart();
            float total = 0f;
            foreach (RectTransform cell in Cells)
            {
                if (cell != null)
                {
                    total += GetSize(cell);
                }
            }
            content.SetSizeWithCurrentAnchors(IsHorizontalAxis ? RectTransform.Axis.Horizontal : RectTransform.Axis.Vertical, total);
            PlaceCells();
            MoveContentAlongAxis(startBefore - Sign * grownAtStart - ContentStart());
        }

        private void PlaceCells()
        {
            Rect r = content.rect;
            float cursor = Sign > 0 ? AxisOf(new Vector2(r.x, r.y)) : AxisOf(new Vector2(r.x + r.width, r.y + r.height));
            foreach (RectTransform cell in Cells)
            {
                if (cell == null)
                {
                    continue;
                }
                Rect cellRect = cell.rect;
                float length = AxisOf(new Vector2(cellRect.width, cellRect.height));
                float pivot = AxisOf(cell.pivot);
                float coordinate = Sign > 0 ? cursor + pivot * length : cursor - (1f - pivot) * length;
                cell.anchoredPosition = WithAxis(cell.anchoredPosition, coordinate);
                cursor += Sign * GetSize(cell);
            }
        }

        /// <summary>
        /// Moves the content along the axis (in the view's space), and the drag's reference
        /// positions with it so a drag or the measured speed do not jump.
        /// </summary>
        private void MoveContentAlongAxis(float distance)
        {
            if (distance == 0f)
            {
                return;
            }
            Vector2 shift = WithAxis(Vector2.zero, distance);
            content.anchoredPosition = content.anchoredPosition + shift;
            m_ContentStartPosition = m_ContentStartPosition + shift;
            m_PrevPosition = m_PrevPosition + shift;
        }

        private float ContentStart()
        {
            Vector2 min, max;
            base.GetContentEdges(out min, out max);
            return Sign > 0 ? AxisOf(min) : AxisOf(max);
        }

        private float ViewStart()
        {
            Vector2 min, max;
            GetViewEdges(out min, out max);
            return Sign > 0 ? AxisOf(min) : AxisOf(max);
        }

        private float AxisOf(Vector2 v)
        {
            return IsHorizontalAxis ? v.x : v.y;
        }

        private Vector2 WithAxis(Vector2 v, float value)
        {
            return IsHorizontalAxis ? new Vector2(value, v.y) : new Vector2(v.x, value);
        }

        private static Bounds ToBounds(Vector2 min, Vector2 max)
        {
            Vector3 center = new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, 0f);
            Vector3 size = new Vector3(max.x - min.x, max.y - min.y, 0f);
            return new Bounds(center, size);
        }
    }
}
