/*
 * Keyed table asset. Build, BuildString and BuildIni fill the data array from XML or "key=value"
 * text. Init then copies the rows into dataMap, keyed by each row's GetKey. InitTemplates runs
 * each row's own Init. Lookups read dataMap, so they find nothing until Init has run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using Assets.Scripts.Launch.Template;
using UnityEngine;


/// <summary>
/// 对应字典结构的数据，
/// 有一个K类型的关键字，定位一行数据 例如 A:{a=1,b=2,c=3}, B:{a=1,b=2,c=3},"A"在xml里指定为某一列关键字
    /// 
/// 典型使用：数据量很大时候需要精准定位的数据
/// 
/// </summary>
/// <typeparam name="K">元素关键字的数据类型</typeparam>
/// <typeparam name="T">元素类型</typeparam>

public class TemplateDict<K, T> : TemplateData
{
	//这个是方便序列化的中间数据
	public T[] data;
	
	//单例
	protected TemplateDict<K, T> InstanceDic;

	/// <summary>
	/// Filled only by InitInternal; the first row with a given key wins.
	/// </summary>
	private Dictionary<K, T> dataMap = new Dictionary<K, T>();
	//构造函数
	public TemplateDict()
	{
		
	}

	/// <summary>
	/// 相当于Awake
	/// </summary>
	public override void Init()
	{
		InstanceDic = this;

		// With no data, dataMap stays empty and OnFinished is never called.
		if (InstanceDic.data != null)
		{
			InitInternal();
		}
	}

	/// <summary>
	/// 从序列化的xml文本生成List<T>类型的TemplateData
	/// </summary>
	public override void Build(TextAsset text)
	{
		// The Build methods replace data but do not rebuild dataMap; Init must run afterward.
		InstanceDic = this;

		//序列化MyList
		MyList<T> templates = PluginXmlUtil.Deserialize(typeof(MyList<T>), text.text) as MyList<T>;

		//把转换好的数据拷贝一份
		data = templates.ToArray();
	}

	/// <summary>
	/// 从序列化的xml文本生成List<T>类型的TemplateData
	/// </summary>
	public override void BuildString(string text)
	{
		InstanceDic = this;

		//序列化MyList
		MyList<T> templates = PluginXmlUtil.Deserialize(typeof(MyList<T>), text) as MyList<T>;

		//把转换好的数据拷贝一份
		data = templates.ToArray();
	}

	/// <summary>
	/// 解析带等号或换行字符串
	/// </summary>
	public override void BuildIni(string text)
	{
		// T must expose settable string properties named Key and Value; if either is missing,
		// GetProperty returns null and SetValue throws.
		List<T> tList= new List<T>();
		// One '=' anywhere puts the whole text in pair mode, and lines without '=' are then
		// dropped.
		if (text.Contains("="))
		{
			string[] tLines = text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			for (int j = 0; j < tLines.Length; j++)
			{
				T t = Activator.CreateInstance<T>();
				Type type = t.GetType();

				// The limit of 2 splits at the first '=' only: "title=a=b" gives Key "title" and
				// Value "a=b". A line like "a=" leaves one part and is dropped.
				string[] tString = tLines[j].Split(new string[] { "=" }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (tString.Length == 2)
				{
					PropertyInfo pInfo = type.GetProperty("Key");
					pInfo.SetValue(t, tString[0], null);

					PropertyInfo v = type.GetProperty("Value");
					// The literal "[n]" in a value becomes a real line break.
					v.SetValue(t, tString[1].Replace("[n]", "\n"), null);
					tList.Add(t);
				}
			}
		}
		else
		{
			// Without any '=', each non-empty line serves as both key and value.
			string[] tLines = text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			for (int j = 0; j < tLines.Length; j++)
			{
				T t = Activator.CreateInstance<T>();
				Type type = t.GetType();

				PropertyInfo pInfo = type.GetProperty("Key");
				pInfo.SetValue(t, tLines[j], null);

				PropertyInfo v = type.GetProperty("Value");
				v.SetValue(t, tLines[j], null);
				tList.Add(t);
			}
		}
		//把转换好的数据拷贝一份
		data = tList.ToArray();
	}



	public override IEnumerable<object> GetData()
	{
		if (InstanceDic.data == null)
		{
			yield break;
		}

		foreach (var item in InstanceDic.data)
		{
			yield return item;
		}
	}

	public override bool isEmpty()
	{
		// True both for no array and for an empty one.
		return (data == null || data.Length <= 0);
	}

	/// 内部数据初始化，内部调用
	protected bool InitInternal()
	{
		//清空字典数据
		InstanceDic.dataMap.Clear();
		//遍历List<T>表格数据
		int count = 0;
		foreach (T t in InstanceDic.data)
		{
			count++;
			// T must implement ITemplate<K>; otherwise the cast throws InvalidCastException.
			K key = ((ITemplate<K>)t).GetKey();
			//重复出现的关键字，不计入dataMap
			if (InstanceDic.dataMap.ContainsKey(key))
			{
				continue;
			}
			//往dataMap中增加数据，通过关键字索引
			InstanceDic.dataMap.Add(key, t);
			//一条数据初始化完成，增加缓存(当前没动作)
			OnRowFinished(t);
		}
		OnFinished();
		return true;
	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	public override void InitTemplates()
	{
		// A null data array makes this foreach throw.
		foreach (T t in data)
		{
			((ITemplate<K>)t).Init();
		}
	}

	/// <summary>
	/// 一行数据结束，额外操作（鸡肋）
	/// </summary>
	protected virtual void OnRowFinished(T template)
	{

	}

	/// <summary>
	/// 整个文件数据结束，额外操作（鸡肋）
	/// </summary>
	protected virtual void OnFinished()
	{

	}


	/// <summary>
	///     根据给定的Key来查询对应的对象
	/// </summary>
	public T GetTemplate(K entry)
	{
		// A missing key logs a warning unless the key's text is empty, then returns default(T).
		T result = default(T);
		if (!InstanceDic.dataMap.TryGetValue(entry, out result))
		{
			if(!string.IsNullOrEmpty(entry.ToString()))
				LogSystem.LogWarning(string.Format("Can't find data with {0} at {1} template，<color=#FF0000>请相关策划注意！！！</color>", entry, typeof(T)));
			return default(T);
		}
		return result;
	}

	/// <summary>
	/// This does not override the base GetAll, so a call through a TemplateData reference runs the
	/// base version and gets null.
	/// </summary>
	public T[] GetAll()
	{
		return data;
	}

	public bool HasTemplate(K entry)
	{
		return dataMap.ContainsKey(entry);
	}

	/// <summary>
	/// Visits unique-key rows only, in dictionary enumeration order.
	/// </summary>
	public void Visit(Action<T> func)
	{
		if (dataMap != null && func != null)
		{
			foreach (T v in dataMap.Values)
			{
				func(v);
			}
		}
	}
	/// <summary>
	/// Returns an empty array, never null, when func is null or nothing matches.
	/// </summary>
	public T[] QueryAll(Func<T, bool> func)
	{
		List<T> result = new List<T>();
		if (dataMap != null && func != null)
		{
			foreach (T v in dataMap.Values)
			{
				if (func(v))
				{
					result.Add(v);
				}
			}
		}

		return result.ToArray();
	}
	/// <summary>
	/// Returns the first match in dictionary order, or default(T).
	/// </summary>
	public T Query(Func<T, bool> func)
	{
		if (dataMap != null && func != null)
		{
			foreach (T v in InstanceDic.dataMap.Values)
			{
				if (func(v))
				{
					return v;
				}
			}
		}

		return default(T);
	}


}
