// Stand-in for 2D Toolkit's tk2dUIScrollbar (outside code, not rebuilt): keeps its value between 0 and 1.
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/tk2dUIScrollbar")]
public class tk2dUIScrollbar : MonoBehaviour
{
    [SerializeField]
    float value;

    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }
}
