/*
 * Skin table row read from XML attributes and keyed by ID; SkinInfoData holds these rows.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

using Assets.Scripts.Launch.Template;

[System.Serializable]
[XmlType(TypeName = "Item")]
public class SkinInfo : ITemplate<int>
{
    /// <summary>
    /// Private SerializeField backing fields let Unity store the values in the asset, while the
    /// public properties carry the XML attribute names.
    /// </summary>
    [SerializeField]
    private int _ID;
    [SerializeField]
    private string _Name;
    [SerializeField]
    private string _IconPath;
    [SerializeField]
    private string _SkinRoot;
    [SerializeField]
    private int _UnLockCoin;

    [XmlAttribute("ID")]
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }
    [XmlAttribute("Name")]
    public string Name
    {
        get { return _Name; }
        set { _Name = value; }
    }
    [XmlAttribute("IconPath")]
    public string IconPath
    {
        get { return _IconPath; }
        set { _IconPath = value; }
    }
    [XmlAttribute("SkinRoot")]
    public string SkinRoot
    {
        get { return _SkinRoot; }
        set { _SkinRoot = value; }
    }
    [XmlAttribute("UnLockCoin")]
    public int UnLockCoin
    {
        get { return _UnLockCoin; }
        set { _UnLockCoin = value; }
    }

    /// <summary>
    /// ID becomes the dictionary key; when two rows share an ID, only the first is kept.
    /// </summary>
    public int GetKey()
    {
        return ID;
    }
    /// <summary>
    /// Skins need no derived fields.
    /// </summary>
    public void Init()
    {

    }
}

/// <summary>
/// Keyed by SkinInfo.ID.
/// </summary>
public class SkinInfoData : TemplateDict<int, SkinInfo>
{

}
