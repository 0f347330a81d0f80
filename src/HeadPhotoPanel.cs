/*
 * Runs a panel for choosing an avatar among image slots under HeadPhotoRoot. The slots are
 * children 2 to childCount-3, and each carries a HeadPhoto state. On open the panel loads each
 * slot's state from PlayerPrefs, keyed by sprite name. It then sets Player.main.UsedHeadPhoto from
 * the first slot marked Using, and subscribes to the avatar change so MainPanel's skin button
 * follows it. Close removes that subscription and writes every slot's state back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeadPhoto : MonoBehaviour
{
    /// <summary>
    /// Stored in PlayerPrefs as 0 for Using, 1 for Unuse and 2 for Unlock.
    /// </summary>
    public enum HeadPhotoState
    {
        Using,
        Unuse,
        Unlock
    }
    /// <summary>
    /// Stays Unlock unless LoadHeadPhotoState reads a stored 0, 1 or 2.
    /// </summary>
    public HeadPhotoState currentState = HeadPhotoState.Unlock;
}

public class HeadPhotoPanel : PanelLogic
{
    Text currentState;
    GameObject headPhotoRoot;
    Dictionary<HeadPhoto, HeadPhoto.HeadPhotoState> headPhotoList;
    string assetPath = string.Empty;
    public HeadPhotoPanel() : base("HeadPhotoPanel") { }
    protected override void OnInit()
    {
        base.OnInit();
        // Every other method indexes this object's children, so it must be found before AddImage
        // and the rest run.
        headPhotoRoot = gameObject.FindChild("HeadPhotoRoot").gameObject;
        AddHeadPhoto();
        AddContants();
        AddImage();
    }

    protected override void OnOpen(object[] showParams)
    {
        Player.main.usedHeadPhotoDelegate.AppendCalls(OnHeadPhotoChanged);
        // Keys are sprite names, so two slots with the same sprite share one saved state. A
        // missing key reads as Using for the first slot and Unlock for the others.
        LoadHeadPhotoState();               
        BindButton("BackBtn", () =>
        {
            HideSelf();
            SoundControl.Instance.PlaySound("back");
        });

        ChangeHeadPhoto();
    }

    void Update()
    {

    }
    void AddImage()
    {
        List<Image> images = new List<Image>();
        // The avatar slots, children 2 to childCount-3, as in the load and save code.
        for (int i = 0; i < headPhotoRoot.transform.childCount-4; i++)
        {
            Image sprite = headPhotoRoot.transform.GetChild(i + 2).GetComponent<Image>();
            images.Add(sprite);
        }
        Image[] sprites = new Image[images.Count];
        for (int i = 0; i < images.Count; i++)
        {
            sprites[i] = images[i];
        }


        for (int i = 0; i < headPhotoRoot.transform.childCount; i++)
        {
            BindImages(sprites, assetPath);
        }
    }
    void AddHeadPhoto()
    {
    }
    //如果计算的值为1，则返回true，否则返回false
    bool JudgeOnlyUse()
    {
        int i = 0;
        for (int j = 0; j < headPhotoRoot.transform.childCount; j++)
        {
            if (headPhotoList[headPhotoRoot.transform.GetChild(j).GetComponent<HeadPhoto>()] == HeadPhoto.HeadPhotoState.Using)
            {
                i += 1;
            }
        }
        if (i != 1)
            return false;
        else
            return true;
    }
    void AddContants()
    {
        for (int i = 0; i < headPhotoRoot.transform.childCount-4; i++)
        {
            // Registers each avatar slot's ViewChild with the root's ViewContentHelper, in the
            // same child order as the other loops.
            headPhotoRoot.GetComponent<ViewContentHelper>().contants.Add(headPhotoRoot.transform.GetChild(i + 2).GetComponent<ViewChild>());
        }
    }
    /// <summary>
    /// The subscription and the saved states are handled here, so states changed while the panel is
    /// open last only if it closes through this method.
    /// </summary>
    public override void Close(bool pushSelf = true)
    {
        base.Close(pushSelf);
        Player.main.usedHeadPhotoDelegate.RemoveCalls(OnHeadPhotoChanged);
        SaveHeadPhotoState();
    }
    /// <summary>
    /// 加载头像状态
    /// </summary>
    void LoadHeadPhotoState()
    {
        for (int i = 0; i < headPhotoRoot.transform.childCount-4; i++)
        {
            // The default covers a sprite with no saved key. Stored values other than 0 to 2 hit
            // the default case and leave currentState as it was. With childCount 10, slots are
            // children 2 to 7, and only child 2 defaults to Using.
            switch (PlayerPrefs.GetInt(headPhotoRoot.transform.GetChild(i + 2).GetComponent<Image>().sprite.name, i == 0 ? 0 : 2))
            {
                case 0:
                    headPhotoRoot.transform.GetChild(i + 2).GetComponent<HeadPhoto>().currentState = HeadPhoto.HeadPhotoState.Using;
                    break;
                case 1:
                    headPhotoRoot.transform.GetChild(i + 2).GetComponent<HeadPhoto>().currentState = HeadPhoto.HeadPhotoState.Unuse;
                    break;
                case 2:
                    headPhotoRoot.transform.GetChild(i + 2).GetComponent<HeadPhoto>().currentState = HeadPhoto.HeadPhotoState.Unlock;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 保存头像状态
    /// </summary>
    void SaveHeadPhotoState()
    {
        for (int i = 0; i < headPhotoRoot.transform.childCount-4; i++)
        {

            // The sprite name is the key, matching LoadHeadPhotoState.
            string key = headPhotoRoot.transform.GetChild(i + 2).GetComponent<Image>().sprite.name;
            string state = headPhotoRoot.transform.GetChild(i + 2).GetComponent<HeadPhoto>().currentState.ToString();
            int value = 2;
            switch (headPhotoRoot.transform.GetChild(i + 2).GetComponent<HeadPhoto>().currentState)
            {
                case HeadPhoto.HeadPhotoState.Using:
                    value = 0;
                    break;
                case HeadPhoto.HeadPhotoState.Unuse:
                    value = 1;
                    break;
                case HeadPhoto.HeadPhotoState.Unlock:
                    value = 2;
                    break;
                default:
                    break;

            }
            // Every state, Unlock included, is written, so after the first close the defaults in
            // LoadHeadPhotoState no longer apply.
            PlayerPrefs.SetInt(key, value);
        }
    }
    /// <summary>
    ///　改变头像
    /// </summary>
    void ChangeHeadPhoto()
    {
        // The first slot in child order marked Using wins. If none is marked, UsedHeadPhoto keeps
        // its previous sprite.
        for (int i = 0; i < headPhotoRoot.transform.childCount-4; i++)
        {
            if (headPhotoRoot.transform.GetChild(i + 2).GetComponent<HeadPhoto>().currentState == HeadPhoto.HeadPhotoState.Using)
            {
                Player.main.UsedHeadPhoto = headPhotoRoot.transform.GetChild(i + 2).GetComponent<Image>().sprite;
                break;
            }
        }
    }
    void OnHeadPhotoChanged(object[] args)
    {
        // Finds MainPanel as a sibling under this panel's parent and copies the current avatar
        // onto its skin button.
        gameObject.transform.parent.Find("MainPanel").GetComponent<MainPanel>().skinBtn.sprite = Player.main.UsedHeadPhoto;
    }
}
