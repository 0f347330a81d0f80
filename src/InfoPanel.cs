/*
 * Runs an info panel with two tabs, songs and movie, that slide three roots into place with
 * DOTween. One tab lists songs that have saved progress. The other shows the last recording's
 * thumbnail, read as a PNG from the persistent data path. A help tip slides between open and close
 * markers. Song rows and the thumbnail are rebuilt on every open, and OnClose frees the
 * thumbnail's texture and sprite.
 */
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TJSdk.Tools;

public class InfoPanel : PanelLogic
{
    /// <summary>
    /// Starts as mid in OnInit; each tab method returns early when its state is already set, so
    /// repeated taps neither replay the sound nor restart the tweens.
    /// </summary>
    PanelState panelState;
    private Button help;
    private GameObject tip;
    private Transform closePos;
    private Transform openPos;
    private Transform songPos;
    private Transform midPos;
    private Transform moviePos;
    private Transform songRootOpen;
    private Transform songRootClose;

    private Button closeSettingBtn;

    private Transform movieRootOpen;
    private Transform movieRootClose;

    private Transform movieRoot;
    private Transform songRoot;
    private Transform infoRoot;
    private GameObject songInfoPrefab;
    private GameObject songInfoRoot;
    private Image movieImage;
    private Sprite movieSprite;
    private GameObject noSong;
    private GameObject noMovie;
    private Button PlayMovie;

    /// <summary>
    /// Tracks whether the tip sits at the open marker; OnHelpBtnClick sets it and CloseHelp clears
    /// it.
    /// </summary>
    private bool isHelpOpen;

    enum PanelState
    {
        mid,
        song,
        movie
    }
    public InfoPanel() : base("InfoPanel") { }

    protected override void OnInit()
    {
        base.OnInit();
        help = gameObject.FindChild("Help").GetComponent<Button>();
        songPos = gameObject.FindChild<Transform>("SongPos");
        midPos = gameObject.FindChild<Transform>("MidPos");
        moviePos = gameObject.FindChild<Transform>("MoviePos");
        songRootOpen = gameObject.FindChild<Transform>("SongRootOpen");
        songRootClose = gameObject.FindChild<Transform>("SongRootClose");
        movieRootOpen = gameObject.FindChild<Transform>("MovieRootOpen");
        movieRootClose = gameObject.FindChild<Transform>("MovieRootClose");
        movieRoot = gameObject.FindChild<Transform>("MovieRoot");
        songRoot = gameObject.FindChild<Transform>("SongRoot");
        infoRoot = gameObject.FindChild<Transform>("InfoRoot");
        songInfoPrefab = gameObject.FindChild("SongInfoPrefab");
        songInfoRoot = gameObject.FindChild("SongInfoRoot");
        tip = gameObject.FindChild("Tip");
        closeSettingBtn = gameObject.FindChild("CloseSettingBtn").GetComponent<Button>();
        openPos = gameObject.FindChild("OpenPosition").transform;
        closePos = gameObject.FindChild("ClosePosition").transform;
        panelState = PanelState.mid;
    }
    protected override void OnOpen(object[] showParams)
    {
        base.OnOpen(showParams);
        // These lookups run on every open, so later methods must not use the fields before the
        // first OnOpen.
        noSong = gameObject.FindChild("NoSong");
        noMovie = gameObject.FindChild("NoMovie");
        movieImage = gameObject.FindChild<Image>("MovieImage");
        PlayMovie = gameObject.FindChild<Button>("PlayMovie");

        BindButton("Close", () =>
        {
            HideSelf();
            SoundControl.Instance.PlaySound("back");
        });

        BindButton("SongBtn1",Selectedsong);
        BindButton("MovieBtn1", Selectedmovie);

        BindButton(help, OnHelpBtnClick);    
        BindButton(closeSettingBtn, CloseHelp);
        SetSongInfos();
        BindButton(PlayMovie, ScreenRec.instance.ShowLastVideos);

        // With no stored name, the thumbnail and play button are hidden and the "no movie"
        // placeholder is shown.
        if(string.IsNullOrEmpty(Player.main.lastMovieImage))
        {
            movieImage.gameObject.SetActive(false);
            noMovie.gameObject.SetActive(true);
            PlayMovie.gameObject.SetActive(false);
        }
        else
        {
            movieImage.gameObject.SetActive(true);
            PlayMovie.gameObject.SetActive(true);
            noMovie.gameObject.SetActive(false);

            // LoadImage replaces the 100×50 starting size with the PNG's own size.
            Texture2D texture = new Texture2D(100, 50);
            print(Player.main.lastMovieImage + "-------------------");

            print(Application.persistentDataPath + "++++++++++++++++");
            // The file name is lastMovieImage plus ".png" in the persistent data folder.
            // File.ReadAllBytes throws if that file is absent, and the rest of OnOpen is then
            // skipped.
            texture.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + Player.main.lastMovieImage + ".png"));

