/*
 * Drives a smooth-mask shader on UI children. FlushChildMaterial runs on enable or from the
 * context menu. It collects the child graphics and their RectTransforms into two parallel arrays,
 * and gives each child Image or Text a new material from a shader found by name. Every Update then
 * converts this object's rect into each child's normalized space, insets it by the offset size and
 * then the smooth size, and writes the results through P.SetSmoothMask. Children added later are
 * ignored until the next flush.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Also runs OnEnable and Update in the editor, so masks update without play mode.
/// </summary>
[ExecuteInEditMode]
public class SmoothMask : UIBehaviour
{
    private Transform _m_Transform;
    private RectTransform _m_Rect;
    /// <summary>
    /// rect range +offset size range
    /// </summary>
    [SerializeField] private Vector4 m_OffsetRect = new Vector4(0.02f, 0.02f, 0.02f, 0.02f);
    /// <summary>
    /// the range size from transparent color + the smooth rect size to full color.
    /// </summary>
    [SerializeField] private Vector4 m_SmoothRect = new Vector4(0.02f, 0.02f, 0.02f, 0.02f);
    /// <summary>
    /// used at ui/text   full smoothMask child
    /// </summary>
    private RectTransform[] m_ChildRectArray;
    /// <summary>
    /// Index i here and in m_ChildRectArray refers to the same child.
    /// </summary>
    private MaskableGraphic[] m_ChildMaskableGraphicArray;
    /// <summary>
    /// Only localScale.x is read, as one uniform factor between canvas and world units.
    /// </summary>
    [SerializeField] private RectTransform m_CanvasRect;
    private CanvasScaler _m_CanvasScaler;

    private Shader m_ImageShader;
    private Shader m_TextShader;
    private EdgeType m_EdgeType = EdgeType.Line;

    [ContextMenu("Flush Child Material Array")]
    private void FlushChildMaterial()
    {
        // GetComponentsInChildren also returns a graphic on this object itself; the loop skips it
        // by comparing rects.
        m_ChildMaskableGraphicArray = P.GetChildMaskableGraphic(m_Transform);
        m_ChildRectArray = P.GetChildRect(m_ChildMaskableGraphicArray);
        foreach (var t in m_ChildRectArray)
        {
            if (t == m_Rect)
                continue;

            var m_Image = t.GetComponent<Image>();
            if (m_Image != null)
            {
                if (m_ImageShader == null)
                    m_ImageShader = Shader.Find("GTA/jdoe/ImageSmoothMask");
                // Builds a fresh material per child, so later SetVector calls affect that child
                // alone.
                m_Image.material = new Material(m_ImageShader); ;
            }

            var m_Text = t.GetComponent<Text>();
            if (m_Text != null)
            {
                if (m_TextShader == null)
                    m_TextShader = Shader.Find("GTA/jdoe/TextSmoothMask");
                m_Text.material = new Material(m_TextShader);
            }
        }
    }

    /// <summary>
    /// Update relies on these arrays, which stay null until this first flush.
    /// </summary>
    protected override void OnEnable()
    {
        FlushChildMaterial();
    }
    protected override void OnDisable()
    {
        base.OnDisable();
    }
    void Update()
    {
        ChildMatSmoothMaskUpdate();
    }
    void ChildMatSmoothMaskUpdate()
    {
        for (int i = 0; i < m_ChildMaskableGraphicArray.Length; i++)
        {
            var rect = m_ChildRectArray[i];
            if (rect == m_Rect)
                continue;
            var maskMaterial = m_ChildMaskableGraphicArray[i].material;

            // World-space mask edges as x top, y bottom, z left, w right: position plus or minus
            // half the rect size times the canvas factor. The child's edges below use the same
            // order.
            var maskRect = new Vector4();
            maskRect.x = m_Rect.position.y + (m_Rect.rect.size * m_CanvasRect.localScale.x).y / 2;
            maskRect.y = m_Rect.position.y - (m_Rect.rect.size * m_CanvasRect.localScale.x).y / 2;
            maskRect.z = m_Rect.position.x - (m_Rect.rect.size * m_CanvasRect.localScale.x).x / 2;
            maskRect.w = m_Rect.position.x + (m_Rect.rect.size * m_CanvasRect.localScale.x).x / 2;

            var offsetRect = new Vector4();
            offsetRect.x = rect.position.y + (rect.rect.size * m_CanvasRect.localScale.x).y / 2;
            offsetRect.y = rect.position.y - (rect.rect.size * m_CanvasRect.localScale.x).y / 2;
            offsetRect.z = rect.position.x - (rect.rect.size * m_CanvasRect.localScale.x).x / 2;
            offsetRect.w = rect.position.x + (rect.rect.size * m_CanvasRect.localScale.x).x / 2;
            // Half the screen size divided by the canvas factor, subtracted from both corners
            // before they reach the shader.
            var screenSize = new Vector2(Screen.width, Screen.height) / m_CanvasRect.localScale.x / 2;

            // Child corners in canvas units: position over the canvas factor, offset by half the
            // unscaled rect size.
            var leftTop = (Vector2)(rect.position / (m_CanvasRect.localScale.x) + new Vector3(rect.rect.size.x / -2f, rect.rect.size.y / 2));
            var rightBottom = (Vector2)(rect.position / (m_CanvasRect.localScale.x) + new Vector3(rect.rect.size.x / 2f, rect.rect.size.y / -2));

            //maskrect value to widget self uv sapce
            maskRect.x = (maskRect.x - offsetRect.y) / (rect.rect.size * m_CanvasRect.localScale.x).y;
            // Example at canvas factor 1: mask top 200 and bottom 0, with child top 150, bottom 50
            // and height 100, give x = 1.5 and y = -0.5. Values outside 0..1 mean the mask edge
            // lies past the child on that side.
            maskRect.y = (maskRect.y - offsetRect.y) / (rect.rect.size * m_CanvasRect.localScale.x).y;
            maskRect.z = (maskRect.z - offsetRect.z) / (rect.rect.size * m_CanvasRect.localScale.x).x;
            maskRect.w = (maskRect.w - offsetRect.z) / (rect.rect.size * m_CanvasRect.localScale.x).x;

            // Moves each edge inward by m_OffsetRect, a world-unit size divided by the child's
            // scaled size; in the example, 0.02 turns 1.5 into 1.4998.
            var maskOffsetRect = new Vector4();
            maskOffsetRect.x = maskRect.x - m_OffsetRect.x / (rect.rect.size * m_CanvasRect.localScale.x).y;
            maskOffsetRect.y = maskRect.y + m_OffsetRect.y / (rect.rect.size * m_CanvasRect.localScale.x).y;
            maskOffsetRect.z = maskRect.z + m_OffsetRect.z / (rect.rect.size * m_CanvasRect.localScale.x).x;
            maskOffsetRect.w = maskRect.w - m_OffsetRect.w / (rect.rect.size * m_CanvasRect.localScale.x).x;

            // A second inward step by m_SmoothRect from the offset edges.
            var smoothRect = new Vector4();
            smoothRect.x = maskOffsetRect.x - m_SmoothRect.x / (rect.rect.size * m_CanvasRect.localScale.x).y;
            smoothRect.y = maskOffsetRect.y + m_SmoothRect.y / (rect.rect.size * m_CanvasRect.localScale.x).y;
            smoothRect.z = maskOffsetRect.z + m_SmoothRect.z / (rect.rect.size * m_CanvasRect.localScale.x).x;
            smoothRect.w = maskOffsetRect.w - m_SmoothRect.w / (rect.rect.size * m_CanvasRect.localScale.x).x;

            P.SetSmoothMask(maskMaterial, maskRect, maskOffsetRect, smoothRect, leftTop - screenSize, rightBottom - screenSize, m_EdgeType);
        }
    }

    public enum EdgeType
    {
        Line = 1,
    }
    static class P
    {
        public static RectTransform[] GetChildRect(MaskableGraphic[] maskableGraphicArray)
        {
            var rectArray = new RectTransform[maskableGraphicArray.Length];
            for (int i = 0; i < maskableGraphicArray.Length; i++)
            {
                rectArray[i] = maskableGraphicArray[i].rectTransform;
            }
            return rectArray;
        }
        public static MaskableGraphic[] GetChildMaskableGraphic(Transform parent)
        {
            return parent.GetComponentsInChildren<MaskableGraphic>();
        }

        /// <summary>
        /// These property names must match those the two found shaders read.
        /// </summary>
        public static void SetSmoothMask(Material target, Vector4 maskRect, Vector4 offsetRect, Vector4 smoothRect, Vector2 leftTop, Vector2 rightBottom, EdgeType type)
        {
            target.SetVector("_MaskRect", maskRect);
            target.SetVector("_OffsetRect", offsetRect);
            target.SetVector("_SmoothRect", smoothRect);
            target.SetVector("_LeftTop", leftTop);
            target.SetVector("_RightBottom", rightBottom);
            target.SetFloat("_Type", (int)type);
        }
    }
    //---------------------------------------
    Transform m_Transform { get { return _m_Transform ?? (_m_Transform = transform); } }
    RectTransform m_Rect { get { return _m_Rect ?? (_m_Rect = GetComponent<RectTransform>()); } }
    //---------------------------------------
    CanvasScaler m_CanvasScaler
    {
        get { return _m_CanvasScaler ?? (_m_CanvasScaler = m_CanvasRect.GetComponent<CanvasScaler>()); }
    }
}
