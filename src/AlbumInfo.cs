/*
 * Holds one album row read from an XML table. Each public property maps an XML attribute onto a
 * Unity-serialized backing field, and GetKey exposes the integer ID for table lookup. Init must
 * run before needSongs is read, since it is the only code that fills it from NeedSongs.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
[XmlType("Item")]
public class AlbumInfo : ITemplate<int>
{
    [SerializeField]  private int _ID;
    [SerializeField]  private string _Name;
    [SerializeField]  private string _IconPath;
    [SerializeField]  private string _Contains;
    [SerializeField]  private string _NeedSongs;

    /// <summary>
    /// Filled only by Init and left null when NeedSongs is null or empty.
    /// </summary>
    [XmlIgnore]
    public string[] needSongs;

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

    [XmlAttribute("Contains")]
    public string Contains
    {
        get { return _Contains; }
        set { _Contains = value; }
    }

    [XmlAttribute("NeedSongs")]
    public string NeedSongs
    {
        get { return _NeedSongs; }
        set { _NeedSongs = value; }
    }

    public int GetKey()
    {
        return ID;
    }

    public void Init()
    {
        if (!string.IsNullOrEmpty(NeedSongs))
        {
            // For example "3:0.5;4:0.8" gives two entries, which Player.CheckUnLockAlbum later
            // splits on ':' into song ID and required completion.
            needSongs = NeedSongs.Split(';');
        }


    }

    [SerializeField]
    private int _UnLockCoin;
    [XmlAttribute("UnLockCoin")]
    public int UnLockCoin
    {
        get { return _UnLockCoin; }
        set { _UnLockCoin = value; }
    }
}
