/*
 * Shared base for UI windows, with helpers that find child widgets by name and wire them up.
 * Buttons get the caller's action, a scale pulse and an optional cooldown that a TimerManager
 * delay lifts. Tab groups are built on those buttons and keep the last selected tab in lastTab.
 * Images load asynchronously through ResourceManager and are applied in OnImageLoaded.
 * DestoryImageMaterial resets the material lists when a panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using System;
using DG.Tweening;

public class UIBase : MonoBehaviour
{

    /// <summary>
    /// Selects the click feedback ScaleButton plays: shake is a short scale pulse, none does
    /// nothing.
    /// </summary>
    public enum ButtonAniType
    {
        none,
        shake,
    }

    /// <summary>
    /// While this equals UpgradePanelState.Moving, the two-argument TabAction ignores tab clicks.
    /// </summary>
    protected UpgradePanelState upgradePanelState;
    protected List<Image> materialMap;
    protected List<Image> orgMaterialMap;
    /// <summary>
    /// Tab last selected through the two-argument TabAction; its active image is faded out when
    /// another tab is chosen.
    /// </summary>
    protected ToggleTab lastTab;

    /// <summary>
    /// Static, so the count runs across every UIBase. Each cooldown binding takes the next value
    /// for a distinct timer name, so the first one gives "CoolButton_1". tempIndex keeps that value
    /// for the lambda, because the shared field may have grown by click time.
    /// </summary>
    protected static int buttonIndex = 0;
    /// <summary>
    /// Listeners run in the order they are added: the action, then the scale pulse, then the
    /// cooldown. A null button is ignored silently. With isClear false, calling this again on the
    /// same button stacks another full set of listeners.
    /// </summary>
    public void BindButton(Button btn_component, UnityAction action, ButtonAniType type = ButtonAniType.shake, bool isClear = true,float coolTime = 0,int soundIndex = 118)
    {
        if (btn_component == null)
        {
            return;
        }
        if (isClear)
        {
            btn_component.onClick.RemoveAllListeners();
        }
        btn_component.onClick.AddListener(action);
        btn_component.onClick.AddListener(() => ScaleButton(btn_component, type));
        // With coolTime 0.5, a click disables the button, and a delay timer calls
        // CoolButtonHandlerArgs half a second later to make it interactable again.
        if (coolTime > 0)
        {
            buttonIndex++;
            var tempIndex = buttonIndex;
            btn_component.onClick.AddListener(() => {
                btn_component.interactable = false;
                TimerManager.AddDelayTimer("CoolButton_" + tempIndex, coolTime, CoolButtonHandlerArgs,btn_component);
            });
        }
    }

    /// <summary>
    /// Expects exactly the one button passed when the timer was scheduled; any other argument count
    /// is ignored. The null check also covers a button destroyed during the cooldown.
    /// </summary>
    void CoolButtonHandlerArgs(params object[] args)
    {
        if (args.Length != 1)
            return;
        
        var button = (Button)args[0];
        if (button != null)
        {
            button.interactable = true;
        }
    }


    /// <summary>
    /// A missing child logs an error and returns. A child without a Button logs and passes null on,
    /// which the other overload ignores. Here isClear defaults to false and no cooldown is set.
    /// </summary>
    public void BindButton(string name, UnityAction action, ButtonAniType aniType = ButtonAniType.shake, bool isPath = false, bool isClear = false,int soundIndex = 118)
    {
        GameObject btn_go = gameObject.FindRecursively(name, isPath);
        if (btn_go == null)
        {
            LogSystem.LogErrorFormat("cannot find child {0} in window {1}", name, gameObject.name);
            return;
        }

        var btn_component = btn_go.GetComponent<Button>();
        if (btn_component == null)
        {
            LogSystem.LogFormat("cannot find Button component for child {0}", name);
        }
        BindButton(btn_component, action, aniType,isClear, 0, soundIndex);
       
    }

    public void ScaleButton(Button btn, ButtonAniType type)
    {

        switch (type)
        {
            case ButtonAniType.none:
                break;
            case ButtonAniType.shake:
                Sequence qc = DOTween.Sequence();
                // The pulse grows to 1.1 in 0.1 s and returns to scale 1 in another 0.1 s, so it
                // always ends at 1 whatever the button's starting scale was.
                qc.Append(btn.gameObject.GetComponent<RectTransform>().DOScale(1.1f, 0.1f)).Append(btn.gameObject.GetComponent<RectTransform>().DOScale(1, 0.1f));
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Returns one selection action per tab, in tab order, so a caller can select a tab in code,
    /// for example actions[0]() for the first. Tab buttons keep their existing listeners and use
    /// m_ProtectTime as their cooldown.
    /// </summary>
    public List<Action> BindTab(ToggleTab[] tabs, Image activeImg, Text activeText)
    {
        List<Action> actions = new List<Action>();
        for (int i = 0; i < tabs.Length; i++)
        {
            // The loop-local copy gives each delegate its own tab. Capturing i instead would leave
            // every delegate reading i after the loop, when it equals tabs.Length.
            ToggleTab tab = tabs[i];
            Action action = delegate
            {
                TabAction(tabs, tab, activeImg, activeText);
            };
            actions.Add(action);
            BindButton(tab.m_TabBtn, delegate
            {
                action();
            }, ButtonAniType.shake, false, tab.m_ProtectTime,120);
        }
        return actions;
    }

    /// <summary>
    /// Same binding without the shared image and text and without the pulse; selection uses the
    /// TabAction that fades images and updates lastTab.
    /// </summary>
    public List<Action> BindTab(ToggleTab[] tabs)
    {
        List<Action> actions = new List<Action>();
        for (int i = 0; i < tabs.Length; i++)
        {
            ToggleTab tab = tabs[i];
            Action action = delegate
            {
                TabAction(tabs, tab);
            };
            actions.Add(action);
            BindButton(tab.m_TabBtn, delegate
            {
                action();
            }, ButtonAniType.none, false, tab.m_ProtectTime,120);
        }
        return actions;
    }

    void TabAction(ToggleTab[] tabs, ToggleTab tab)
    {
        if (upgradePanelState == UpgradePanelState.Moving)
        {
            return;
        }
        // The sound plays before the enable check, so a tab refused by m_ToggleEnableAction still
        // makes the switch sound.
        SoundControl.Instance.PlaySound("tab_switch_3_open");
        if (tab.m_ToggleEnableAction != null)
        {
            if (!tab.m_ToggleEnableAction())
            {
                return;
            }
        }
        for (int i = 0; i < tabs.Length; i++)
        {
            if (tabs[i] == tab)
            {
                if (tabs[i].m_TabPanel != null)
                {
                    tabs[i].m_TabPanel.SetActive(true);
                }
                // DOKill stops any fade still running on this image; the image then restarts at
                // alpha 0 and fades to 1 over 0.2 s.
                if (tabs[i].m_ActiveObj != null)
                {
                    tabs[i].m_ActiveObj.DOKill();
                    tabs[i].m_ActiveObj.gameObject.SetActive(true);
                    Color c = tabs[i].m_ActiveObj.color;
                    c.a = 0;
                    tabs[i].m_ActiveObj.color = c;
                    c.a = 1;
                    tabs[i].m_ActiveObj.DOColor(c, 0.2f);
                }
                if (tabs[i].m_NoActiveObj != null)
                {
                    tabs[i].m_NoActiveObj.SetActive(false);
                }
            }
            else
            {
                // Other tabs only get their inactive object shown here; their pages are left as
                // they are.
                if (tabs[i].m_NoActiveObj != null)
                {
                    tabs[i].m_NoActiveObj.SetActive(true);
                }
            }
        }
        // The previous tab's image fades to alpha 0 over 0.2 s and is deactivated when the tween
        // completes. tempObj holds that object for the callback. This assumes lastTab has an
        // m_ActiveObj.
        if (lastTab != null && lastTab != tab)
        {
            Color c = lastTab.m_ActiveObj.color;
            c.a = 0;
            GameObject tempObj = lastTab.m_ActiveObj.gameObject;
            lastTab.m_ActiveObj.DOColor(c, 0.2f).OnComplete(delegate
            {
                tempObj.SetActive(false);
            });
        }
        lastTab = tab;
        if (tab.m_ToggleAction != null)
        {
            tab.m_ToggleAction();
        }
        return;
    }

    /// <summary>
    /// Variant without the Moving check or sound. Every other tab's page is hidden and its label
    /// shown, and the shared activeImg and activeText are moved under the chosen button.
    /// </summary>
    void TabAction(ToggleTab[] tabs, ToggleTab tab, Image activeImg, Text activeText)
    {
        if (tab.m_ToggleEnableAction != null)
        {
            if (!tab.m_ToggleEnableAction())
            {
                return;
            }
        }
        for (int i = 0; i < tabs.Length; i++)
        {
            if (tabs[i] == tab)
            {
                if (tabs[i].m_TabPanel != null)
                {
                    tabs[i].m_TabPanel.SetActive(true);
                }
            }
            else
            {
                if (tabs[i].m_TabPanel != null)
                {
                    tabs[i].m_TabPanel.SetActive(false);
                }
                if (tabs[i].m_TabText != null) tabs[i].m_TabText.gameObject.SetActive(true);
            }
        }

        if (activeImg != null)
        {
            activeImg.gameObject.SetActive(true);
            activeImg.transform.AttachTo(tab.m_TabBtn.transform);
            activeImg.transform.SetAsFirstSibling();
        }
        if (activeText != null)
        {
            // Copies the tab's label to the shared text and hides the tab's own label. As last
            // sibling the shared text draws on top, while activeImg as first sibling draws behind.
            // Needs tab.m_TabText to be set.
            activeText.text = tab.m_TabText.text;
            tab.m_TabText.gameObject.SetActive(false);
            activeText.gameObject.SetActive(true);
            activeText.transform.AttachTo(tab.m_TabBtn.transform);
            activeText.transform.SetAsLastSibling();
        }

        if (tab.m_ToggleAction != null)
        {
            tab.m_ToggleAction();
        }
        return;
    }

    public void BindImage(string name, string assetPath,bool isPath = false, Action _onLoad = null)
    {
        GameObject img_go = gameObject.FindRecursively(name, isPath);
        if (img_go == null)
        {
            LogSystem.LogErrorFormat("cannot find child {0} in window {1}", name, gameObject.name);
            return;
        }

        var img_component = img_go.GetComponent<Image>();
        if (img_component == null)
        {
            LogSystem.LogFormat("cannot find image component for child {0}", name);
        }

        BindImage(img_component, assetPath, _onLoad);
    }

    public void BindImage(Image component, string assetPath, Action _onLoad = null)
    {
        if (component == null)
        {
            LogSystem.LogError("cannot bind image for null component");
            return;
        }

        // Loading is asynchronous. The component is checked again in the callback because it may
        // have been destroyed meanwhile, and param[0] is the loaded asset.
        ResourceManager.LoadRes(assetPath, delegate (object[] param)
       {
           if(component == null)
           {
               return;
           }
           OnImageLoaded((UnityEngine.Object)param[0], new Image[] { component }, _onLoad);

       });

    }

    /// <summary>
    /// A Sprite is assigned and the material cleared. A Texture is wrapped in a new Sprite, and any
    /// other value, null included, clears both sprite and material. _onLoad runs once after all
    /// images, unless components is null.
    /// </summary>
    public void OnImageLoaded(UnityEngine.Object t, Image[] components, Action _onLoad = null)
    {
        if (components == null)
        {
            return;
        }
        for (int i = 0; i < components.Length; i++)
        {
            Image component = components[i];
            if (component == null)
            {
                continue;
            }

            if (t is Sprite)
            {
                Sprite sp = t as Sprite; 
                component.sprite = sp;
                component.material = null;
            }
            else if (t is Texture)
            {
                //还原图片
                Texture2D tx = t as Texture2D;
                // The sprite covers the whole texture, for example Rect(0, 0, 256, 128) for a
                // 256×128 texture, with its pivot at the bottom-left corner.
                var sprite = Sprite.Create(tx, new Rect(0, 0, tx.width, tx.height), Vector2.zero);
                component.sprite = sprite;
            }
            else
            {
                component.sprite = null;
                component.material = null;
            }
        }

        if (_onLoad != null)
        {
            _onLoad();
        }
    }

    public void BindImages(Image[] components, string assetPath, Action _onLoad = null)
    {
        // One load serves every image in the array; null entries are skipped in OnImageLoaded.
        ResourceManager.LoadRes(assetPath, delegate (object[] param)
        {
            if (components == null)
            {
                return;
            }

            OnImageLoaded((UnityEngine.Object)param[0], components, _onLoad);

        });
    }

    protected void CheckImageMaterial()
    {
       
    }

    protected void FindMaterial(Transform t)
    {
        
    }

    /// <summary>
    /// Setting Image.material to null returns each image to the default UI material, and dropping
    /// the lists means the next open starts with none.
    /// </summary>
    protected void DestoryImageMaterial()
    {
        if (materialMap != null)
        {
            foreach (var img in materialMap)
            {
                if (img != null)
                {
                    img.material = null;
                }
            }
        }
        if (orgMaterialMap != null)
        {
            foreach (var img in orgMaterialMap)
            {
                if (img != null)
                {
                    img.material = null;
                }
            }
        }
        materialMap = null;
        orgMaterialMap = null;
    }
    public void BindText(Text txt_component, string text)
    {
        txt_component.text = text;
    }

    public void BindText(string name, string text, bool isPath = false)
    {
        GameObject txt_go = gameObject.FindRecursively(name, isPath);
        if (txt_go == null)
        {
            LogSystem.LogError(string.Format("cannot find child {0} in window {1}", name, gameObject.name));
            return;
        }

        var txt_component = txt_go.GetComponent<Text>();
        // A child without a Text component returns silently, unlike the missing-child case, which
        // logs an error.
        if (txt_component == null)
        {
            return;
        }
        BindText(txt_component, text);
    }

    public void BindSlider(string name, float val)
    {
        GameObject texGo = gameObject.FindChild(name);
        if (texGo == null)
        {
            LogSystem.LogError(string.Format("cannot find child {0} in window {1}",
                name, gameObject.name));
            return;
        }
        var bar_component = texGo.GetComponent<Slider>();
        if(bar_component != null)
        {
            BindSlider(bar_component, val);
        }
        else
        {
            LogSystem.LogError("Not Found Slider Component!");
        }
    }

    /// <summary>
    /// Setting Slider.value invokes onValueChanged when the value changes, so listeners added by
    /// the BindSlider overloads fire.
    /// </summary>
    public void BindSlider(Slider component, float val)
    {
        component.value = val;
    }

    public void BindSlider(string name, UnityAction<float> action)
    {
        GameObject sld_go = gameObject.FindChild(name);
        if (sld_go == null)
        {
            LogSystem.LogError(string.Format("cannot find child {0} in window {1}", name, gameObject.name));
            return;
        }

        var sld_component = sld_go.GetComponent<Slider>();
        if (sld_component == null)
        {
            LogSystem.Log(string.Format("cannot find Slider component for child {0}", name));
            return;
        }

        // Listeners are added without clearing, so binding the same slider twice calls both
        // actions.
        sld_component.onValueChanged.AddListener(action);
    }

    public void BindSlider(Slider slider, UnityAction<float> action)
    {
        if (slider == null)
        {
            LogSystem.LogError(string.Format("cannot bind slider for null component in window {0}", gameObject.name));
            return;
        }
        slider.onValueChanged.AddListener(action);
    }

    /// <summary>
    /// By default this clears existing listeners first; the name overload below never clears, so
    /// repeated calls there stack actions.
    /// </summary>
    public void BindToggle(Toggle component, UnityAction<bool> action, bool isClear = true)
    {
        if (isClear)
        {
            component.onValueChanged.RemoveAllListeners();
        }
        component.onValueChanged.AddListener(action);
    }

    public void BindToggle(string name, UnityAction<bool> action)
    {
        GameObject tog_go = gameObject.FindChild(name);
        if (tog_go == null)
        {
            LogSystem.LogError(string.Format("cannot find child {0} in window {1}", name, gameObject.name));
            return;
        }

        var tog_component = tog_go.GetComponent<Toggle>();
        if (tog_component == null)
        {
            LogSystem.Log(string.Format("cannot find Toggle component for child {0}", name));
            return;
        }

        tog_component.onValueChanged.AddListener(action);
    }

    public Button GetButton(string name)
    {
        GameObject go = gameObject.FindChild(name);
        if (go == null)
        {
            LogSystem.LogError(string.Format("cannot find child {0} in window {1}", name, gameObject.name));
            return null;
        }

        var button = go.GetComponent<Button>();
        if (button == null)
        {
            LogSystem.Log(string.Format("cannot find Toggle component for child {0}", name));
        }
        return button;
    }
    public Text GetText(string name)
    {
        GameObject go = gameObject.FindChild(name);
        if (go == null)
        {
            LogSystem.LogError(string.Format("cannot find child {0} in window {1}", name, gameObject.name));
            return null;
        }

        var txt = go.GetComponent<Text>();
        if (txt == null)
        {
            LogSystem.Log(string.Format("cannot find Toggle component for child {0}", name));
        }
        return txt;
    }

    /// <summary>
    /// Button and text are looked up independently, so either field can be null if its child is
    /// missing.
    /// </summary>
    public ButtonGroup GetButtonGroup(string btnname,string textname)
    {
        return new ButtonGroup()
        {
            button = GetButton(btnname),
            text = GetText(textname)
        };
    }
}
