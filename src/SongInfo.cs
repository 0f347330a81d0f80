/*
 * Song table row whose scalar settings are read from XML attributes. Several settings arrive as
 * delimited strings that Init turns into arrays and colors. The raw strings are stored in
 * Unity-serialized private fields. The parsed results live in XmlIgnore public fields, which are
 * filled only once Init has run. SongInfoData keys the rows by ID.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

using Assets.Scripts.Launch.Template;

[System.Serializable]
[XmlType(TypeName = "Item")]
public class SongInfo : ITemplate<int>
{
    [SerializeField]
    private int _ID;
    [SerializeField]
    private int _Level;
    [SerializeField]
    private int _Open;
    [SerializeField]
    private float _TotleTime;
    [SerializeField]
    private string _Name;
    [SerializeField]
    private string _LrcPath;
    [SerializeField]
    private string _MapPath;
    [SerializeField]
    private string _MusicPath;
    [SerializeField]
    private string _SympleMusicPath;
    [SerializeField]
    private float _OffsetTime;
    [SerializeField]
    private int _Star;

    /// <summary>
    /// Raw text with values separated by ';'. XmlIgnore on the parsed array below keeps the
    /// serializer from treating that array as an XML element.
    /// </summary>
    [SerializeField]
    private string _CountDownpoints;
    [XmlIgnore]
    public float[] countDownpoints;            //倒计时的出现时间点

    [SerializeField]
    private string _Tips;
    [XmlIgnore]
    public string[] tips;           //tips

    [SerializeField]
    private string _ColorChangeTime;
    [XmlIgnore]
    public float[] colorChangeTimes;           //底色改变时间点

    /// <summary>
    /// Raw text with values separated by ','; Init reads the first three as red, green and blue on
    /// a 0–255 scale.
    /// </summary>
    [SerializeField]
    private string _ColorBase;
    [XmlIgnore]
    public Color colorBase;             //底色RGB

    [SerializeField]
    private string _ColorChange;
    [XmlIgnore]
    public Color colorChange;           //改变后的底色RGB

    [XmlAttribute("ID")]
    public int ID
    {
        get { return _ID; }
        set { _ID = value; }
    }
    [XmlAttribute("Level")]
    public int Level
    {
        get { return _Level; }
        set { _Level = value; }
    }
    [XmlAttribute("Open")]
    public int Open
    {
        get { return _Open; }
        set { _Open = value; }
    }
    [XmlAttribute("TotleTime")]
    public float TotleTime
    {
        get { return _TotleTime; }
        set { _TotleTime = value; }
    }
    [XmlAttribute("Name")]
    public string Name
    {
        get { return _Name; }
        set { _Name = value; }
    }
    [XmlAttribute("LrcPath")]
    public string LrcPath
    {
        get { return _LrcPath; }
        set { _LrcPath = value; }
    }
    [XmlAttribute("MapPath")]
    public string MapPath
    {
        get { return _MapPath; }
        set { _MapPath = value; }
    }
    [XmlAttribute("MusicPath")]
    public string MusicPath
    {
        get { return _MusicPath; }
        set { _MusicPath = value; }
    }
    [XmlAttribute("SympleMusicPath")]
    public string SympleMusicPath
    {
        get { return _SympleMusicPath; }
        set { _SympleMusicPath = value; }
    }

    [XmlAttribute("OffsetTime")]
    public float OffsetTime
    {
        get { return _OffsetTime; }
        set { _OffsetTime = value; }
    }
    [XmlAttribute("Star")]
    public int Star
    {
        get { return _Star; }
        set { _Star = value; }
    }
    [XmlAttribute("CountDownpoints")]
    public string CountDownpoints
    {
        get { return _CountDownpoints; }
        set { _CountDownpoints = value; }
    }
    [XmlAttribute("Tips")]
    public string Tips
    {
        get { return _Tips; }
        set { _Tips = value; }
    }
    [XmlAttribute("ColorChangeTime")]
    public string ColorChangeTime
    {
        get { return _ColorChangeTime; }
        set { _ColorChangeTime = value; }
    }
    [XmlAttribute("ColorBase")]
    public string ColorBase
    {
        get { return _ColorBase; }
        set { _ColorBase = value; }
    }
    [XmlAttribute("ColorChange")]
    public string ColorChange
    {
        get { return _ColorChange; }
        set { _ColorChange = value; }
    }

    /// <summary>
    /// ID is the lookup key used by SongInfoData.
    /// </summary>
    public int GetKey()
    {
        return ID;
    }
    /// <summary>
    /// Fields whose raw string is null or empty are left untouched: arrays stay null and colors
    /// keep their previous value.
    /// </summary>
    public void Init()
    {
        // Example: "1.5;3;4.25" splits into three parts, giving countDownpoints of length 3
        // holding 1.5, 3 and 4.25.
        if (!string.IsNullOrEmpty(CountDownpoints))
        {
            string[] tString = CountDownpoints.Split(';');
            countDownpoints = new float[tString.Length];
            for (int n = 0; n < countDownpoints.Length; n++)
            {
                countDownpoints[n] = UtilTools.FloatParse(tString[n]);
            }
        }
        if (!string.IsNullOrEmpty(Tips))
        {
            // Tips keep their text exactly as written, split only on ';'.
            tips = Tips.Split(';');
        }
        if (!string.IsNullOrEmpty(ColorChangeTime))
        {
            string[] tString = ColorChangeTime.Split(';');
            colorChangeTimes = new float[tString.Length];
            for (int n = 0; n < tString.Length; n++)
            {
                colorChangeTimes[n] = UtilTools.FloatParse(tString[n]);
            }
        }
        // Example: "255,128,0" gives r 1, g about 0.502 and b 0. Alpha stays 0 because new Color()
        // zeroes all four components. A value with fewer than three parts throws
        // IndexOutOfRangeException.
        if (!string.IsNullOrEmpty(ColorBase))
        {
            string[] tString = ColorBase.Split(',');
            colorBase = new Color();
            colorBase.r = UtilTools.FloatParse(tString[0]) / 255.0f;
            colorBase.g = UtilTools.FloatParse(tString[1]) / 255.0f;
            colorBase.b = UtilTools.FloatParse(tString[2]) / 255.0f;
        }
        if (!string.IsNullOrEmpty(ColorChange))
        {
            string[] tString = ColorChange.Split(',');
            colorChange = new Color();
            colorChange.r = UtilTools.FloatParse(tString[0]) / 255.0f;
            colorChange.g = UtilTools.FloatParse(tString[1]) / 255.0f;
            colorChange.b = UtilTools.FloatParse(tString[2]) / 255.0f;
        }
    }
}

/// <summary>
/// Keyed by SongInfo.ID.
/// </summary>
public class SongInfoData : TemplateDict<int, SongInfo>
{

}
