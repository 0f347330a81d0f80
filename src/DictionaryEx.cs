/*
 * A Dictionary that also records its keys in insertion order in mList. Add, Remove, the indexer
 * setter and Clear keep that list in step with the table.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 可以反转的字典。
/// </summary>
public class DictionaryEx<TKey, TValue>: Dictionary<TKey, TValue>
{
	//为了key的反转引入的list

	public List<TKey> mList = new List<TKey>();

	//添加元素的时候存储key的顺序

	public void Add (TKey tkey, TValue tvalue)
	{
		mList.Add (tkey);
		base.Add (tkey, tvalue);
	}

	//删除元素的时候删除掉存在的引用

	public bool Remove(TKey tkey)
	{
		mList.Remove(tkey);
		return base.Remove(tkey);
	}


	public new TValue this[TKey tkey] {
		get { return base[tkey]; }
		set {
			if(ContainsKey(tkey))
				base[tkey] = value;
			else
				Add(tkey, value);
		}
	}

	public bool ContainsKey(TKey tkey)
	{
		// Searches the order list rather than the hash table, so this lookup is a linear scan.
		return mList.Contains(tkey);
	}

	public new void Clear()
	{
		mList.Clear();
		base.Clear();
	}
}
