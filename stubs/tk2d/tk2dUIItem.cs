// Stand-in for 2D Toolkit's tk2dUIItem (outside code, not rebuilt): a touchable item; there is no touch input here, so its click events never fire.
using System;
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/tk2dUIItem")]
public class tk2dUIItem : MonoBehaviour
{
    public event Action OnClick;

    public event Action<tk2dUIItem> OnClickUIItem;
}
