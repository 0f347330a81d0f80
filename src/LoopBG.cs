/*
 * Scrolls a UI element left at speed units per second while the game isn't paused, and wraps it to
 * the mirrored position once it passes resetDistence.
 */
using UnityEngine;

public class LoopBG : MonoBehaviour
{
    public float speed = 200;
    public float resetDistence = -1000;

    Vector3 oriDis;

    RectTransform rectTransform;

    float runDis = 0;

    Vector3 targetPos;

    // Use this for initialization
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        oriDis = rectTransform.anchoredPosition3D;
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.main.isPausing)
            return;
        targetPos = rectTransform.anchoredPosition3D;
        targetPos.x -= Time.deltaTime * speed;
        if(targetPos.x <= resetDistence)
        {
            // With resetDistence -1000, passing x = -1000 jumps to +1000, so the loop spans 2000
            // units.
            targetPos.x = -resetDistence;
        }
        rectTransform.anchoredPosition3D = targetPos;
    }
}
