/*
 * Snaps a scrolled row to the child nearest the centre when a drag ends. It tweens this
 * RectTransform with DOTween and then reports the chosen index through selectAction. Starting a
 * drag calls drugAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class ViewContentHelper : MonoBehaviour {

    /// <summary>
    /// 存储孩子
    /// </summary>
    public List<ViewChild> contants = new List<ViewChild>();

    //每个child之间的间距
    public Vector3 perDis = new Vector3(170, 0, 0);

    public Action<int> selectAction;
    public Action drugAction;

    public ScrollRectEx scrollRect;

    public void Awake() {
        // scrollRect must already be assigned before Awake, since it is read here.
        scrollRect.onEndDrag = OnPointerUp;
        scrollRect.onBeginDrag = OnPointerDown;
    }

    public void OnPointerUp() {
        // Only a child closer than 100 can win; if none is, index stays 0.
        float temp = 100;
        int index = 0;
        for (int i = 0; i < contants.Count; i++) {
            if (temp > Mathf.Abs(contants[i].distence)) {
                index = i;
                temp = Mathf.Abs(contants[i].distence);
            }
        }
        ((RectTransform)transform).DOAnchorPos3D(perDis * -index, 0.2f).OnComplete(() => {
            if (selectAction != null) {
                selectAction(index);
            }
        });
    }

    public void OnPointerDown() {
        if (drugAction != null) {
            drugAction();
        }
    }
}
