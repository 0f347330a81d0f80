/*
 * Keeps a static registry of UI panels, keyed by the type-name string that typeof(T).ToString()
 * gives. It loads each panel's prefab from "UIPrefab/<name>" through ResourceManager. A coroutine
 * on the single UIManager instance then puts the prefab under the UI camera and registers it. Init
 * must run first: it finds the camera tagged UICamera, adds this component to the camera's parent
 * so that Awake stores the instance used by load callbacks, and fills the layer table.
 * loadingPanels marks names whose load is in flight. Calls aimed at a panel that is not showing
 * wait in mViewCalls until OnPanelOpenFunc receives that panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// 整个UI的管理器
/// 负责UI面板加载 卸载 跳转等操作
/// </summary>
public sealed class UIManager : MonoBehaviour {
    /// <summary>
    /// Receives the panel and the same argument array that was passed or queued with the call.
    /// </summary>
    public delegate void OnCallView(PanelLogic pView, params object[] args);
    //UI管理器的单实例
    private static UIManager mInstance;

    //整个UI存储
    public static Dictionary<string, PanelLogic> panelMap = new Dictionary<string, PanelLogic>();

    //存储正处于加载中的Panel
    static Dictionary<string, bool> loadingPanels = new Dictionary<string, bool>();

    // UI相机
    public static Camera uiCamera = null;

    /// <summary>
    /// Filled once by RegisterAllLayer; a name that is not in it resolves to UILayer.None.
    /// </summary>
    private static Dictionary<string, UILayer> panelLayers = new Dictionary<string, UILayer>();

    /// <summary>
    /// An entry's position is what GetTopPanelIndex reports; HidePanel and ClearAllPanel remove
    /// Top-layer panels from it.
    /// </summary>
    public static List<PanelLogic> topPanels = new List<PanelLogic>();//置顶层的panel

    /// <summary>
    /// Pending calls per panel name, queued by CallPanelFunc while the panel is not showing, then
    /// run once and removed by OnPanelOpenFunc.
    /// </summary>
    static Dictionary<string, List<CallViewStruct>> mViewCalls = new Dictionary<string, List<CallViewStruct>>();

    private class CallViewStruct {
        public string m_funcName;
        public OnCallView m_callBack;
        public object[] m_args;

        /// <summary>
        /// Equality looks only at the delegate, so a second queued call with the same callback but
        /// other function name or arguments counts as a duplicate; when either side has no
        /// callback, the two are never equal, so such entries all queue.
        /// </summary>
        public override bool Equals(object obj) {
            CallViewStruct objCls = obj as CallViewStruct;
            if (objCls == null) {
                return false;
            }

            if (objCls.m_callBack == null) {
                return false;
            }

            return objCls.m_callBack == this.m_callBack;
        }

        /// <summary>
        /// List.Contains relies only on Equals, so the reference-based hash does not affect the
        /// de-duplication in CallPanelFunc.
        /// </summary>
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public void Destroy() {
            this.m_funcName = string.Empty;
            this.m_callBack = null;
            this.m_args = null;
        }
    }

    private void Awake() {
        mInstance = this;
    }

    private void OnDestroy() {
        // The loop runs over a copy, so changes to panelMap during Close or Destroy cannot break
        // it.
        List<PanelLogic> panels = panelMap.Values.ToList();

        for (int i = 0; i < panels.Count; i++) {
            PanelLogic panel = panels[i];
            if (panel != null) {
                panel.Close(true);
                GameObject.Destroy(panel.gameObject);
            }
        }
        panelMap.Clear();
        loadingPanels.Clear();
        mInstance = null;
    }

    public static void Init() {
        // If no object has this tag, uiCamera stays null and the instance is not created, so
        // loaded prefabs are never instantiated.
        GameObject uiCameraGo = GameObject.FindWithTag("UICamera");
        if (uiCameraGo != null) {
            uiCameraGo.transform.parent.gameObject.GetOrAddComponent<UIManager>();
            uiCamera = uiCameraGo.GetComponent<Camera>();
        }
        RegisterAllLayer();
    }

    static void RegisterAllLayer() {
        // Makes repeated Init calls harmless; without this check, Dictionary.Add would throw on
        // the duplicate keys.
        if (panelLayers.ContainsKey(typeof(LoadingPanel).ToString())) return;
        panelLayers.Add(typeof(LoadingPanel).ToString(), UILayer.Loading);
        panelLayers.Add(typeof(MainPanel).ToString(), UILayer.Bottom);
        panelLayers.Add(typeof(SongPanel).ToString(), UILayer.Bottom);
        panelLayers.Add(typeof(AlbumPanel).ToString(), UILayer.Bottom);
        panelLayers.Add(typeof(GamePanel).ToString(), UILayer.Bottom);
        panelLayers.Add(typeof(SystemPromopt).ToString(), UILayer.System);
        panelLayers.Add(typeof(ShopPanel).ToString(), UILayer.System);
        panelLayers.Add(typeof(SkinPanel).ToString(), UILayer.SystemTip);
        panelLayers.Add(typeof(RevivePanel).ToString(), UILayer.SystemTip);
        panelLayers.Add(typeof(GameoverPanel).ToString(), UILayer.SystemTip);
        panelLayers.Add(typeof(InfoPanel).ToString(), UILayer.SystemTip);
        panelLayers.Add(typeof(ScoreModePanel).ToString(), UILayer.SystemTip);
    }

    /// <summary>
    /// The name must match the type's ToString form, which includes any namespace.
    /// </summary>
    public static UILayer GetPanelLayer(string panelName) {
        if (panelLayers.ContainsKey(panelName)) {
            return panelLayers[panelName];
        }
        return UILayer.None;
    }

    public static UILayer GetPanelLayer(PanelLogic panel) {
        if (panelLayers.ContainsKey(panel.panelName)) {
            return panelLayers[panel.panelName];
        }
        return UILayer.None;
    }


    /// <summary>
    /// 获取最上层面板所在的层
    /// </summary>
    public static UILayer GetPresentLayer() {
        // The showing panel on the highest layer draws on top; with none showing the layer is None.
        UILayer layer = UILayer.None;
        foreach (PanelLogic panel in panelMap.Values) {
            // The comparison uses the numeric order of the UILayer values, so a layer declared
            // later in the enum counts as higher.
            if (panel != null && panel.isShowing && GetPanelLayer(panel) > layer) layer = GetPanelLayer(panel);
        }
        return layer;
    }


    /// <summary>
    /// 得到指定在置顶层里面的位置
    /// </summary>
    /// <param name="panel"></param>
    /// <returns></returns>
    public static int GetTopPanelIndex(PanelLogic panel) {
        // Returns 0 both for the first entry and for a panel that is not in the list.
        int index = 0;
        for (int i = 0; i < topPanels.Count; i++) {
            if (topPanels[i] == panel) {
                index = i;
                break;
            }
        }
        return index;
    }

    //更新置顶层，返回到正常显示下的
    public static void UpdateTopUILayer() {
        for (int i = 0; i < topPanels.Count; i++) {
            if (topPanels[i] == null) continue;

            topPanels[i].UpdateUIFlag();
        }
    }

    /// <summary>
    /// 创建面板
    /// </summary>
    /// <typeparam name="T">面板类型</typeparam>
    /// <param name="isShow">创建后是否立即显示</param>
    public static void CreatePanel<T>(bool isShow = true, params object[] showParams) where T : PanelLogic {
        string panelName = typeof(T).ToString();
        // The shop is blocked by name: it shows a tip instead of loading, and it matches only when
        // the type's full name equals the enum name, as for a class in the global namespace.
        if (panelName == EnumItems.UiPanelName.ShopPanel.ToString()) {
            SystemPromopt.ShowTip("提示", "商城暂未开放");
        } else {
            CreatePanel(panelName, isShow, showParams);
        }
    }

    /// <summary>
    /// 根据名称创建面板
    /// </summary>
    public static void CreatePanel(string panelName, bool isShow = true, params object[] showParams) {
        // A request for a name already loading is dropped, together with its isShow and
        // showParams.
        if (loadingPanels.ContainsKey(panelName)) return;
        PanelLogic panel = null;

        // An existing panel is reopened only when it should be shown; it is never loaded again.
        if (panelMap.TryGetValue(panelName, out panel)) {   //面板已创建, 直接显示
            if (isShow) panel.Open(showParams);
        } else {
            BaseLoadPanel(panelName, isShow, showParams);
        }
    }

    /// <summary>
    /// 显示面板
    /// </summary>
    /// <param name="panelScript"></param>
    /// <param name="showParams"></param>
    public static void ShowPanel(PanelLogic panelScript, params object[] showParams) {
        // ContainsValue scans all entries, so only panels registered here can be opened this way.
        if (panelScript != null && panelMap.ContainsValue(panelScript)) {
            panelScript.Open(showParams);
        }
    }

    /// <summary>
    /// 隐藏面板  并且发OnPanelClose
    /// </summary>
    /// <param name="panelScript"></param>
    public static void HidePanel(PanelLogic panelScript) {
        // A panel destroyed on hide leaves panelMap, so a later CreatePanel loads it again; one
        // kept is only hidden and stays for ShowPanel and CreatePanel.
        if (panelScript != null && panelMap.ContainsValue(panelScript) && panelScript.isShowing) {
            if (GetPanelLayer(panelScript) == UILayer.Top) {
                topPanels.Remove(panelScript);
                UpdateTopUILayer();
            }
            // Close runs before the object is destroyed or deactivated, so the panel's close
            // handling still finds its GameObject.
            panelScript.Close(true);
            if (panelScript.bDestoryOnHide) {
                panelMap.Remove(panelScript.panelName);
                GameObject.Destroy(panelScript.gameObject);
            } else {
                panelScript.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 加载UIPanle
    /// </summary>
    /// <param name="panelName">panel name.</param>
    static void BaseLoadPanel(string panelName, bool isShow, object[] showParams = null) {
        // Marked before the request, so CreatePanel calls made while it is pending return at the
        // loading check.
        loadingPanels[panelName] = true;
        // For example, MainPanel loads from "UIPrefab/MainPanel".
        string strPath = UtilTools.StringBuilder("UIPrefab/", panelName);

        ResourceManager.LoadRes(strPath, (args) => {
            if (args[0] != null) {
                GameObject prefab = args[0] as GameObject;
                // The load was cancelled, or ClearAllPanel emptied loadingPanels, while in flight;
                // the prefab is dropped and the name is freed for a new load.
                if (!loadingPanels.ContainsKey(panelName) || !loadingPanels[panelName]) {
                    loadingPanels.Remove(panelName);
                    return;
                }
                // OnPanelLoaded has no yield before registering, so the panel is registered within
                // this same callback.
                mInstance.StartCoroutine(mInstance.OnPanelLoaded(panelName, prefab, isShow, showParams));
            }
        });
    }

    /// <summary>
    /// Acts only while that load is pending and wanted: setting the flag to false makes the load
    /// callback drop the prefab, and the panelMap entry is removed.
    /// </summary>
    public static void HideUILoadingPanel(bool isUI = false) {
        bool isShow = false;
        if (loadingPanels.TryGetValue(EnumItems.UiPanelName.UILoadingPanel.ToString(), out isShow)) {
            if (isShow) {
                loadingPanels[EnumItems.UiPanelName.UILoadingPanel.ToString()] = false;
                panelMap.Remove(EnumItems.UiPanelName.UILoadingPanel.ToString());
            }
        }
    }

    /// <summary>
    /// 面板加载回调
    /// </summary>
    /// <param name="panelName"></param>
    /// <param name="panelObj"></param>
    public IEnumerator OnPanelLoaded(string panelName, GameObject panelObj, bool isShow, object[] showParams) {
        PanelLogic panelScript = null;
        GameObject panelGo = null;


        // Needs both the prefab and the UI camera; without either, only a warning is logged and
        // nothing is registered.
        if (panelObj != null && uiCamera != null) {
            panelGo = GameObject.Instantiate(panelObj) as GameObject;
            panelGo.name = panelName;
            panelGo.transform.AttachTo(uiCamera.transform);
        } else {
            LogSystem.LogWarningFormat("Error:: prefab " + panelName + "  transCam:" + (uiCamera != null ? uiCamera.name : "null"));
        }

        if (panelGo != null) {
            // Because the object is inactive, the component added next does not get Awake until
            // the object is first activated, which is after Init below.
            panelGo.SetActive(false); //初始化PanelLogic

            // The panel name doubles as the script type name, resolved with Type.GetType, so each
            // panel class must be named like its prefab.
            panelScript = panelGo.AddComponent(Type.GetType(panelName)) as PanelLogic;
            Canvas panelCanvas = panelGo.GetComponent<Canvas>();
            if (panelCanvas != null) {
                panelCanvas.worldCamera = uiCamera;
            }

            if (panelScript == null) {
                LogSystem.LogErrorFormat("panel: {0} is missing it's panellogic.", panelName);
                // Frees the name and drops the instance, which no panel script can close.
                loadingPanels.Remove(panelName);
                GameObject.Destroy(panelGo);
                yield break;
            }

            // Clearing the loading mark and registering happen together, so from here on
            // CreatePanel finds the panel in panelMap.
            if (loadingPanels.ContainsKey(panelName)) {
                loadingPanels.Remove(panelName);

                panelMap[panelName] = panelScript;
                // Init runs before any Open, so the panel knows its name when it is first shown.
                panelScript.Init(panelName);

                if (isShow) panelScript.Open(showParams);
            }

        }
    }

    /// <summary>
    /// 销毁面板 
    /// </summary>
    /// <typeparam name="T">面板类型</typeparam>
    public static void DestroyPanel<T>() where T : PanelLogic {
        // Unlike HidePanel and ClearAllPanel, this does not call Close and does not touch
        // topPanels.
        string panelName = typeof(T).ToString();
        if (panelMap.ContainsKey(panelName)) {
            GameObject panelObj = panelMap[panelName].gameObject;
            if (panelObj != null) {
                panelMap.Remove(panelName);
                GameObject.Destroy(panelObj);
            }
        }
    }

    /// <summary>
    /// 查询是否存在面板实例
    /// </summary>
    /// <typeparam name="T">面板类型</typeparam>
    public static bool HasPanel<T>() where T : PanelLogic {
        PanelLogic panel;
        // The null check also catches a panel whose object Unity has destroyed, which the string
        // overload, looking only at the key, does not.
        if (panelMap.TryGetValue(typeof(T).ToString(), out panel)) {
            if (panel != null) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 查询是否存在面板实例
    /// </summary>
    public static bool HasPanel(string panelName) {
        return panelMap.ContainsKey(panelName);
    }

    /// <summary>
    /// 根据类型, 获取面板GameObject
    /// 警告: 使用风险自负
    /// </summary>
    /// <typeparam name="T">面板类型</typeparam>
    public static GameObject GetPanelGameObject<T>() where T : PanelLogic {
        PanelLogic panelScript = GetPanelScript<T>();
        if (panelScript != null) return panelScript.gameObject;
        return null;
    }

    /// <summary>
    /// 根据类型, 获取面板脚本
    /// 无实例则返回null
    /// </summary>
    /// <typeparam name="T">面板类型</typeparam>
    public static T GetPanelScript<T>() where T : PanelLogic {
        PanelLogic panel = null;
        if (panelMap.TryGetValue(typeof(T).ToString(), out panel)) {
            // Returns null when the registered panel is not a T.
            return panel as T;
        }
        return null;
    }

    /// <summary>
    /// 根据类型, 获取面板脚本
    /// 无实例则返回null
    /// </summary>
    /// <param name="panelScriptName"></param>
    /// <returns></returns>
    public static PanelLogic GetPanelScript(string panelScriptName) {
        PanelLogic panel = null;
        if (panelMap.TryGetValue(panelScriptName, out panel)) {
            return panel;
        }
        return null;
    }

    /// <summary>
    /// 面板是否实例化
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static bool BPanelRunning<T>() where T : PanelLogic {
        GameObject tPanelGoScript = GetPanelGameObject<T>();
        return tPanelGoScript != null ? true : false;
    }

    /// <summary>
    /// 获取当前相机
    /// </summary>
    public static Camera GetCurrentCamera() {
        return uiCamera;
    }


    /// <summary>
    /// Keys use the type's ToString, the same form CallPanelFunc&lt;T&gt; queues under. Each queued
    /// entry first gets its SendMessage, then its callback if AsyncTrigger accepts the callback's
    /// target. Entries run in queue order and the list is removed, so each runs only once.
    /// </summary>
    public static void OnPanelOpenFunc(PanelLogic panel) {
        if (panel == null) return;

        Type t = panel.GetType();
        List<CallViewStruct> callBacks = null;
        string tName = t.ToString();
        if (mViewCalls.TryGetValue(tName, out callBacks)) {
            if (callBacks != null) {
                for (int i = 0; i < callBacks.Count; i++) {
                    CallViewStruct callViewStruct = callBacks[i];
                    if (!String.IsNullOrEmpty(callViewStruct.m_funcName)) {
                        // Unity's SendMessage passes the object[] as one argument, so the
                        // receiving method must take the array.
                        panel.SendMessage(callViewStruct.m_funcName, callViewStruct.m_args);
                    }

                    if (callViewStruct != null && callViewStruct.m_callBack != null && AsyncTrigger.IsTargetValid(callViewStruct.m_callBack.Target)) {
                        callViewStruct.m_callBack(panel, callViewStruct.m_args);
                    }
                }
            }            

            mViewCalls.Remove(tName);
        }
    }

    /// <summary>
    /// 调用view函数方法
    /// </summary>
    public static void CallPanelFunc<T>(string funcName, OnCallView callback, params object[] args) where T : PanelLogic {
        // A null funcName is allowed, in which case only the callback runs.
        Type type = typeof(T);
        CallPanelFunc<T>(type.ToString(), funcName, callback, args);
    }

    public static void CallPanelFunc<T>(OnCallView callback, params object[] args) where T : PanelLogic {
        Type type = typeof(T);
        CallPanelFunc<T>(type.ToString(), null, callback, args);
    }

    public static void CallPanelFunc<T>(string panelName, string funcName, OnCallView callback, params object[] args) where T : PanelLogic {
        // A panel registered under this name but not of type T counts as not shown and the call is
        // queued.
        T pView = GetPanelScript(panelName) as T;
        if (pView != null && pView.IsShow()) {
            if (!string.IsNullOrEmpty(funcName)) {
                pView.SendMessage(funcName, args);
            }

            if (callback != null) {
                callback.Invoke(pView, args);
            }
        } else {
            // Queuing does not create or load the panel; the call waits until OnPanelOpenFunc is
            // given it.
            CallViewStruct callViewStruct = new CallViewStruct();
            callViewStruct.m_funcName = funcName;
            callViewStruct.m_callBack = callback;
            callViewStruct.m_args = args;
            if (mViewCalls.ContainsKey(panelName)) {
                if (!mViewCalls[panelName].Contains(callViewStruct)) {
                    mViewCalls[panelName].Add(callViewStruct);
                }
            } else {
                List<CallViewStruct> list = new List<CallViewStruct>();
                list.Add(callViewStruct);
                mViewCalls.Add(panelName, list);
            }
        }
    }

    /// <summary>
    /// 关闭并销毁所有面板
    /// </summary>
    public static void ClearAllPanel() {
        // Clearing loadingPanels makes in-flight loads discard their prefab; queued calls in
        // mViewCalls are kept.
        foreach (var item in panelMap) {
            PanelLogic panel = item.Value;
            if (panel != null) {
                if (GetPanelLayer(panel) == UILayer.Top) {
                    topPanels.Remove(panel);
                }
                panel.Close(true);
                GameObject.Destroy(panel.gameObject);
            }
        }
        topPanels.Clear();
        panelMap.Clear();
        loadingPanels.Clear();
    }
}
