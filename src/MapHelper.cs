/*
 * An editor tool that builds level pieces from lyric timings. It loads lyrics named LRCName with a
 * -0.3 second offset, then adds one prefab copy per timed line as a child. Each copy is labelled
 * with the line's text and tinted green when the text isn't empty. Its width is 200 units per
 * second of time until the next entry, and it is placed by GetPositionByTime.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class MapHelper : MonoBehaviour
{
    public GameObject prefab;
    public string LRCName;

    LRCHelper lrcHelper;
    DictionaryEx<float, string> lrcs;

    void Load()
    {
        lrcs = new DictionaryEx<float, string>();
        lrcHelper = new LRCHelper();
        lrcHelper.Load(LRCName,-0.3f,(args)=>
        {
            lrcs = args;
        });
    }

    [ContextMenu("CreatPrefabByTime")]
    public void CreatPrefabByTime()
    {
        // Load sets lrcs to an empty dictionary before the lyrics are requested. This run
        // therefore sees the parsed lines only if LoadRes invokes its callback before returning.
        if (lrcs == null)
            Load();
        if (prefab == null)
            return;
        int index = 0;
        float tick = 0;
        foreach (KeyValuePair<float, string> kv in lrcs)
        {
            index++;
            tick = 0;
            if (index < lrcs.Count)
            {
                // The last entry keeps tick 0 and so gets zero width. Example: a tick of 1.5 gives
                // a width of 200 * 1.5 = 300.
                tick = lrcs.mList[index] - kv.Key;
            }

            GameObject go = GameObject.Instantiate(prefab);
            go.gameObject.SetActive(true);
            go.GetComponentInChildren<Text>().text = kv.Value;
            if (!string.IsNullOrEmpty(go.GetComponentInChildren<Text>().text))
                go.GetComponentInChildren<Image>().color = Color.green;
            go.transform.SetParent(transform);
            (go.transform as RectTransform).sizeDelta = new Vector2(200 * tick, 152);
            // The collider is fitted after the size is set, because FitCollider copies sizeDelta.
            go.GetComponentInChildren<Unit>().FitCollider();
            (go.transform as RectTransform).anchoredPosition3D = GetPositionByTime(kv.Key);
        }



    }

    [ContextMenu("RemoveTexts")]
    public void RemoveTexts()
    {
        Text[] texts = this.GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
            DestroyImmediate(texts[i].gameObject);
    }

    public Vector3 GetPositionByTime(float time)
    {
        // Example: time 2.3 gives (2.3 - 0.3) * 200 - 400 = 0. Unit.GetTimeByPosition inverts
        // this.
        return new Vector3((time - 0.3f) * 200 - 400, -286.5f, 0);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
