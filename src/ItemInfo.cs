/*
 * Describes an item row from an XML table, keyed by its string ID through GetKey, with name and
 * icon path mapped from attributes. Init does nothing here, and ItemInfoData collects these rows
 * into a string-keyed table.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
[XmlType("Item")]
public class ItemInfo : ITemplate<string>
{
    [SerializeField]  private string _ID;
    [SerializeField]  private string _Name;
    [SerializeField]  private string _IconPath;

    [XmlAttribute("ID")]
    public string ID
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

    public string GetKey()
    {
        return ID;
    }

    public void Init()
    {


    }

}

public class ItemInfoData : TemplateDict<string, ItemInfo>
{
}
