/*
 * Wrappers that let Unity's serializer handle lists and dictionaries, since it cannot serialize a
 * Dictionary directly. The dictionary wrappers copy entries into parallel key and value lists
 * before serialization and rebuild the dictionary from them afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
/// <summary>
/// 序列化工具类。
/// </summary>
[Serializable]
public class Serialization<T>
{
	[SerializeField]
	List<T> target;
	public List<T> ToList()  { return target; }
	
	public Serialization(List<T> target)
	{
		this.target = target;
	}
}
 
[Serializable]
public class Serialization<TKey, TValue>: ISerializationCallbackReceiver
{
	[SerializeField]
	List<TKey> keys;
	[SerializeField]
	List<TValue> values;
 
	Dictionary<TKey, TValue> target;
	public Dictionary<TKey, TValue> ToDictionary() { return target; }
 
	public Serialization(Dictionary<TKey, TValue> target)
	{
		this.target = target;
	}
 
	public void OnBeforeSerialize()
	{
		// Keys and Values enumerate in the same order, so index i in both lists belongs to one
		// entry.
		keys = new List<TKey>(target.Keys);
		values = new List<TValue>(target.Values);
	}
 
	public void OnAfterDeserialize()
	{
		// Pairs entries only up to the shorter list's length, so extra keys or values are dropped,
		// and a duplicate key makes Add throw.
		var count = Math.Min(keys.Count, values.Count);
		target = new Dictionary<TKey, TValue>(count);
		for(var i = 0; i < count; ++i)
		{
			target.Add(keys[i], values[i]);
		}
	}
}

/// <summary>
/// 可划转的字典的序列化公式类。
/// </summary>
[Serializable]
public class SerializationEx<TKey, TValue>: ISerializationCallbackReceiver
{
	[SerializeField]
	List<TKey> keys;
	[SerializeField]
	List<TValue> values;
 
	DictionaryEx<TKey, TValue> target;
	public DictionaryEx<TKey, TValue> ToDictionary() { return target; }
 
	public SerializationEx(DictionaryEx<TKey, TValue> target)
	{
		this.target = target;
	}
 
	public void OnBeforeSerialize()
	{
		keys = new List<TKey>(target.Keys);
		values = new List<TValue>(target.Values);
	}
 
	public void OnAfterDeserialize()
	{
		var count = Math.Min(keys.Count, values.Count);
		// Rebuilding through DictionaryEx.Add also refills its key-order list in the saved order.
		target = new DictionaryEx<TKey, TValue>();
		for(var i = 0; i < count; ++i)
		{
			target.Add(keys[i], values[i]);
		}
	}
}
