/*
 * Holds the player's saved settings and progress, and serializes them as values keyed by name
 * through ISerializable. The parameterless constructor sets defaults and a fresh lowercase GUID as
 * appId. The deserializing constructor reads each field back under the same key that GetObjectData
 * writes. Save passes the object to SaveLoad.SaveData, which writes it with BinaryFormatter.
 */
using UnityEngine;
using System;


[Serializable]
public class CSData : System.Runtime.Serialization.ISerializable
{

	public CSData()
	{

        // These defaults apply only to a new save. Fields not set here start at zero, false or
        // null, so string fields such as unlockedAlbum stay null until something assigns them.
        usedSkin = 1;
        tiliCount = 5;
        defaultRecord = false;
        songOffset = 0.5f;

        System.Guid guid = System.Guid.NewGuid();
        // NewGuid gives a random identifier, and ToString yields the 36-character hyphenated form,
        // which ToLowerInvariant lowercases without regard to culture.
        this.appId = guid.ToString().ToLowerInvariant();
    }

    //为反序列化提供的构造方法
    public CSData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        // Every key read here must match a key written in GetObjectData. SerializationInfo throws
        // on a key it does not hold, so a new field has to be added in both places.
        this.appId = info.GetString("appId");
        this.freesong = info.GetInt32("freesong");
        this.defaultRecord = info.GetBoolean("defaultRecord");
        this.tiliCount = info.GetInt32("tiliCount");
        this.usedSkin = info.GetInt32("usedSkin");
        this.unlockedAlbum = info.GetString("unlockedAlbum");
        this.songPercent = info.GetString("songPercent");
        this.ownedSkin = info.GetString("ownedSkin");
        this.dailyCardStartTime = info.GetInt64("dailyCardStartTime");
        this.scoreChance = info.GetInt32("scoreChance");
        this.lastTiliChangeTime = info.GetInt64("lastTiliChangeTime");
        this.inputOffset = info.GetDouble("inputOffset");
        this.songOffset = info.GetDouble("songOffset");
        this.coin = info.GetInt32("coin");
        this.cancelAd = info.GetInt32("cancelAd");
        this.soundOpen = info.GetInt32("soundOpen");
        this.lastscoreChanceChangeTime = info.GetInt64("lastscoreChanceChangeTime");
        this.lastMovieImage = info.GetString("lastMovieImage");
    }

    /// <summary>
    /// 重写GetObjectData()方法用于序列化
    /// </summary>
    void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        // Write order does not matter, because values are looked up by name. Only the key strings
        // have to agree with the deserializing constructor.
        info.AddValue("appId", this.appId);
        info.AddValue("lastMovieImage", this.lastMovieImage);
        info.AddValue("defaultRecord", this.defaultRecord);
        info.AddValue("cancelAd", this.cancelAd);
        info.AddValue("usedSkin", this.usedSkin);
        info.AddValue("soundOpen", this.soundOpen);
        info.AddValue("inputOffset", this.inputOffset);
        info.AddValue("songOffset", this.songOffset);

        info.AddValue("coin", this.coin);
        info.AddValue("lastscoreChanceChangeTime", this.lastscoreChanceChangeTime);
        info.AddValue("scoreChance",this.scoreChance);
        info.AddValue("lastTiliChangeTime", this.lastTiliChangeTime);
        info.AddValue("dailyCardStartTime", this.dailyCardStartTime);
        info.AddValue("tiliCount", this.tiliCount);
        info.AddValue("unlockedAlbum", this.unlockedAlbum);
        info.AddValue("songPercent", this.songPercent);
        info.AddValue("ownedSkin", this.ownedSkin);
        info.AddValue("freesong", this.freesong);
    }
    public void Save()
    {
        // Overwrites the single save file that SaveLoad.LoadData reads back.
        SaveLoad.SaveData(this, typeof(CSData));            
    }



    public int coin;
    public int cancelAd;
    public int soundOpen;
	public string appId;

    public double inputOffset;
    public double songOffset;      
    
    public long lastscoreChanceChangeTime;

    public int scoreChance;


    public long lastTiliChangeTime;
    public int tiliCount;
    public long dailyCardStartTime;
    public int usedSkin;
    public string unlockedAlbum;
    public string songPercent;
    public string ownedSkin;
    public bool defaultRecord;
    public string lastMovieImage;//上一次选中的音乐背景
    public int freesong;

}
