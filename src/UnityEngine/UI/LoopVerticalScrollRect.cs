/*
 * The vertical form of LoopScrollRect. It measures items by preferred height plus spacing and maps
 * the scroll axis to y. In UpdateItems it adds or removes at most one item at the bottom and one
 * at the top per call, based on how the view bounds sit against the content bounds, and returns
 * whether anything changed.
 */
namespace UnityEngine.UI
{
	public class LoopVerticalScrollRect : LoopScrollRect
	{
	    public LoopVerticalScrollRect() { }

		protected override float GetSize (RectTransform item)
		{
			return LayoutUtility.GetPreferredHeight(item) + contentSpacing;
		}
		protected override float GetDimension (Vector2 vector)
		{
			return vector.y;
		}
		protected override Vector2 GetVector (float value)
		{
			return new Vector2 (0, value);
		}

		protected override void Awake()
		{
			base.Awake();
			
			directionSign = -1;
			GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
			// Only fixed-column-count grids are accepted; any other constraint logs an error, but
			// setup goes on.
			if (grid != null && grid.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
			{
				LogSystem.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
			}
		}
		
		protected override bool UpdateItems (Bounds viewBounds, Bounds contentBounds)
		{
			bool changed = false;
			// The 1-unit margin adds an item once the view reaches within 1 unit of the content's
			// bottom.
			if (viewBounds.min.y < contentBounds.min.y+1)
			{
				// add bottom
				float size = NewItemAtEnd ();
				if (size > 0)
				{
					if(threshold < size)
					{
						// The threshold grows to 1.1 times the largest added item, so removal
						// needs more than one item's worth of content past the view. Example: a
						// 100-high item sets the threshold to 110.
						threshold = size * 1.1f;
					}
					
					changed = true;
				}
			}
			else if (viewBounds.min.y > contentBounds.min.y+threshold)
			{
				// remove bottom
				float size = DeleteItemAtEnd ();
				if (size > 0)
				{
					changed = true;
				}
			}

			if (viewBounds.max.y > contentBounds.max.y-1)
			{
				// add top
				float size = NewItemAtStart ();
				if (size > 0)
				{
					if(threshold < size)
					{
						threshold = size * 1.1f;
					}
					changed = true;
				}
			}
			else if (viewBounds.max.y < contentBounds.max.y-threshold)
			{
				// remove top
				float size = DeleteItemAtStart ();
				if (size > 0)
				{
					changed = true;
				}
			}
			return changed;
		}
	}
}
