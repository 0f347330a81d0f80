/*
 * XML root list type and the simple key/value row used by text tables.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

using System.Collections.Generic;
using Assets.Scripts.Launch.Template;

//通用泛型 MyList
[System.Serializable]
[XmlRoot("Object")]
public class MyList<T> : List<T>
{

}

//文本的表格 a=b
[System.Serializable]
public class TxtTemplate : ITemplate<string>
{
    [SerializeField]
    private string _Key;
    [SerializeField]
    private string _Value;

    public string Key
    {
        get { return _Key; }
        set { _Key = value; }
    }
    public string Value
    {
        get { return _Value; }
        set { _Value = value; }
    }
    /// <summary>
    /// Key doubles as the lookup key.
    /// </summary>
    public virtual string GetKey()
    {
        return _Key;
    }
    public virtual void Init()
    {
    }
}
