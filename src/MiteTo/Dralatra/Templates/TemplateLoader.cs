/*
 * Loads each named table asset from the "Tables/" resource folder and caches it. It registers each
 * asset by its runtime type in TemplateManager.TemplateDataDic, then initializes it. A completion
 * callback runs once every requested table has reported in. Tables are queued with AddData and
 * then loaded by StartLoadResourceScriptObjects, which runs the coroutine.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using Assets.Scripts.Launch.Template;
namespace MiteTo.Dralatra.Templates
{
	/// <summary>
	/// 表格文件加载器，生成对象为TemplateData类型。
	/// </summary>
	public class TemplateLoader : MonoBehaviour
	{

		//表格加载完成之后的回调
		private System.Action completeCallback;

		/// <summary>
		/// 测试内存用
		/// </summary>
		public static long totalCount = 0;

		/// <summary>
		/// 测试内存用
		/// </summary>
		public static void CCount(string name, long count)
		{
			totalCount += count;
			LogSystem.LogFormat("total count is {0}, {1} count is {2}", totalCount, name, count);
		}

		/// <summary>
		/// 添加需要加载的表格资源
		/// </summary>
		/// <param name="tableName">表格名</param>
		public void AddData(string tableName)
		{
			// Names are queued in call order; the same name added twice is loaded twice.
			tableNeedtoLoad.Add(tableName);
		}

		public void StartLoadResourceScriptObjects(System.Action completeCallback)
		{
			this.completeCallback = completeCallback;
			// The callback is stored before the coroutine starts, so OnStringFileLoaded can reach
			// it.
			StartCoroutine(LoadResourceScriptObjects());
		}

		//这些表格需要被读取
		public List<string> tableNeedtoLoad = new List<string>();
		/// <summary>
		/// 序列化表格，异步加载
		/// </summary>
		/// <returns></returns>
		public System.Collections.IEnumerator LoadResourceScriptObjects()
		{
			//表格加载flag数组
			bool[] loadStatus = new bool[tableNeedtoLoad.Count];

			//遍历准备被加载的表格
			int index = 0;
			// index counts finished loads, not loop positions, so flags fill slots 0, 1, 2… in
			// completion order.
			for (int i = 0; i < tableNeedtoLoad.Count; i++)
			{
				//加载当前表格
				string strPath = UtilTools.StringBuilder("Tables/", tableNeedtoLoad[i]);
				ResourceManager.LoadRes(strPath, (args) =>
				{
					try
					{
						TemplateData script = (TemplateData)args[0];
						string key = script.name;

						//数据加入缓存
						CacheObjects.PushForeverCache(key, script);

						//加入类型字典
						System.Type t = script.GetType();
						// Only the first asset of a given runtime type is registered; a later one
						// of the same type is still cached and initialized.
						if (!TemplateManager.TemplateDataDic.ContainsKey(t))
						{
							TemplateManager.TemplateDataDic.Add(t, script);
						}

						// Init builds the key dictionary first, then InitTemplates runs each row's
						// own Init.
						script.Init();
						script.InitTemplates();

						//改变表格加载状态数组
						loadStatus[index] = true;

						//表格文件读取完之后，检查是否全部加载结束
						OnStringFileLoaded(index++, loadStatus);
					}
					catch (System.Exception ex)
					{
						// A failing table is logged and leaves its flag false, so the count in
						// OnStringFileLoaded stays below the array length.
						LogSystem.LogErrorFormat("Init template error! path:{0}, exception is : \n {1} ", strPath, ex.ToString());
					}
				});

				//每10个文件中断一次协程
				if (i % 10 == 0)
					yield return null;
			}
		}


		/// <summary>
		/// 表格加载触发点，全部表格加载完成后执行结束回调
		/// </summary>
		/// <param name="iTotal">当前读取的数据表格的序号</param>
		/// <param name="args">加载状态</param>
		private void OnStringFileLoaded(int iTotal, bool[] args)
		{
			int iLoaded = 0;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i])
				{
					iLoaded++;
				}
			}

			// With 3 tables, the third completion sets the last flag and makes iLoaded 3, so the
			// callback fires; an empty list never reaches this check.
			if (iLoaded == args.Length && completeCallback != null)
			{
				completeCallback();
			}
		}
	}
}
