/*
 * A map piece (floor, save point, coin or score item). After SetMap it repositions itself on each
 * Map broadcast at its original anchored position shifted left by the run distance. Score items
 * also bob up and down. Player contact saves a checkpoint or collects a coin or score once.
 * Leaving contact with a "Die" layer object hides the piece, and Update hides coins or score items
 * that don't belong in the current game mode. Context-menu commands convert between x position and
 * song time and fit the BoxCollider2D to the piece's width.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
    public enum UnitType
    {
        floor, savePoint,coin,score
    }

    /// <summary>
    /// 初始位置，以播放器为坐标系
    /// </summary>
    public Vector3 oriPos;
    /// <summary>
    /// 所用位置
    /// </summary>
    Vector3 currentPos;

    RectTransform rectTransform;
    Map map;//所处的地图

    public Map targetMap;
    
    /// <summary>
    /// 当前对应的时刻
    /// </summary>
    public float time;

    public UnitType unitType = UnitType.floor;

    public bool hasCollected = false;

    Vector3 offset = new Vector3(0, 0, 0);
    Vector3 offsetSpeed = new Vector3(0, 1, 0);

    [ContextMenu("GetTimeByPosition")]
    public void GetTimeByPosition()
    {
        // rectTransform is cached lazily because these menu commands can run in the editor before
        // Start or SetMap.
        if(rectTransform == null)
        {
            rectTransform = transform as RectTransform;
        }
        oriPos = rectTransform.anchoredPosition3D;
        // Inverse of GetPositionByTime, 0.3 s offset included, so position to time to position
        // keeps the piece where it is.
        time = (oriPos.x - -400) / 200 + 0.3f;
    }

    [ContextMenu("GetPositionByTime")]
    public void GetPositionByTime()
    {
        if (rectTransform == null)
        {
            rectTransform = transform as RectTransform;
            oriPos = rectTransform.anchoredPosition3D;
        }
        // Only oriPos.x is changed; the transform doesn't move until the next distance broadcast.
        // Example: time 5.3 gives 5 * 200 - 400 = 600.
        oriPos.x = (time - 0.3f) * 200 - 400;
    }

    [ContextMenu("FitCollider")]
    public void FitCollider()
    {
        if (rectTransform == null)
        {
            rectTransform = transform as RectTransform;
        }
        BoxCollider2D box= GetComponent<BoxCollider2D>();
        box.size = rectTransform.sizeDelta;
        // Offsetting by half the width makes the box span from the anchored position to the right,
        // centred vertically.
        box.offset = new Vector2(box.size.x / 2, 0);
    }

    // Use this for initialization
    void Start()
    {
        if(targetMap != null)
        {
            SetMap(targetMap);
        }
    }

    /// <summary>
    /// The optional offset shifts the starting x. Each call appends another OnDisChanged handler to
    /// the map.
    /// </summary>
    public void SetMap(Map _map,float offset = 0)
    {
        map = _map;
        rectTransform = transform as RectTransform;
        oriPos = rectTransform.anchoredPosition3D + new Vector3(offset, 0, 0);
        map.onDisChanged.AppendCalls(OnDisChanged);
    }

    void OnDisChanged(params object[] args)
    {
        currentPos = oriPos;
        // args[0] must be a boxed float, which Map supplies as runDis. Example: oriPos.x 3800 at
        // runDis 3000 gives x 800.
        currentPos.x -= (float)(args[0]);
        if (unitType == UnitType.score)
        {
            rectTransform.anchoredPosition3D = currentPos + offset;
        }
        else
        {
            rectTransform.anchoredPosition3D = currentPos;
        }
    }

    void Update()
    {
        // The bob moves 1 unit per frame scaled by timeScale and turns once it passes ±8, so it
        // ranges from -9 to 9. The offset only shows on screen when OnDisChanged next runs.
        offset += offsetSpeed * Time.timeScale;
        if(offset.y > 8)
        {
            offsetSpeed = new Vector3(0, -1, 0);
        }
        if (offset.y < -8)
        {
            offsetSpeed = new Vector3(0, 1, 0);
        }

        // The cast compares against the first GameMode value.
        if (unitType == UnitType.score && (int)Player.main.gameMode == 0)
        {
            gameObject.SetActive(false);
        }
        else if (unitType == UnitType.coin && Player.main.gameMode == GameMode.score)
        {
            gameObject.SetActive(false);
        }
    }


    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Die"))
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The three player checks are independent. hasCollected keeps a repeated trigger from counting
    /// a pickup twice and lets Map.ShowAfterUnits keep collected coins hidden.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if(unitType == UnitType.savePoint)
            {
                GamePanel gamePanel = UIManager.GetPanelScript<GamePanel>() as GamePanel;
                if(gamePanel != null)
                {
                    // Save points have no collected flag, so every entry saves the mid point
                    // again.
                    gamePanel.SaveMidPoint();
                }
            }
        }

        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (unitType == UnitType.coin && !hasCollected)
            {
                hasCollected = true;
                Player.main.Coin++;
                this.gameObject.SetActive(false);
            }
        }

        if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            if (unitType == UnitType.score && !hasCollected)
            {
                hasCollected = true;
                Player.main.Score++;
                this.gameObject.SetActive(false);
            }
        }

    }

}
