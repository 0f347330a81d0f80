using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the map under a "Map" root object, either as one fixed level or as a chain of random
/// endless chunks.
/// </summary>
public class MapLoader : MonoBehaviour
{
    const int endlessInitChunkNum = 3;
    const int endlessChunkNum = 7;

    string MapPath = "GameMap";

    List<string> ChunkList;

    GameObject tempChunkObj;
    Vector3 CreatePos = Vector3.zero;

    Transform MapContent;

    public static MapLoader instance;

    /// <summary>
    /// End position of the last placed chunk. Vector3.zero means no chunk has been placed yet.
    /// </summary>
    Vector3 endlessPreChunkEndPos = Vector3.zero;

    List<int> endlessChunkList = new List<int>();

    List<Transform> endlessTrans = new List<Transform>();

    public float mapEndPos
    {
        get { return endlessPreChunkEndPos.x; }
    }

    void Awake()
    {
        instance = this;
        var obj = new GameObject();
        obj.name = "Map";
        MapContent = obj.transform;
    }

    void Start()
    {
        LoadMap();
    }

    void LoadMap()
    {
        if (GlobalData.gameMode == GameModel.LEVEL)
        {
            CreateLevelMap();
        }
        else if (GlobalData.gameMode == GameModel.ENDLESS)//无限模式
        {
            CreateEndlessMap();
        }
    }

    void CreateLevelMap()
    {

        //加载关卡
        if (SpringPlayer.instance != null)
        {
            tempChunkObj = Instantiate(Resources.Load(string.Format("{0}/Level/Level_Spring", MapPath, GlobalData.curLevel)) as GameObject, CreatePos, Quaternion.identity) as GameObject;
            tempChunkObj.transform.parent = MapContent;

            //为进度条赋值
            TimeCtrl.instance.totalProgress = GameObject.FindGameObjectWithTag("Finish").transform.position.x - 0.5f;

            ReviveMgr.instance.AddLevelRevivePoints(tempChunkObj.transform.Find("RevivePoints"));
        }
        else
        {
            // This branch only loads a level while no endless chunks exist.
            if (endlessChunkList.Count == 0)
            {
                tempChunkObj = Instantiate(Resources.Load(string.Format("{0}/Level/Level_{1}", MapPath, GlobalData.curLevel)) as GameObject, CreatePos, Quaternion.identity) as GameObject;
                tempChunkObj.transform.parent = MapContent;

                //为进度条赋值
                TimeCtrl.instance.totalProgress = GameObject.FindGameObjectWithTag("Finish").transform.position.x - 0.5f;

                ReviveMgr.instance.AddLevelRevivePoints(tempChunkObj.transform.Find("RevivePoints"));
            }
        }


    }

    //加载无限模式
    public void CreateEndlessMap()
    {
        if (endlessChunkList.Count == 0)
        {
            // The first fill places 3 chunks. Since rad starts at 0 and the loop retries while the
            // value is already taken, chunk 0 is always first and no chunk repeats.
            for (int i = 0; i < endlessInitChunkNum; i++)
            {
                int rad = 0;
                while (endlessChunkList.Contains(rad))
                {
                    rad = Random.Range(0, endlessChunkNum);
                }

                endlessChunkList.Add(rad);
                if (endlessChunkList.Count == 0)
                {
                    CreateEndlessChunk(rad, true);
                }
                else
                {
                    CreateEndlessChunk(rad);
                }
            }
        }
        else
        {
            int index = Random.Range(0, endlessChunkNum);
            // Later chunks avoid matching either of the two most recent ones. This needs at least
            // two chunks in the list and at least three chunk types.
            while ((index == endlessChunkList[endlessChunkList.Count - 1]) || index == endlessChunkList[endlessChunkList.Count - 2])
            {
                index = Random.Range(0, endlessChunkNum);
            }
            endlessChunkList.Add(index);

            CreateEndlessChunk(index);
        }
    }

    //创建数据块
    void CreateEndlessChunk(int index, bool isFirst = false)
    {
        tempChunkObj = Instantiate(Resources.Load(string.Format("{0}/Endless/Chunk_{1}", MapPath, index)) as GameObject, CreatePos, Quaternion.identity) as GameObject;
        tempChunkObj.transform.parent = MapContent;

        //设置chunk位置
        if (endlessPreChunkEndPos == Vector3.zero)
        {
            // The first chunk is placed at x = -2.5. Each later chunk starts at the previous
            // chunk's "End" child.
            tempChunkObj.transform.position = Vector3.left * 2.5f;
        }
        else
        {
            tempChunkObj.transform.position = endlessPreChunkEndPos;
        }
        // Every chunk prefab must contain "End" and "RevivePoints" children.
        endlessPreChunkEndPos = tempChunkObj.transform.Find("End").position;
        endlessTrans.Add(tempChunkObj.transform.Find("End"));
        ReviveMgr.instance.AddEndlessRevivePoints(tempChunkObj.transform.Find("RevivePoints"));
    }

}
