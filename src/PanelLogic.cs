/*
 * Base for panels: it tracks whether the panel is showing and turns the panel's UI layer into a
 * Canvas sorting order. Init stores the name, asks UIManager for the layer, registers top-layer
 * panels in UIManager.topPanels, sets the flag and then calls OnInit. Open and Close switch
 * isShowing and call the virtual hooks that subclasses override, and a second Open while already
 * showing becomes OnRefresh. Setting UIFlag always pushes the value to the Canvas through
 * ChangeFlag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLogic : UIBase
{
    public bool isShowing;
    public bool bDestoryOnHide;
    public int uiFlag = 1;
    public bool isSound = true;
    string _panelName;
    public string panelName
    {
        get { return _panelName; }
    }

    public int UIFlag
    {
        get
        {
            return uiFlag;
        }
        set
        {
            uiFlag = value;
            ChangeFlag();
        }
    }

    public PanelLogic(string prefabId)
    {
        _panelName = prefabId;
    }

    public void Init(string panelName)
    {
        _panelName = panelName;
        UILayer layer = UIManager.GetPanelLayer(this);
        bDestoryOnHide = true;
        if (layer == UILayer.Top)
        {
            UIManager.topPanels.Add(this);
        }
        UpdateUIFlag(layer);
        OnInit();
    }

    /// <summary>
    /// Top-layer panels get UILayer.Top plus their index from UIManager.GetTopPanelIndex, so with
    /// index 2 the sorting order is Top's value plus 2; other layers use their own value unchanged.
    /// </summary>
    void UpdateUIFlag(UILayer flag)
    {
        if (flag == UILayer.Top)
        {
            flag = UILayer.Top + UIManager.GetTopPanelIndex(this);
        }
        UIFlag = (int)flag;
    }

    public void UpdateUIFlag()
    {
        UILayer layer = UIManager.GetPanelLayer(this);
        UpdateUIFlag(layer);
    }

    public virtual void Open(params object[] showParams)
    {
        gameObject.SetActive(true);
        // isShowing is set before OnOpen, so an exception from OnOpen or FindMaterial is logged
        // and the panel still counts as showing; OnRefresh runs outside the try.
        if (!isShowing)
        {
            isShowing = true;
            try
            {
                OnOpen(showParams);
                FindMaterial(transform);
            }
            catch (System.Exception e)
            {
                LogSystem.LogError(e);
            }
        }
        else
        {
            OnRefresh(showParams);
        }
        UIManager.OnPanelOpenFunc(this);
        return;
    }

    public virtual void Close(bool pushSelf = true)
    {
        if (isShowing)
        {
            isShowing = false;
            OnClose(pushSelf);
            DestoryImageMaterial();
        }
        return;
    }

    protected virtual void PlayOpenAudio()
    {
        return;
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnOpen(params object[] showParams)
    {
    }

    protected virtual void OnClose(bool pushSelf)
    {
    }

    protected virtual void OnRefresh(params object[] showParams)
    {
    }

    protected virtual void OnClick(GameObject sender, object param)
    {
    }

    protected virtual void OnClickClose()
    {
    }

    public void HideSelf(bool backPanel)
    {
        UIManager.HidePanel(this);
    }

    public void HideSelf()
    {
        UIManager.HidePanel(this);
    }

    public bool IsShow()
    {
        return isShowing;
    }

    void ChangeFlag()
    {
        // A destroyed component compares equal to null under Unity's overloaded ==, so this
        // returns before touching gameObject.
        if (this == null || gameObject == null)
        {
            return;
        }
        Canvas canvas = gameObject.GetComponent<Canvas>();
        if (canvas != null)
        {
            canvas.overrideSorting = true;
            canvas.sortingOrder = uiFlag;
        }
    }
}
