/*
 * Scales a list item according to its world-space distance to midPoint on every frame. Within dis,
 * the ScaleRoot size slides linearly from maxSize at the midpoint to minSize at distance dis.
 * Beyond dis it stays at minSize. needScale gets the same size expressed as a fraction of maxSize.
 * distence is stored for ViewContentHelper to choose the nearest item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewChild : MonoBehaviour {
    public GameObject midPoint;
    /// <summary>
    /// 阀值
    /// </summary>
    public float dis;

    public Vector3 maxSize;
    public Vector3 minSize;

    LayoutElement layoutElement;
    RectTransform scaleRoot;

    public GameObject needScale;

    void Start() {
        layoutElement = gameObject.GetComponent<LayoutElement>();
        scaleRoot = gameObject.FindChild<RectTransform>("ScaleRoot");
    }

    /// <summary>
    /// 存储距离中点位置的距离
    /// </summary>
    public float distence;

    Vector3 tempScale;

    void Update() {
        if (midPoint == null) {
            return;
        }
        distence = Vector3.Distance(transform.position, midPoint.transform.position);
        if (distence < dis) {
            // For example, with minSize (100,100), maxSize (200,200), dis 100 and distence 25, the
            // factor is 0.75 and the size becomes (175,175).
            scaleRoot.sizeDelta = (maxSize - minSize) * (1 - distence / dis) + minSize;
            if (needScale != null) {
                // Continuing the example, 175 divided by 200 gives a scale of 0.875; maxSize x and
                // y must not be zero.
                tempScale.x = ((maxSize - minSize) * (1 - distence / dis) + minSize).x / maxSize.x;
                tempScale.y = ((maxSize - minSize) * (1 - distence / dis) + minSize).y / maxSize.y;
                needScale.transform.localScale = tempScale;
            }
        } else {
            scaleRoot.sizeDelta = minSize;
            if (needScale != null) {
                tempScale.x = minSize.x / maxSize.x;
                tempScale.y = minSize.y / maxSize.y;
                needScale.transform.localScale = tempScale;
            }
        }
    }
}
