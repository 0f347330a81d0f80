/*
 * ScrollRect that raises plain callbacks when a drag begins or ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ScrollRectEx : ScrollRect
{
	public System.Action onEndDrag;
	public System.Action onBeginDrag;

	public ScrollRectEx() : base()
	{
	
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);
		if (onBeginDrag != null)
			onBeginDrag.Invoke();
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);
		// StopMovement zeroes the inertial velocity, so the content halts as the drag ends.
		StopMovement();
		if (onEndDrag != null)
			onEndDrag.Invoke();
	}
}