            // The sprite covers the whole texture with its pivot at the bottom-left corner.
            Sprite temp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            movieImage.sprite = temp;
            movieSprite = temp;
        }

    }
    /// <summary>
    /// Opening sets isHelpOpen and closing clears it, so a second press of either changes nothing.
    /// </summary>
    void OnHelpBtnClick()
    {
        if (!isHelpOpen)
        {
            if (closePos.gameObject.activeSelf == true)
                closePos.gameObject.SetActive(false);
            openPos.gameObject.SetActive(true);
            // The two markers are toggled so only one is active, and the tip tweens to the open
            // marker over 0.4 seconds.
            tip.transform.DOMove(openPos.position, 0.4f);
        }
        closeSettingBtn.gameObject.SetActive(true);
        isHelpOpen = true;
    }

    void CloseHelp()
    {
        if (isHelpOpen)
        {
            if (openPos.gameObject.activeSelf == true)
                openPos.gameObject.SetActive(false);
            closePos.gameObject.SetActive(true);
            tip.transform.DOMove(closePos.position, 0.4f);
        }
        isHelpOpen = false;
        closeSettingBtn.gameObject.SetActive(false);
    }

    void SetSongInfos()
    {
        SongInfo[] infos = TemplateManager.GetTemplateData<SongInfoData>().data;
        int ct = 0;
        // Rows of an earlier open are dropped first, so reopening does not add the same rows again.
        for (int i = 0; i < songInfoRoot.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink while
            // this loop runs.
            GameObject.Destroy(songInfoRoot.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < infos.Length; i++)
        {
            float progress = 0;
            // A miss leaves progress at 0, so songs without an entry are skipped just like songs
            // at zero.
            Player.main.songPercent.TryGetValue(infos[i].ID, out progress);
            if (progress == 0)
            {
                continue;
            }
            var t = GameObject.Instantiate(songInfoPrefab);
            t.transform.AttachTo(songInfoRoot.transform, true);
            t.FindChild<Text>("Name").text = infos[i].Name;
            t.SetActive(true);
            // CeilToInt rounds up, so 0.421 shows as 43% and any nonzero progress shows at least
            // 1%.
            t.FindChild<Text>("Percent").text = UtilTools.StringBuilder(Mathf.CeilToInt(progress * 100), "%");
            ct++;
        }
        // ct counts the rows made, so the placeholder appears only when no song was listed.
        noSong.SetActive(ct == 0);

    }
    void SetMovieInfos()
    {

    }
    void Selectedmovie()
    {
        if (panelState == PanelState.movie) return;
        SoundControl.Instance.PlaySound("btn");
        panelState = PanelState.movie;
        // Stops tweens still running from the other tab, so a quick switch does not leave two
        // moves on one root.
        KillTweens();
        // Over 0.5 seconds the movie root slides open, the song root slides closed, and the info
        // block moves to the movie marker.
        movieRoot.DOMove(movieRootOpen.position, 0.5f);
        songRoot.DOMove(songRootClose.position, 0.5f);
        infoRoot.DOMove(moviePos.position, 0.5f);
    }

    void Selectedsong()
    {
        if (panelState == PanelState.song) return;
        SoundControl.Instance.PlaySound("btn");
        panelState = PanelState.song;
        KillTweens();
        // The reverse of Selectedmovie, using the song markers.
        movieRoot.DOMove(movieRootClose.position, 0.5f);
        songRoot.DOMove(songRootOpen.position, 0.5f);
        infoRoot.DOMove(songPos.position, 0.5f);
    }

    void KillTweens()
    {
        movieRoot.DOKill();
        songRoot.DOKill();
        infoRoot.DOKill();
    }

    protected override void OnClose(bool pushSelf)
    {
        // The thumbnail made in OnOpen is released here; the next open makes it again.
        if (movieSprite != null)
        {
            // The texture was made in OnOpen, so it is destroyed along with the sprite before the
            // field is cleared.
            Destroy(movieSprite.texture);
            Destroy(movieSprite);
            movieSprite = null;
        }
    }


    void CheckHeadPhoto()
    {
        //头像换成头像面板中显示的头像
        gameObject.transform.Find("Head").GetComponent<Image>().sprite = Player.main.UsedHeadPhoto;
    }
}
