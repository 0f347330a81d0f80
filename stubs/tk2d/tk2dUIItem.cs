// Stand-in for 2D Toolkit's tk2dUIItem (outside code, not rebuilt): a touchable item whose click events fire when it is clicked.
using System;
using UnityEngine;

/// <summary>
/// A tk2d UI button. There is no touch input here: SimulateClick is the click, and it reaches the
/// item only while it is active and enabled, firing OnClick and then OnClickUIItem.
/// </summary>
[AddComponentMenu("2D Toolkit/UI/tk2dUIItem")]
public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    public event Action<tk2dUIItem> OnClickUIItem;

    /// <summary>
    /// Clicks the item (press and release on it).
    /// </summary>
    public void SimulateClick()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        if (OnClick != null)
        {
            OnClick();
        }
        if (OnClickUIItem != null)
        {
            OnClickUIItem(this);
        }
    }
}
