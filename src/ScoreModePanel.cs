using System.Collections.Generic;
using TJSdk.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The partner score mode's panel: the challenges left on the partner server, the five songs of
/// this round (the free song at index 3) and a chance to buy. Player reads the round through
/// instance while the panel is open.
/// </summary>
public class ScoreModePanel : PanelLogic
{
    public static ScoreModePanel instance;

    /// <summary>
    /// Songs that keep their places, as the free song does, when the round is drawn again.
    /// </summary>
    public List<int> freeSongs = new List<int>();

    /// <summary>
    /// The songs offered this round, as Player.GetRandomScoreSong draws them.
    /// </summary>
    public int[] songs = new int[0];

    Text timesText;

    public ScoreModePanel() : base("ScoreModePanel")
    {
    }

    protected override void OnInit()
    {
        base.OnInit();
        instance = this;
        timesText = gameObject.FindChild<Text>("TimesText");
        for (int i = 0; i < 5; i++)
        {
            int index = i;
            BindButton("Song" + i, () => Play(index));
        }
        BindButton("Refresh", () =>
        {
            SoundControl.Instance.PlaySound("btn");
            songs = Player.main.GetRandomScoreSongExceptFree();
            ShowSongs();
        });
        BindButton("Buy", Buy);
        BindButton("Close", () =>
        {
            SoundControl.Instance.PlaySound("back");
            HideSelf();
        });
    }

    /// <summary>
    /// Draws the round's songs the first time the panel opens; a free song is drawn first when the
    /// last one has been played.
    /// </summary>
    protected override void OnOpen(params object[] showParams)
    {
        base.OnOpen(showParams);
        instance = this;
        if (Player.main.freesong == 0)
        {
            Player.main.freesong = Player.main.GetFreeSong();
            Player.main.SaveData();
        }
        if (songs.Length == 0)
        {
            songs = Player.main.GetRandomScoreSong();
        }
        ShowSongs();
        Player.main.onChallengeTimeschanged.AppendCalls(OnTimesChanged);
        OnTimesChanged(null);
    }

    void ShowSongs()
    {
        SongInfoData table = TemplateManager.GetTemplateData<SongInfoData>();
        for (int i = 0; i < songs.Length; i++)
        {
            string name = table.GetTemplate(songs[i]).Name;
            gameObject.FindChild<Text>("SongName" + i).text = songs[i] == Player.main.freesong ? name + "（免费）" : name;
        }
    }

    void OnTimesChanged(object[] args)
    {
        JsonTimes t = Player.main.ChallengeTimes;
        timesText.text = t == null ? "" : UtilTools.StringBuilder("剩余挑战次数：", t.remainTimes, "  已挑战：", t.playedCount, "  已购买：", t.boughtCount, "  可购买：", t.canBuyCount);
    }

    /// <summary>
    /// Starts the song at index in score mode; with no challenge left, offers to buy one.
    /// </summary>
    void Play(int index)
    {
        JsonTimes t = Player.main.ChallengeTimes;
        if (t == null || t.remainTimes <= 0)
        {
            SystemPromopt.Show("提示", "挑战次数已用完，是否购买一次挑战机会？", Buy);
            return;
        }
        SoundControl.Instance.PlaySound("beginGame");
        Player.main.gameMode = GameMode.score;
        Player.main.ScoreSong = songs[index];
        UIManager.CreatePanel<LoadingPanel>(true, new object[] { songs[index] });
        MainPanel main = UIManager.GetPanelScript<MainPanel>();
        if (main != null)
        {
            main.HideSelf();
        }
        HideSelf();
    }

    /// <summary>
    /// Pays for one challenge; TJShareSDK.BuyChance reports a payment to the partner server.
    /// </summary>
    void Buy()
    {
        JsonTimes t = Player.main.ChallengeTimes;
        if (t != null && t.canBuyCount <= 0)
        {
            SystemPromopt.ShowTip("提示", "今日购买次数已用完");
            return;
        }
        TJSingleton<TJSDK>.Instance.PayAndroid("1", "1元挑战机会", "1元挑战机会", (paid) =>
        {
            GameObject.Find("TJShareSDK").GetComponent<TJShareSDK>().BuyChance(paid);
            if (!paid)
            {
                SystemPromopt.ShowTip("提示", "购买未完成");
            }
        });
    }

    protected override void OnClose(bool pushSelf)
    {
        base.OnClose(pushSelf);
        Player.main.onChallengeTimeschanged.RemoveCalls(OnTimesChanged);
        if (instance == this)
        {
            instance = null;
        }
    }
}
