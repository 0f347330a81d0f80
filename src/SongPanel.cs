/*
 * Lists the songs of one album and shows the selected song's difficulty stars and best percentage
 * while playing its preview. It also displays stamina (tili) and coins, and starts a game. OnInit
 * wires the widgets, buttons and Player delegates. OnOpen takes an album ID in showParams[0],
 * builds rows through SetSongs and selects the first song. Row selection turns a row index into a
 * song ID kept in selectedIndex, which Select, StartGame and DoTiliAni read. Starting goes
 * straight to loading when stamina is free; otherwise it only spends stamina, and DoTiliAni, which
 * then leads on to loading, runs from OnTiliChanged when the count event carries a true second
 * argument.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class SongPanel : PanelLogic
{

    GameObject songPrefab;
    GameObject down;
    GameObject up;
    ViewContentHelper songRoot;
    GameObject startImage;
    GameObject tiliAni;
    GameObject tiliOwned;
    Button startBtn;
    Transform tiliRoot;
    Text tiliText;
    Text coinText;
    Text tiliRestoreCount;
    GameObject tili;
    GameObject tiliCard;//体力卡
    Text tiliCardLeft;
    Text selectedSongStar;//选中关卡的评星
    Text selectedSongPercent;//选中的百分比
    /// <summary>
    /// Holds a song ID parsed from songIDs, not a row index.
    /// </summary>
    int selectedIndex;
    SongInfo SelectedInfo;
    /// <summary>
    /// The album's song IDs as strings, in row order.
    /// </summary>
    string[] songIDs;
    public SongPanel() : base("SongPanel")
    {

    }
    protected override void OnInit()
    {
        base.OnInit();
        this.tili = gameObject.FindChild("Tili");
        selectedSongStar = gameObject.FindChild<Text>("SelectedSongStar");
        selectedSongPercent = gameObject.FindChild<Text>("SelectedSongPercent");
        this.coinText = this.gameObject.FindChild<Text>("CoinText");
        this.tiliCardLeft = this.gameObject.FindChild<Text>("TiliCardLeft");
        this.tiliCard = this.gameObject.FindChild("TiliCard");
        this.songRoot = this.gameObject.FindChild<ViewContentHelper>("SongRoot");
        this.songPrefab = this.gameObject.FindChild("SongPrefab");
        this.down = this.gameObject.FindChild("Down");
        this.up = this.gameObject.FindChild("Up");
        this.startImage = this.gameObject.FindChild("StartImage");
        this.tiliAni = this.gameObject.FindChild("TiliAni");
        this.tiliOwned = this.gameObject.FindChild("TiliOwned");
        this.startBtn = this.gameObject.FindChild<Button>("StartBtn");
        this.tiliRoot = this.gameObject.FindChild<Transform>("TiliOwned");
        this.tiliText = this.gameObject.FindChild<Text>("TiliText");
        this.tiliRestoreCount = this.gameObject.FindChild<Text>("TiliRestoreCount");
        this.BindButton("BackBtn", delegate ()
        {
            SoundControl.Instance.PlaySound("back");
            // Restores the background track "BGM1" before going back to the album panel.
            SoundControl.Instance.PlaySoundBG("BGM" + 1);
            HideSelf();
            UIManager.CreatePanel<AlbumPanel>();
        }, UIBase.ButtonAniType.shake, false);
        this.BindButton("AddTili", delegate ()
        {
            SoundControl.Instance.PlaySound("btn");
            UIManager.CreatePanel<ShopPanel>(true, ShopPanel.ButtonType.tili);
        }, UIBase.ButtonAniType.shake, false);
        this.BindButton("AddCoin", delegate ()
        {
            SoundControl.Instance.PlaySound("btn");
            UIManager.CreatePanel<ShopPanel>(true, ShopPanel.ButtonType.coin);
        }, UIBase.ButtonAniType.shake, false);
        this.BindButton("PlaySong", delegate ()
        {
            // Replays the preview of the selected song.
            SoundControl.Instance.PlaySoundSymple(SelectedInfo.MusicPath);
        }, UIBase.ButtonAniType.shake, false);
        // Draws the current stamina with a single argument, so no animation plays, and then
        // subscribes to later changes.
        OnTiliChanged(Player.main.TiliCount);
        Player.main.tiliCountChandeDelegate.AppendCalls(OnTiliChanged);
        Player.main.onTiliTimeChange.AppendCalls(OnTimeChanged);
        Player.main.dailyCardStartTimeChange.AppendCalls(CheckTiliCard);
        CheckTiliCard();
        OnCoinChange();
        Player.main.coinDelegate.AppendCalls(OnCoinChange);
    }
    void CheckHeadPhoto()
    {
        this.gameObject.transform.Find("Head").GetComponent<Image>().sprite = Player.main.UsedHeadPhoto;
    }
    void OnCoinChange(params object[] args)
    {
        this.coinText.text = Player.main.Coin.ToString();
    }
    /// <summary>
    /// When stamina is free, the card view replaces the stamina view. The "TiliCardLeft" timer is
    /// destroyed before a 1-second repeat is added, so repeated calls keep a single timer.
    /// </summary>
    void CheckTiliCard(params object[] args)
    {

        if (Player.main.TiliFree())
        {
            OnTiliCardLeft();
            this.tiliCard.SetActive(true);
            this.tili.SetActive(false);
            TimerManager.Destroy("TiliCardLeft");
            TimerManager.AddTimerRepeat("TiliCardLeft", 1, OnTiliCardLeft);
        }
        else
        {
            this.tiliCard.SetActive(false);
            this.tili.SetActive(true);
        }
    }
    /// <summary>
    /// Each tick shows the card's remaining time and swaps back to the stamina view once stamina is
    /// no longer free.
    /// </summary>
    void OnTiliCardLeft(params object[] args)
    {
        this.tiliCardLeft.text = UtilTools.TimeFormat(Player.main.GetLeftDailyCardTime());
        if (!Player.main.TiliFree())
        {
            this.tiliCard.SetActive(false);
            this.tili.SetActive(true);
        }

    }

    /// <summary>
    /// args[0] toggles the countdown's parent; args[1] is a number of seconds, formatted without
    /// hours.
    /// </summary>
    void OnTimeChanged(params object[] args)
    {
        this.tiliRestoreCount.transform.parent.gameObject.SetActive((bool)args[0]);
        this.tiliRestoreCount.text = UtilTools.TimeFormatWithoutHour((int)args[1]);
    }

    /// <summary>
    /// Child i is active when i ≥ 5 - count, so icons fill from the end. Example: a count of 3
    /// activates children 2, 3 and 4 and sets the label to "3/5".
    /// </summary>
    void OnTiliChanged(params object[] args)
    {
        int showCount = (int)args[0];
        for (int i = 0; i < this.tiliRoot.childCount; i++)
        {
            this.tiliRoot.GetChild(i).gameObject.SetActive(5 - showCount <= i);
        }
        this.tiliText.text = showCount + "/5";
        // Animates only when a second argument is true. A count of 9 or more starts from child 0;
        // otherwise the start is child |5 - count - 1|. Example: a count of 4 starts at child 0,
        // the icon just hidden because 0 < 5 - 4.
        if (args.Length == 2 && (bool)args[1])
        {
            if (10 - showCount - 1 <= 0)
            {
                DoTiliAni(tiliRoot.GetChild(0).position);
            }
            else
            {
                DoTiliAni(tiliRoot.GetChild(Mathf.Abs(5 - showCount - 1)).position);
            }
        }

    }

    /// <summary>
    /// showParams[0] must be an int album ID, and the album must list at least one song, since
    /// songIDs[0] is read.
    /// </summary>
    protected override void OnOpen(System.Object[] showParams)
    {
        base.OnOpen(showParams);
        this.SetSongs((int)showParams[0]);
        this.BindButton(this.startBtn, StartGame);
        // songRoot reports a row index, which is mapped through songIDs to a song ID.
        this.songRoot.selectAction = delegate (int _index)
        {
            selectedIndex = songIDs[_index].IntParse();
            Select(selectedIndex);
            SoundControl.Instance.PlaySound("change");
        };
        selectedIndex = songIDs[0].IntParse();
        Select(selectedIndex);
    }

    /// <summary>
    /// Reads the field selectedIndex rather than its parameter; both callers set the field to the
    /// same value first.
    /// </summary>
    void Select(int index)
    {
        SelectedInfo = TemplateManager.GetTemplateData<SongInfoData>().GetTemplate(selectedIndex);
        // Only star values 1 to 3 change the text; any other value leaves the previous text in
        // place.
        switch (SelectedInfo.Star)
        {
            case 1:
                selectedSongStar.text = "难度\n★☆☆";
                break;
            case 2:
                selectedSongStar.text = "难度\n★★☆";
                break;
            case 3:
                selectedSongStar.text = "难度\n★★★";
                break;
        }
        float per = 0;
        // A song with no stored percentage keeps 0. The stored fraction is multiplied by 100 and
        // rounded up, so 0.123 shows as "13%".
        Player.main.songPercent.TryGetValue(SelectedInfo.ID, out per);
        selectedSongPercent.text = Mathf.CeilToInt((per) * 100) + "%";

        SoundControl.Instance.PlaySoundSymple(SelectedInfo.MusicPath);
    }
    void SetSongs(int albumID)
    {
        AlbumInfo albumInfo = TemplateManager.GetTemplateData<AlbumInfoData>().GetTemplate(albumID);
        // Contains is split on ';', so "3;4;7" gives rows for songs 3, 4 and 7.
        this.songIDs = albumInfo.Contains.Split(';');
        // Rows of an earlier open are dropped first, so reopening does not add the same rows again.
        for (int i = 0; i < songRoot.contants.Count; i++)
        {
            GameObject.Destroy(songRoot.contants[i].gameObject);
        }
        songRoot.contants.Clear();
        for (int i = 0; i < songIDs.Length; i++)
        {
            GameObject song = GameObject.Instantiate(this.songPrefab);
            song.SetActive(true);
            song.transform.AttachTo(this.songRoot.transform);
            this.songRoot.contants.Add(song.GetComponent<ViewChild>());
            SongInfo songInfo = TemplateManager.GetTemplateData<SongInfoData>().GetTemplate(songIDs[i].IntParse());
            // The song title is written to the Text on the row's ScaleRoot.
            song.FindChild<Text>("ScaleRoot").text = songInfo.Name;

        }

        // Moves down and up to the two ends of the sibling order, with the rows between them.
        this.down.transform.SetAsFirstSibling();
        this.up.transform.SetAsLastSibling();
    }


    void StartGame()
    {
        Player.main.gameMode = GameMode.normal;
        SongInfo songInfo = TemplateManager.GetTemplateData<SongInfoData>().GetTemplate(selectedIndex);

        print(selectedIndex + "selectindex");
        print(songInfo + "       songinfo ");
        // Any nonzero Open value shows a tip and stops before any stamina check.
        if (songInfo.Open != 0)
        {
            SystemPromopt.ShowTip("提示", "该关卡暂未开放");
            return;
        }
        SoundControl.Instance.PlaySound("beginGame");
        // With free stamina, input is blocked by disabling the raycaster and the start image is
        // shown. After 0.4 s the background music stops. Level 0 opens LoadingPanel with the song
        // ID; any other level sets GlobalData to level mode and loads scene 1. The panel then
        // hides itself.
        if (Player.main.TiliFree())
        {
            GetComponent<GraphicRaycaster>().enabled = false;
            this.startImage.SetActive(true);
            TimerManager.AddDelayTimer("DelayLoading", 0.4f, delegate (object[] args)
            {
                
                SoundControl.Instance.StopBG();
                if (songInfo.Level == 0)
                {
                    UIManager.CreatePanel<LoadingPanel>(true, new object[] { selectedIndex });
                }
                else
                {
                    GlobalData.gameMode = GameModel.LEVEL;
                    GlobalData.curLevel = songInfo.Level;
                    Application.LoadLevel(1);
                }
                HideSelf();
            });

        }
        else if (Player.main.CostTili())
        {
            GetComponent<GraphicRaycaster>().enabled = false;
            Player.main.SaveData();
        }


    }
    /// <summary>
    /// Flies tiliAni from the given icon position to the start button over 1 s with OutQuint
    /// easing. On completion it runs the same delayed loading as the free path, reading the song by
    /// selectedIndex at that moment.
    /// </summary>
    void DoTiliAni(Vector3 startPosition)
    {
        this.tiliAni.transform.position = startPosition;
        this.tiliAni.SetActive(true);
        tiliAni.transform.DOMove(startBtn.transform.position, 1).OnComplete(delegate ()
        {
            this.startImage.SetActive(true);
            TimerManager.AddDelayTimer("DelayLoading", 0.4f, delegate (object[] args)
            {
                SoundControl.Instance.StopBG();
                SongInfo songInfo = TemplateManager.GetTemplateData<SongInfoData>().GetTemplate(selectedIndex);
                if (songInfo.Level == 0)
                {
                    UIManager.CreatePanel<LoadingPanel>(true, new object[] { selectedIndex });
                }
                else
                {
                    GlobalData.gameMode = GameModel.LEVEL;
                    GlobalData.curLevel = songInfo.Level;
                    Application.LoadLevel(1);
                }
                HideSelf();
            });

        }).SetEase(Ease.OutQuint);


    }
    /// <summary>
    /// Removes each Player delegate added in OnInit and stops the card countdown timer.
    /// </summary>
    protected override void OnClose(bool pushSelf)
    {
        Player.main.tiliCountChandeDelegate.RemoveCalls(OnTiliChanged);
        Player.main.onTiliTimeChange.RemoveCalls(OnTimeChanged);
        Player.main.dailyCardStartTimeChange.RemoveCalls(CheckTiliCard);
        Player.main.coinDelegate.RemoveCalls(OnCoinChange);
        TimerManager.Destroy("TiliCardLeft");
    }
}
