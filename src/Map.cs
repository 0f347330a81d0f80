/*
 * Advances a run distance at 200 units per second while the game isn't paused and broadcasts it
 * through onDisChanged. Units subscribed by Unit.SetMap then place themselves at their original x
 * minus that distance, so the whole map scrolls as one. Each section in units is switched on once
 * the distance comes within 1000 of its x. ShowAfterUnits resets sections for a restart from a
 * given index, and ForceUpdatePos rebroadcasts the current distance without advancing it.
 */
using UnityEngine;
using System.Collections.Generic;
public class Map : MonoBehaviour
{
    public float runDis;
    public List<RectTransform> units = new List<RectTransform>();
    public int unitIndex;

    public UserDelegate onDisChanged = new UserDelegate();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Player.main.isPausing)
            return;
        // The factor 200 matches the 200 units per second in MapHelper.GetPositionByTime, so
        // runDis equals elapsed seconds times 200.
        runDis += Time.deltaTime * 200;
        onDisChanged.ExecuteCalls(runDis);
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i] != null)
            {
                // Example: runDis 3000 and a section at x 3800 gives a gap of 800, which is under
                // 1000, so it is shown. Sections are never hidden here, and unitIndex ends on the
                // highest index switched on this frame.
                if (Mathf.Abs(runDis - units[i].anchoredPosition3D.x) < 1000 && !units[i].gameObject.activeSelf)
                {
                    units[i].gameObject.SetActive(true);
                    unitIndex = i;
                }
            }
        }
    }

    /// <summary>
    /// Lets units reposition when runDis has been changed outside Update, for example while paused.
    /// </summary>
    public void ForceUpdatePos()
    {
        onDisChanged.ExecuteCalls(runDis);
    }


    /// <summary>
    /// Shared scratch reference, overwritten for each child in ShowAfterUnits.
    /// </summary>
    Unit temp;
    /// <summary>
    /// Sections before index are left untouched. The section at index is shown along with its
    /// children, while later sections are hidden so Update switches them on again as the distance
    /// approaches.
    /// </summary>
    public void ShowAfterUnits(int index)
    {
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i] != null)
            {
                if (i == index)
                {
                    units[i].gameObject.SetActive(true);
                    for (int j = 0; j < units[i].transform.childCount; j++)
                    {
                        temp = units[i].transform.GetChild(j).GetComponent<Unit>();
                        // In the chosen section, collected coins and collected score items stay
                        // hidden; every other child is re-enabled.
                        if (temp != null && temp.unitType == Unit.UnitType.coin && temp.hasCollected)
                        {
                            continue;
                        }
                        if (temp != null && temp.unitType == Unit.UnitType.score && temp.hasCollected)
                        {
                            continue;
                        }


                        if (temp != null)
                        {
                            temp.gameObject.SetActive(true);
                        }
                        else
                        {
                            units[i].GetChild(j).gameObject.SetActive(true);
                        }
                    }
                }
                else if (i > index)
                {
                    units[i].gameObject.SetActive(false);
                    for (int j = 0; j < units[i].transform.childCount; j++)
                    {
                        temp = units[i].transform.GetChild(j).GetComponent<Unit>();
                        // In later sections only collected coins are skipped, so collected score
                        // items are re-enabled as well.
                        if (temp != null && temp.unitType == Unit.UnitType.coin && temp.hasCollected)
                        {
                            continue;
                        }

                        if (temp != null)
                        {
                            temp.gameObject.SetActive(true);
                        }
                        else
                        {
                            units[i].GetChild(j).gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }


}
