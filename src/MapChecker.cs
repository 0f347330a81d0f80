/*
 * Editor-only context-menu tools that act on every direct child of this object. Each child must be
 * a RectTransform; CheckMapSize also needs a Unit on it. CheckMapSize folds each child's
 * horizontal scale into its width and refits its collider. CreatLine draws four 4-unit-thick bars
 * from linePrefab under lineRoot, outlining each child. Its bar positions treat a child's anchored
 * position as its left edge at vertical centre, the same frame FitCollider uses.
 */
using UnityEngine;

public class MapChecker : MonoBehaviour
{
    public GameObject linePrefab;
    public Transform lineRoot;

    public MapChecker()
    {
    }

    [ContextMenu("CheckMapSize")]
    public void CheckMapSize()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            RectTransform t = transform.GetChild(i) as RectTransform;
            Vector2 sizeDelta = t.sizeDelta;
            // Example: width 100 at x scale 1.5 becomes width 150 at scale 1. The height is left
            // as is when the scale is reset.
            sizeDelta.x *= t.localScale.x;
            t.sizeDelta = sizeDelta;
            t.localScale = Vector3.one;
            // Refitting is needed because the collider size comes from sizeDelta, which has just
            // changed.
            t.GetComponent<Unit>().FitCollider();
        }
    }

    [ContextMenu("CreatLine")]
    public void CreatLine()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            RectTransform rt = transform.GetChild(i) as RectTransform;
            GameObject go = GameObject.Instantiate(linePrefab);
            go.SetActive(true);
            RectTransform childRT = go.transform as RectTransform;
            childRT.SetParent(lineRoot);
            Vector2 vec2 = Vector2.zero;
            vec2.x = rt.sizeDelta.x;
            // Each bar is 4 thick and centred 2 units inside an edge, so it lies within the
            // child's outline. For a height of 152, the top bar's centre sits at y + 74.
            vec2.y = 4;
            childRT.sizeDelta = vec2;
            Vector3 pos = rt.anchoredPosition3D;
            pos.x += rt.sizeDelta.x / 2;
            pos.y += rt.sizeDelta.y / 2 - 2;
            childRT.anchoredPosition3D = pos;

            go = GameObject.Instantiate(linePrefab);
            go.SetActive(true);
            childRT = go.transform as RectTransform;
            childRT.SetParent(lineRoot);
            vec2 = Vector2.zero;
            vec2.x = rt.sizeDelta.x;
            vec2.y = 4;
            childRT.sizeDelta = vec2;
            pos = rt.anchoredPosition3D;
            pos.x += rt.sizeDelta.x / 2;
            // This is the bottom bar, mirrored below the centre, at y - 74 for a height of 152.
            pos.y -= rt.sizeDelta.y / 2 - 2;
            childRT.anchoredPosition3D = pos;

            go = GameObject.Instantiate(linePrefab);
            go.SetActive(true);
            childRT = go.transform as RectTransform;
            childRT.SetParent(lineRoot);
            vec2 = Vector2.zero;
            vec2.x = 4;
            vec2.y = rt.sizeDelta.y;
            childRT.sizeDelta = vec2;
            pos = rt.anchoredPosition3D;
            // The left bar sits 2 units right of the left edge; the right bar below sits 2 units
            // left of x + width.
            pos.x += 2;
            childRT.anchoredPosition3D = pos;

            go = GameObject.Instantiate(linePrefab);
            go.SetActive(true);
            childRT = go.transform as RectTransform;
            childRT.SetParent(lineRoot);
            vec2 = Vector2.zero;
            vec2.x = 4;
            vec2.y = rt.sizeDelta.y;
            childRT.sizeDelta = vec2;
            pos = rt.anchoredPosition3D;
            pos.x += rt.sizeDelta.x - 2;
            childRT.anchoredPosition3D = pos;
        }
    }


}
