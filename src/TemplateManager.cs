/*
 * Static registry of loaded table assets, keyed by runtime type. Init creates a TemplateLoader
 * GameObject, queues three tables, and starts loading. When loading completes, it destroys the
 * loader and invokes the caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;
using MiteTo.Dralatra.Templates;

public class TemplateManager
{

    //能管理所有组件当前加载的所有数据库（类是这些数据库）
    public static Dictionary<System.Type, object> TemplateDataDic { get { return templateDataDic; } }
    private static Dictionary<System.Type, object> templateDataDic = new Dictionary<System.Type, object>();
    //数据表格加载器
    private static TemplateLoader loader; //加载出所有的数据库（类是这些数据库，这些数据库是Resource/Tables下的所有表格数据）
    private static System.Action completeCallback = null; //数据中心onFinish回调

    /// <summary>
    /// 初始化数据表格，包括静态的数据库和动态的数据库
    /// </summary>
    /// <param name="callback"></param>
    public static void Init(System.Action callback)
    {
        completeCallback = callback;

        // After completion the loader is destroyed. Unity's overloaded == then treats the stored
        // reference as null, so the next Init builds a new loader.
        if (loader == null)
        {
            GameObject go = new GameObject("TemplateLoader");
            loader = go.AddComponent<TemplateLoader>();
        }
		// Each name resolves to "Tables/<name>" inside TemplateLoader.
		loader.AddData("AlbumInfo");
		loader.AddData("SongInfo");
		loader.AddData("SkinInfo");
		
		loader.StartLoadResourceScriptObjects(OnCompleted);
    }

    /// <summary>
    /// 数据表格初始化完成
    /// </summary>
    private static void OnCompleted()
    {
        //销毁数据读取Loader
        if (loader != null)
        {
            // Destroying the GameObject also ends the loader's coroutine.
            GameObject.Destroy(loader.gameObject);
        }
        //通知上层，数据库初始化完毕
        if (completeCallback != null)
        {
            completeCallback();
        }
    }

    /// <summary>
    /// 通过数据库的类获得数据库
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T GetTemplateData<T>() where T : TemplateData
    {
        // Lookup uses the exact runtime type, so T must be the concrete asset class, such as
        // SongInfoData; asking for a base type returns null.
        if (templateDataDic.ContainsKey(typeof(T)))
        {
            return (T)templateDataDic[typeof(T)];
        }
        return null;
    }
}
