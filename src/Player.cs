/*
 * Holds the single player's runtime state, such as coins, stamina, daily timers, skins, unlocked
 * albums and per-song completion, and many setters raise a UserDelegate after storing the new
 * value. Init creates the static main instance, fills it through LoadData from a saved CSData
 * record and a few PlayerPrefs keys, and starts a repeating timer that calls CheckAdd to restore
 * stamina. SaveData writes the state back into the same CSData and calls its Save. Times are kept
 * as DateTime ticks, so 10,000,000 ticks is one second and 864,000,000,000 is one day. The
 * score-mode helpers fill five-slot song arrays while keeping free songs in place, and the request
 * helpers sign a sorted parameter set with MD5 and can post it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using UnityEngine.UI;
using LitJson;

public class Player
{

    JsonTimes challengeTimes;
    public JsonTimes ChallengeTimes
    {
        get
        {
            return challengeTimes;
        }
        set
        {
            challengeTimes = value;
            // Listeners run after the new value is stored, so they can read ChallengeTimes back.
            onChallengeTimeschanged.ExecuteCalls();
        }
    }
    public bool isVip = false;
    public bool IsVip
    {
        get
        {
            return isVip;
        }
        set
        {
            isVip = value;
        }
    }
    public string openId;
    public string userToken;
    //游戏模式
    public GameMode gameMode;

    public bool isPausing;

    //玩家是否胜利
    public bool isWin;

    //是否复活
    public bool isRevive;

    //是否正在录制
    public bool isRecording;

    //设置默认开启录制谱面
    public bool defaultRecord;

    //游戏内分数（游戏结算时用的分数）
    public int gameScore;

    //玩家分数（排名使用的分数）
    private int score;
    public int Score
    {
        get { return score; }
        set
        {
            score = value;
            // Subscribers get the new score as the argument; gameScore is a separate field and
            // notifies nobody.
            scoreDelegate.ExecuteCalls(score);
        }
    }

    //最后的视频截图地址
    public string lastMovieImage;

    //最后的视频地址
    public string lastMovie;

    //游戏玩家单例
    public static Player main;

    public bool NoAD = false;
    /// <summary>
    /// Every get re-reads PlayerPrefs and overwrites the NoAD field, so a missing key yields false
    /// even if the field was set directly. The setter stores the value as the string "True" or
    /// "False".
    /// </summary>
    public bool noAD
    {
        get
        {
            if (!PlayerPrefs.HasKey("NoAD"))
            {
                NoAD = false;
            }
            else 
            {
                NoAD = Convert.ToBoolean(PlayerPrefs.GetString("NoAD"));
            }
            return NoAD;
            
        }
        set 
        {
            NoAD = value;
            PlayerPrefs.SetString("NoAD", NoAD.ToString());
        }
    }

    public string appId = "YOUR_APP_ID";

    public UserDelegate onChallengeTimeschanged = new UserDelegate();
    public UserDelegate scoreDelegate = new UserDelegate();
    public double inputOffset = 0.5f;
    public double songOffset = 0.5;

    //玩家数据
    private CSData playerData;

    private int cancelAd;
    public UserDelegate cancelDelegate = new UserDelegate();

    private int coin;
    public UserDelegate coinDelegate = new UserDelegate();

    //免费歌曲的 id
    public int freesong;


    private int soundOpen;
    public UserDelegate soundChandeDelegate = new UserDelegate();

    //计分模式，下一首歌的 id
    private int scoreSong;
    public UserDelegate scoreSongChanged = new UserDelegate();

    //挑战模式分享，剩余机会
    private int scoreChance;
    public UserDelegate scoreChanceChanged = new UserDelegate();

    /// <summary>
    /// Tick time of the last daily reset of ScoreChance; 0 means it was never set.
    /// </summary>
    private long lastscoreChanceChangeTime;

    //签到
    //签到天数
    public int SignDay;
    //上次签到时间
    private long lastSignTime;


    //时间体力

    //随机显示挑战模式5首歌曲的随机池
    public List<int> randomPool = new List<int>();

    //上次体力改变时间
    private long lastTiliChangeTime;
    //体力回复周期
    private long tiliRestoreMin = 10;

    /// <summary>
    /// CheckAdd stops restoring once this reaches 5, while AddTiliByShop adds without that limit.
    /// </summary>
    private int tiliCount;
    /// <summary>
    /// onTiliTimeChange receives whether the count plus whole elapsed periods is below 5, and the
    /// seconds until the next point. tiliCountChandeDelegate receives the new count, plus true when
    /// it went down.
    /// </summary>
    public UserDelegate onTiliTimeChange = new UserDelegate();
    public UserDelegate tiliCountChandeDelegate = new UserDelegate();

    //每日点卡
    public long dailyCardStartTime;
    //每日点卡改变
    public UserDelegate dailyCardStartTimeChange = new UserDelegate();

    //时间体力

    /**
     *  物品
     * */
     
    //体力
    public long dailyFreeTiliStartTime;
    //金币
    public long dailyFreeCoinStartTime;

    //点击表情随机拥有的表情资源
    public List<int> ownedSkin = new List<int>();
    private int usedSkin;
    public UserDelegate usedSkinDelegate = new UserDelegate();

    /**  
     *  物品
     *  
     * */

    private Sprite usedHeadPhoto;
    public UserDelegate usedHeadPhotoDelegate = new UserDelegate();

    //解锁的专辑
    public List<int> unlockedAlbum = new List<int>();

    //每首歌的完成度
    public Dictionary<int, float> songPercent = new Dictionary<int, float>();




    /// <summary>
    /// Must run before any other use of Player.main. LoadData runs before the timer is added, so
    /// CheckAdd sees the saved lastTiliChangeTime.
    /// </summary>
    public static void Init()
    {
        main = new Player();
        main.LoadData();
        TimerManager.AddTimerRepeat("CheckTili", 1f , delegate (object[] args)
        {
            main.CheckAdd();
        });

    }

    public int CancelAd
    {
        get { return cancelAd; }
        set 
        { 
            cancelAd = value;
            cancelDelegate.ExecuteCalls(cancelAd);
        }
    }
    public int Coin
    {
        get
        {
            return coin;
        }
        set
        {
            coin = value;
            coinDelegate.ExecuteCalls(coin);
        }
    }
    public int SoundOpen
    {
        get
        {
            return soundOpen;
        }
        set
        {
            soundOpen = value;
            soundChandeDelegate.ExecuteCalls(soundOpen);
        }
    }

    //免费模式 下一首歌
    public int ScoreSong
    {
        get
        {
            return scoreSong;
        }
        set
        {
            scoreSong = value;
            scoreSongChanged.ExecuteCalls(scoreSong);
        }
    }

    /// <summary>
    /// Resets ScoreChance to 2 on first use (stored time 0), or when the stored time falls on a
    /// different calendar day from today. A second call on the same day changes nothing.
    /// </summary>
    public void CheckRefresh()
    {
        if (lastscoreChanceChangeTime == 0)
        {
            lastscoreChanceChangeTime = DateTime.Now.Ticks;
            ScoreChance = 2;

            return;
        }
        DateTime t = new DateTime(lastscoreChanceChangeTime);

        if (t.Date != DateTime.Now.Date) 
        {
            lastscoreChanceChangeTime = DateTime.Now.Ticks;
            ScoreChance = 2;
        }


    }




    public int ScoreChance
    {
        get
        {
            return scoreChance;
        }
        set
        {
            scoreChance = value;
            scoreChanceChanged.ExecuteCalls(scoreChance);
        }
    }

    /// <summary>
    /// 随机取歌曲，免费歌曲放在下标3，返回 5个谱面id
    /// </summary>
    /// <returns></returns>
    public int[] GetRandomScoreSong()
    {

        // Slot 3 holds freesong in every path, and each random pick is removed from randomPool, so
        // random picks never repeat one another.
        int[] array = new int[5];

        array[3] = freesong;


        randomPool.Clear();
        // No free songs yet: the pool is IDs 1 to 10 without freesong, and four random picks fill
        // slots 0, 1, 2 and 4.
        if (ScoreModePanel.instance.freeSongs.Count == 0)
        {
            Debug.Log("第一次加载随机歌曲时，免费歌曲为0");
            for (int i = 1; i <= 10; i++)
            {
                randomPool.Add(i);
            }
            randomPool.Remove(freesong);

            array[0] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
            randomPool.Remove(array[0]);

            array[1] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
            randomPool.Remove(array[1]);
         
            array[2] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
            randomPool.Remove(array[2]);

            array[4] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
            randomPool.Remove(array[4]);

        }
        else 
        {
            Debug.Log("第一次加载随机歌曲时，免费歌曲不为0，为    " + ScoreModePanel.instance.freeSongs.Count);
            // Here the pool runs from 1 to 9 and skips every free song and freesong.
            for (int i = 1; i < 10; i++)
            {
                if (ScoreModePanel.instance.freeSongs.Contains(i) || i == Player.main.freesong)
                {
                    continue;
                }
                randomPool.Add(i);
            }

            // Free songs take slots 0, 1, 2 and 4 in list order, and random picks fill whichever
            // of those remain. Example: freeSongs [4] and freesong 7 give the pool 1,2,3,5,6,8,9,
            // slot 0 = 4, slot 3 = 7, and slots 1, 2 and 4 are three distinct picks from that
            // pool.
            switch (ScoreModePanel.instance.freeSongs.Count)
            {
                case 1:
                    array[0] = ScoreModePanel.instance.freeSongs[0];
                    array[1] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
                    randomPool.Remove(array[1]);
                    array[2] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
                    randomPool.Remove(array[2]);

                    array[4] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
                    randomPool.Remove(array[4]);
                    break;
                case 2:
                    array[0] = ScoreModePanel.instance.freeSongs[0];
                    array[1] = ScoreModePanel.instance.freeSongs[1];
                    array[2] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
                    randomPool.Remove(array[2]);

                    array[4] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
                    randomPool.Remove(array[4]);

                    break;
                case 3:
                    array[0] = ScoreModePanel.instance.freeSongs[0];
                    array[1] = ScoreModePanel.instance.freeSongs[1];
                    array[2] = ScoreModePanel.instance.freeSongs[2];
                    array[4] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
                    randomPool.Remove(array[4]);

                    break;
                case 4:
                    array[0] = ScoreModePanel.instance.freeSongs[0];
                    array[1] = ScoreModePanel.instance.freeSongs[1];
                    array[2] = ScoreModePanel.instance.freeSongs[2];
                    array[4] = ScoreModePanel.instance.freeSongs[3];
                    break;

                default:
                    break;
            }
        }

        return array;
    }

    /// <summary>
    /// Picks one ID from 1 to 9 that is neither a current free song nor freesong. It rebuilds
    /// randomPool, which replaces the pool's earlier contents.
    /// </summary>
    public int GetFreeSong()
    {
        randomPool.Clear();
        for (int i = 1; i < 10; i++)
        {
            if (ScoreModePanel.instance.freeSongs.Contains(i) || i == Player.main.freesong)
            {
                continue;
            }
            randomPool.Add(i);
        }

        int id = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];

        return id;
    }

    /// <summary>
    /// Rerolls the current ScoreModePanel.songs. Entries that are a free song or freesong keep
    /// their slot, and every other slot gets a distinct pick from 1 to 9 that excludes those IDs.
    /// Example: songs [2,5,1,7,8] with freeSongs [5] and freesong 7 keep slots 1 and 3 and redraw
    /// slots 0, 2 and 4.
    /// </summary>
    public int[] GetRandomScoreSongExceptFree() 
    {

        int[] array = new int[5];

        randomPool.Clear();
        for (int i = 1; i < 10; i++)
        {
            if (ScoreModePanel.instance.freeSongs.Contains(i) || i == Player.main.freesong)
            {
                continue;
            }
            randomPool.Add(i);
        }

        for (int i = 0; i < ScoreModePanel.instance.songs.Length; i++)
        {
            if (ScoreModePanel.instance.freeSongs.Contains(ScoreModePanel.instance.songs[i]) || ScoreModePanel.instance.songs[i] == Player.main.freesong)
            {
                array[i] = ScoreModePanel.instance.songs[i];
            }
            else 
            {
                array[i] = randomPool[UnityEngine.Random.Range(0, randomPool.Count)];
                randomPool.Remove(array[i]);
            }
          
        }

        return array;
    }


    /// <summary>
    /// True only when a sign-in time is stored and it falls on today's local date.
    /// </summary>
    public bool CheckTodaySignInState()
    {
        if (lastSignTime == 0)
        {
            return false;
        }
        DateTime t = new DateTime(lastSignTime);
        if (DateTime.Now.Date == t.Date)
        {
            return true;
        }
        return false;
    }




    /// <summary>
    /// 每日体力的时间管理
    /// </summary>
    /// <returns></returns>
    public bool CostTili()
    {
        // An active daily card makes play free: no stamina is spent and the call succeeds.
        if (TiliFree())
        {
            return true;
        }

        //提示购买
        if (TiliCount <= 0)
        {

            // With no stamina the call fails and shows a prompt whose confirm action opens
            // ShopPanel; nothing is spent.
            SystemPromopt.Show("提示", "体力不足是否购买体力？",
              delegate ()
              {
                  //选择确定

                  UIManager.CreatePanel<ShopPanel>(true, 0);

              }, null);

            return false;
        }

        // Spending from a full 5 starts the restore clock now, so the first point comes back
        // tiliRestoreMin minutes later. Below 5 the clock already running is kept.
        if (TiliCount == 5)
        {
            lastTiliChangeTime = DateTime.Now.Ticks;
        }
        TiliCount -= 1;
        return true;
    }

    /// <summary>
    /// 每日体力的时间管理
    /// </summary>
    /// <returns></returns>
    public void CheckAdd()
    {
        

        // Called by the repeating timer set in Init. Elapsed ticks are split into whole restore
        // periods and a remainder. With the 10-minute period, 25 minutes elapsed gives 2 points
        // and a 5-minute remainder, so listeners get 600 − 300 = 300 seconds to go.
        long lastTime = DateTime.Now.Ticks;

        // 0 means no restore clock has started, so nothing is restored or reported.
        if (lastTiliChangeTime == 0)
        {
            return;
        }
        long offsetTime = lastTime - lastTiliChangeTime;

        //回复的时间
        //                       10分钟        *     1秒     =  10            * 1秒
        long restoreNum = offsetTime / (10000000 * 60 * tiliRestoreMin);

        long tili = TiliCount + UtilTools.IntParse(restoreNum.ToString());

        long segment = offsetTime % (10000000 * 60 * tiliRestoreMin);

        

        onTiliTimeChange.ExecuteCalls(tili < 5, (int)tiliRestoreMin * 60
            - UtilTools.IntParse((segment / 10000000).ToString(), 0));

        //已经回复满了
        if (restoreNum == 0 || TiliCount >= 5)
        {
            return;
        }

        // Reaching 5 leaves lastTiliChangeTime as it is, because the next CostTili from 5 restarts
        // it. Below 5 the clock restarts now, which drops the partial period.
        if (tili >= 5)
        {
            TiliCount = 5;

        }
        else
        {
            TiliCount = (int)tili;
            lastTiliChangeTime = DateTime.Now.Ticks;
        }


    }

    /// <summary>
    /// 减少
    /// </summary>
    public int TiliCount
    {
        get
        {
            return tiliCount;
        }
        set
        {
            

            // The field changes only after the listeners run, so during the notification TiliCount
            // still returns the old count.
            if (value >= tiliCount) 
            {
                tiliCountChandeDelegate.ExecuteCalls(value);
            }
            if (value < tiliCount) 
            {
                tiliCountChandeDelegate.ExecuteCalls(value, true);
            }

            tiliCount = value;
        }
    }



    /// <summary>
    /// 购买返回
    /// </summary>
    /// <param name="count"></param>
    public void AddTiliByShop(int count)
    {
        // Adds count without any cap and fires tiliCountChandeDelegate through the setter.
        SystemPromopt.ShowTip("提示", "体力购买成功");
        TiliCount += count;
        Debug.Log("TiliCount:" + TiliCount);
    }


    /// <summary>
    /// A daily card lasts 864,000,000,000 ticks, which is 24 hours from SetDailyCard; 0 means no
    /// card was ever set.
    /// </summary>
    public bool TiliFree()
    {
        if (dailyCardStartTime == 0)
        {
            return false;
        }
        long now = DateTime.Now.Ticks;

        if ((now - dailyCardStartTime) > 864000000000)
        {
            return false;
        }
        return true;
    }


    public void SetDailyCard()
    {
        dailyCardStartTime = DateTime.Now.Ticks;
        dailyCardStartTimeChange.ExecuteCalls();
    }

    /// <summary>
    /// Start time plus one day, minus now, divided by 10,000,000 ticks per second. A card set 23
    /// hours ago gives 3600.
    /// </summary>
    public int GetLeftDailyCardTime()
    {
        long time = dailyCardStartTime + 864000000000 - DateTime.Now.Ticks;
        time = time / 10000000;

        return UtilTools.IntParse(time.ToString(), 0);
    }

    /// <summary>
    /// 设置每日免费体力
    /// </summary>
    public void SetDailyFreeTili()
    {
        // Kept in PlayerPrefs rather than CSData; LoadData reads it back from this key.
        dailyFreeTiliStartTime = DateTime.Now.Ticks;
        PlayerPrefs.SetString("dailyFreeTiliStartTime", dailyFreeTiliStartTime.ToString());
    }

    /// <summary>
    /// 每日免费金币
    /// </summary>
    public void SetDailyFreeCoin()
    {
        dailyFreeCoinStartTime = DateTime.Now.Ticks;
        PlayerPrefs.SetString("dailyFreeCoinStartTime", dailyFreeCoinStartTime.ToString());
    }

    /// <summary>
    /// Seconds until one day has passed since SetDailyFreeTili, worked out the same way as
    /// GetLeftDailyCardTime.
    /// </summary>
    public int GetDailyFreeTili()
    {
        long time = dailyFreeTiliStartTime + 864000000000 - DateTime.Now.Ticks;
        time = time / 10000000;

        return UtilTools.IntParse(time.ToString(), 0);
    }




    /// <summary>
    /// Deducts UnLockCoin through Coin, so coinDelegate fires, appends the ID to ownedSkin, and
    /// returns true in every case.
    /// </summary>
    public bool UnLockSkin(SkinInfo info)
    {
        Coin -= info.UnLockCoin;

        ownedSkin.Add(info.ID);

        return true;
    }

    public int UsedSkin
    {
        get
        {
            return usedSkin;
        }
        set
        {
            usedSkin = value;
            usedSkinDelegate.ExecuteCalls(usedSkin);
        }
    }



    public Sprite UsedHeadPhoto
    {
        get
        {
            return usedHeadPhoto;
        }
        set
        {
            usedHeadPhoto = value;
            usedHeadPhotoDelegate.ExecuteCalls(usedHeadPhoto);
        }
    }

    /// <summary>
    /// 检查解锁了那些专辑
    /// </summary>
    public void CheckUnLockAlbum()
    {
        // An album not yet unlocked is unlocked when every "songId:percent" entry in its needSongs
        // has a stored completion strictly above that percent. A song with no record counts as 0.
        // For example "3:0.5" needs songPercent[3] > 0.5, so exactly 0.5 fails.
        AlbumInfo[] ai = TemplateManager.GetTemplateData<AlbumInfoData>().data;

        for (int i = 0; i < ai.Length; i++)
        {
            if (unlockedAlbum.Contains(ai[i].ID))
            {
                continue;
            }

            bool flag = true;

            for (int j = 0; j < ai[i].needSongs.Length; j++)
            {

                //歌曲id :完成度
                string[] strs = ai[i].needSongs[j].Split(':');

                float percent = 0;
                songPercent.TryGetValue(UtilTools.IntParse(strs[0]), out percent);

                flag &= percent > UtilTools.FloatParse(strs[1]);

            }

            if (flag)
            {
                // Newly unlocked albums are announced with a tip, and they are stored only on the
                // next SaveData.
                unlockedAlbum.Add(ai[i].ID);
                SystemPromopt.ShowTip("提示", UtilTools.StringBuilder("新专辑", ai[i].Name, "已经解锁"));
            }

        }

    }

    /// <summary>
    /// Falls back to a fresh CSData when nothing is saved. Most values copy straight from
    /// playerData, but the two daily-free start times come from PlayerPrefs, and the three
    /// collections are JSON strings decoded through Serialization wrappers.
    /// </summary>
    public void LoadData()
    {
        object tempData = SaveLoad.LoadData(typeof(CSData));
        if (tempData != null)
        {
            playerData = (CSData)tempData;
        }
        else
        {
            playerData = new CSData();
        }

        //文件读取数据
        songOffset = playerData.songOffset;
        inputOffset = playerData.inputOffset;

        Coin = playerData.coin;
        SoundOpen = playerData.soundOpen;
        CancelAd = playerData.cancelAd;

        //挑战模式分享
        lastscoreChanceChangeTime = playerData.lastscoreChanceChangeTime;
        ScoreChance = playerData.scoreChance;

        //时间体力
        lastTiliChangeTime = playerData.lastTiliChangeTime;
        // Assigns the field rather than TiliCount, so tiliCountChandeDelegate stays silent during
        // load. Coin, SoundOpen, CancelAd, ScoreChance and UsedSkin go through their setters and
        // do notify.
        tiliCount = playerData.tiliCount;

        dailyCardStartTime = playerData.dailyCardStartTime;
        dailyFreeTiliStartTime = long.Parse(PlayerPrefs.GetString("dailyFreeTiliStartTime", "0"));
        dailyFreeCoinStartTime = long.Parse(PlayerPrefs.GetString("dailyFreeCoinStartTime", "0"));

        UsedSkin = playerData.usedSkin;

        defaultRecord = playerData.defaultRecord;

        lastMovieImage = playerData.lastMovieImage;


        freesong = playerData.freesong;

        // An empty stored list means a new save: albums 1 and 2 start unlocked, and below skin 1
        // starts owned.
        if (string.IsNullOrEmpty(playerData.unlockedAlbum))
        {
            unlockedAlbum = new List<int>();
            unlockedAlbum.Add(1);
            unlockedAlbum.Add(2);
        }
        else
        {

            unlockedAlbum = JsonUtility.FromJson<Serialization<int>>(playerData.unlockedAlbum).ToList();
        }

        if (string.IsNullOrEmpty(playerData.ownedSkin))
        {
            ownedSkin = new List<int>();
            ownedSkin.Add(1);
        }
        else 
        {
            ownedSkin = JsonUtility.FromJson<Serialization<int>>(playerData.ownedSkin).ToList();
        }

        if (string.IsNullOrEmpty(playerData.songPercent))
        {
            songPercent = new Dictionary<int, float>();
        }

        else
        {
            songPercent = JsonUtility.FromJson<Serialization<int, float>>(playerData.songPercent).ToDictionary();
        }



    }

    /// <summary>
    /// LoadData must have run first, since this writes into the existing playerData before calling
    /// its Save. The daily-free start times are left out because their setters already write them
    /// to PlayerPrefs.
    /// </summary>
    public void SaveData()
    {
        //存储数据
        playerData.coin = Coin;
        playerData.soundOpen = SoundOpen;
        playerData.cancelAd = CancelAd;
        playerData.inputOffset = inputOffset;
        playerData.songOffset = songOffset;


        //挑战模式分享
        playerData.lastscoreChanceChangeTime = lastscoreChanceChangeTime;
        playerData.scoreChance = ScoreChance;

        //时间体力
        playerData.lastTiliChangeTime = lastTiliChangeTime;
        playerData.tiliCount = TiliCount;

        playerData.dailyCardStartTime = dailyCardStartTime;

        playerData.usedSkin = UsedSkin;

        playerData.defaultRecord = defaultRecord;

        playerData.freesong = freesong;

        playerData.lastMovieImage = lastMovieImage;



        string tempString = JsonUtility.ToJson(new Serialization<int>(unlockedAlbum));

        playerData.unlockedAlbum = tempString;

        string tempStringss = JsonUtility.ToJson(new Serialization<int, float>(songPercent));

        playerData.songPercent = tempStringss;

        string temp2 = JsonUtility.ToJson(new Serialization<int>(ownedSkin));
        playerData.ownedSkin = temp2;
        playerData.Save();

    }


    /// <summary>
    /// Builds the fixed request fields, a timestamp in whole seconds, and the player's openId and
    /// userToken, then adds the MD5 sign computed over all of them.
    /// </summary>
    public void RequestChance()
    {

        SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();

        parameters.Add("clientType", "4");
        parameters.Add("apiVer", "1.0");
        DateTime RTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        parameters.Add("timestamp", ((long)(System.DateTime.Now - RTime).TotalSeconds).ToString());
        parameters.Add("openId", main.openId);

        parameters.Add("userToken", main.userToken);
        parameters.Add("body", "{}");

        string kz = createSign(parameters);
        parameters.Add("sign", kz);

    }

    /// <summary>
    /// Joins the sorted parameters into "key":"value" pairs separated by commas, except body, whose
    /// value goes in unquoted as raw JSON. The result, wrapped in braces, is appended to url.
    /// Example: apiVer 1.0 and body {} give "apiVer":"1.0","body":{}. The sign travels in the
    /// Encrypt-Sign header, and GetResponse blocks until the reply arrives.
    /// </summary>
    public static HttpWebResponse CreatePostHttpResponse2(string url, SortedDictionary<string, string> parameters, string sign)
    {
        StringBuilder buffer = new StringBuilder();
        int i = 0;
        foreach (string key in parameters.Keys)
        {
            if (i > 0)
            {
                if (key.Equals("body"))
                {

                    buffer.AppendFormat(",\"{0}\":{1}", key, parameters[key]);
                }
                else
                {
                    buffer.AppendFormat(",\"{0}\":\"{1}\"", key, parameters[key]);
                }
            }
            else
            {

                if (key.Equals("body"))
                {

                    buffer.AppendFormat("\"{0}\":{1}", key, parameters[key]);
                }
                else
                {
                    buffer.AppendFormat("\"{0}\":\"{1}\"", key, parameters[key]);
                }

                i++;
            }
        }


        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        // ServicePointManager settings are process-wide; this callback accepts a server
        // certificate only when there are no policy errors.
        ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(main.VerifyServerCertificate);
        HttpWebRequest request = null;

        //如果是发送HTTPS请求  
        string url1 = url + "{" + buffer.ToString() + "}";
        if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
        {
            request = WebRequest.Create(url1) as HttpWebRequest;
        }
        else
        {
            request = WebRequest.Create(url1) as HttpWebRequest;
        }

        request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.None;
        Debug.Log("request:" + url);
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded";
        SetHeaderValue(request.Headers, "Content-Type", "application/x-www-form-urlencoded");
        SetHeaderValue(request.Headers, "Encrypt-Sign", sign);
        return request.GetResponse() as HttpWebResponse;


    }

    private bool VerifyServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
        System.Security.Cryptography.X509Certificates.X509Chain chain,
        System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
    }

    /// <summary>
    /// Writes through the non-public InnerCollection property of WebHeaderCollection by reflection,
    /// bypassing the collection's own Add and Set methods. If that property is not found, nothing
    /// is set.
    /// </summary>
    public static void SetHeaderValue(WebHeaderCollection header, string name, string value)
    {
        var property = typeof(WebHeaderCollection).GetProperty("InnerCollection",
            BindingFlags.Instance | BindingFlags.NonPublic);
        if (property != null)
        {
            var collection = property.GetValue(header, null) as System.Collections.Specialized.NameValueCollection;
            collection[name] = value;
        }
    }

    public static string GetResponseString(HttpWebResponse webresponse)
    {
        using (Stream s = webresponse.GetResponseStream())
        {
            StreamReader reader = new StreamReader(s, Encoding.UTF8);
            return reader.ReadToEnd();
        }
    }

    /// <summary>
    /// Two lowercase hex digits per byte, so 0x3F becomes "3f".
    /// </summary>
    private static string byteArrayToHexString(byte[] b)
    {
        StringBuilder resultSb = new StringBuilder();
        for (int i = 0; i < b.Length; i++)
        {
            resultSb.Append(byteToHexString(b[i]));
        }
        return resultSb.ToString();
    }

    private static String[] hexDigits = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d", "e", "f" };
    private static String byteToHexString(byte b)
    {
        int n = b;
        if (n < 0)
            n = 256 + n;
        int d1 = n / 16;
        int d2 = n % 16;
        return hexDigits[d1] + hexDigits[d2];
    }

    /// <summary>
    /// Hashes the UTF-8 bytes of txt and returns 32 uppercase hex characters, with BitConverter's
    /// dashes removed.
    /// </summary>
    public static String Md5(String txt, String charsetname)
    {
        byte[] sor = Encoding.UTF8.GetBytes(txt);
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(sor);
        return BitConverter.ToString(result).Replace("-", String.Empty);
    }

    /// <summary>
    /// Appends key=value&amp; for each non-empty entry in sorted key order, skipping sign and key,
    /// then adds key= and the partner key taken from the PARTNER_SIGN_KEY environment variable, and
    /// returns the MD5 of the whole string. Because sign is skipped, calling this again after sign
    /// has been added gives the same result.
    /// </summary>
    public string createSign(SortedDictionary<string, string> dict)
    {
        StringBuilder str = new StringBuilder();

        foreach (var item in dict)
        {
            if (string.IsNullOrEmpty(item.Value))
            {
                continue;
            }
            if (item.Key == "sign" || item.Key == "key")
            {
                continue;
            }
            str.Append(item.Key + "=" + item.Value + "&");
        }

        str.Append("key=" + (Environment.GetEnvironmentVariable("PARTNER_SIGN_KEY") ?? "YOUR_SIGN_KEY"));
        string sign = Md5(str.ToString(), "").ToUpperInvariant();

        return sign;

    }


    public void ChangeHeadPhoto(Sprite s)
    {
        
    }



 }
