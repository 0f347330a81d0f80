/*
 * Builds and runs the end-of-game panel. OnInit stops the screen recorder or the microphone, hides
 * the game buttons, and shows the normal or score layout. If a recording just ended, it locks the
 * buttons for four seconds through canclose. OnOpen fills the chosen layout. In normal mode it
 * subscribes to the Player's tili events and a repeating timer. In score mode it shows the score
 * breakdown and calls SendScore. Menu and Restart both check canclose before acting. OnClose
 * removes the normal-mode subscriptions and the timer under the same gameMode test used to add
 * them, so the mode must not change while the panel is open.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 游戏结束界面
/// </summary>
public class GameoverPanel:PanelLogic
{
    /// <summary>
    /// Parts of the tili display: tili shows the count and restore countdown, and tiliCard replaces
    /// it while Player.main.TiliFree() is true.
    /// </summary>
    GameObject tiliAni;
    GameObject tiliOwned;
    Transform tiliRoot;
    Text tiliText;
    Text tiliRestoreCount;
    GameObject tili;
    GameObject tiliCard;
    Text tiliCardLeft;

    private Button shareVedio;
    private Button restart;
    private Text context, title;
    private GameObject normalRoot;
    private GameObject scoreRoot;
    private Text disScore;
    private Text colScore;
    private Text passScore;
    private Text totleScore;
    private Text getScore;

    public GameObject phoneCamera;
    public MicroPhoneInput1 input;

    private int selectedIndex = 0;
    private Text NormalTitle;
    private Text NormalProgress;

    /// <summary>
    /// Folder handed to the Android helper's openDirection when the share button is pressed.
    /// </summary>
    public const string PATH = "/storage/emulated/0/Mob/com.example.musicgame/cache/videoes/";

	/// <summary>
	/// False blocks Menu, Restart and share until the four-second "Canclose" timer set in OnInit
	/// sets it back to true.
	/// </summary>
	private bool canclose=true;

    public GameoverPanel():base("GameoverPanel"){ }

    protected override void OnInit()
    {
        base.OnInit();
        // GetGameScore runs on the game panel, if one exists, before OnOpen reads the score
        // values.
        GamePanel gamePanel = UIManager.GetPanelScript<GamePanel>();
        if (gamePanel!=null)
        {
            gamePanel.GetGameScore();
        }

        phoneCamera = gameObject.transform.root.gameObject.FindChild("PhoneCamera");
        input = Camera.main.GetComponent<MicroPhoneInput1>();

		canclose=true;

        title = gameObject.FindChild<Text>("Title");
        context = gameObject.FindChild<Text>("Context");
        shareVedio = gameObject.FindChild<Button>("ShareVedio");
        // The share button is visible only when a recording was running as the panel was built.
        shareVedio.gameObject.SetActive(Player.main.isRecording);
        restart = gameObject.FindChild<Button>("Restart");
        normalRoot = gameObject.FindChild("NormalRoot");
        scoreRoot = gameObject.FindChild("ScoreRoot");
        disScore = gameObject.FindChild<Text>("DisScore");
        colScore = gameObject.FindChild<Text>("ColScore");
        passScore = gameObject.FindChild<Text>("PassScore");
        totleScore = gameObject.FindChild<Text>("TotleScore");
        getScore = gameObject.FindChild<Text>("GetScore");
        // The first branch clears isRecording, so the wait block below keys on the share button,
        // whose visibility was read above and still reflects the recording that just ended.
        if (Player.main.isRecording)
        {
            ScreenRec.instance.StopRecoder();
            Player.main.isRecording = false;
            phoneCamera.SetActive(false);
        }
        else
        {
            input.StopMicroRecord();
        }
        //研删影响截图
        gameObject.transform.parent.gameObject.FindChild("Btns").SetActive(false);

        // At most one root is shown; a mode other than normal or score hides both.
        normalRoot.SetActive(Player.main.gameMode == GameMode.normal);
        scoreRoot.SetActive(Player.main.gameMode == GameMode.score);

        //禁止视频刚生成就分享导致的意外情况
        if (shareVedio.gameObject.activeSelf)
        {
			canclose=false;
            // The timer name lets TimerManager identify it; after 4 seconds the callback sets
            // canclose back to true.
            TimerManager.AddDelayTimer("Canclose", 4, (args) =>
            {
                canclose =true;
            });
            GameObject camerOb = UIManager.uiCamera.gameObject.FindChild("PhoneCamera");
            camerOb.gameObject.SetActive(false);
            Player.main.isRecording = false;
            ScreenRec.instance.StopRecoder();

        }
        tili = gameObject.FindChild("Tili");
        tiliCardLeft = gameObject.FindChild<Text>("TiliCardLeft");
        tiliCard = gameObject.FindChild("TiliCard");
        tiliAni = gameObject.FindChild("TiliAni");
        tiliOwned = gameObject.FindChild("TiliOwned");
        // Refers to the same object as tiliOwned, read as a Transform so OnTiliChanged can walk
        // its children.
        tiliRoot = gameObject.FindChild<Transform>("TiliOwned");
        tiliText = gameObject.FindChild<Text>("TiliText");
        tiliRestoreCount = gameObject.FindChild<Text>("TiliRestoreCount");
        SoundControl.Instance.StopBG();
    }

    /// <summary>
    /// Swaps the "uploading" text set in OnOpen's score branch for the finished wording, using the
    /// same gameScore.
    /// </summary>
    public void OnUploadScoreSucceed()
    {
        context.text = UtilTools.StringBuilder("恭喜你获得", Player.main.gameScore, "地表积分，已经上传地表最强APP");
    }
    /// <summary>
    /// While TiliFree is true, shows the card with its countdown and starts a one-second repeat.
    /// The repeat is destroyed first, so calling this again never stacks two timers. Otherwise it
    /// shows the normal tili block.
    /// </summary>
    private void CheckTiliCard(object[] args)
    {
        if (Player.main.TiliFree())
        {
            OnTiliCardLeft(null);
            tiliCard.SetActive(true);
            tili.SetActive(false);
            TimerManager.Destroy("TiliCardLeft");
            TimerManager.AddTimerRepeat("TiliCardLeft", 1, OnTiliCardLeft);
        }
        else
        {
            tiliCard.SetActive(false);
            tili.SetActive(true);
        }
    }

    /// <summary>
    /// Runs once a second. When TiliFree turns false it swaps back to the tili block, but the timer
    /// keeps firing until OnClose destroys it.
    /// </summary>
    private void OnTiliCardLeft(object[] args)
    {
        tiliCardLeft.text = UtilTools.TimeFormat(Player.main.GetLeftDailyCardTime());
        if (!Player.main.TiliFree())
        {
            tiliCard.SetActive(false);
            tili.SetActive(true);
        }
    }

    /// <summary>
    /// args[0] is a bool that shows or hides the countdown's parent; args[1] is a seconds count
    /// formatted without hours.
    /// </summary>
    private void OnTimeChanged(object[] args)
    {
        tiliRestoreCount.transform.parent.gameObject.SetActive((bool)args[0]);
        tiliRestoreCount.text = UtilTools.TimeFormatWithoutHour((int)args[1]);
    }

    /// <summary>
    /// Shows the last count children out of five. With count 3, the test 2 &lt;= i hides children 0
    /// and 1, shows 2, 3 and 4, and the text reads "3/5".
    /// </summary>
    private void OnTiliChanged(object[] args)
    {
        int count = (int)args[0];
        for (int i = 0; i < tiliRoot.childCount; i++)
        {
            tiliRoot.GetChild(i).gameObject.SetActive((5-count) <= i);
        }
        tiliText.text = UtilTools.StringBuilder(count, "/5");
    }


    protected override void OnOpen(object[] showParams)
    {
        base.OnOpen(showParams);
        // The insert ad is shown only when the SDK reports it ready; otherwise nothing is shown.
        if (TJSdk.Tools.TJSingleton<TJSDK>.Instance.IsInsertReady())
        {
            TJSdk.Tools.TJSingleton<TJSDK>.Instance.ShowInsert(null);
        }
        var gamePanel = UIManager.GetPanelScript<GamePanel>();
        NormalTitle = gameObject.FindChild<Text>("NormalTitle");
        NormalProgress = gameObject.FindChild<Text>("NormalProgress");
        if (Player.main.gameMode == GameMode.normal)
        {
            // Paints the current count once, then subscribes so later changes repaint it; OnClose
            // removes these three subscriptions.
            OnTiliChanged(new object[] { Player.main.TiliCount });
            Player.main.tiliCountChandeDelegate.AppendCalls(OnTiliChanged);
            Player.main.onTiliTimeChange.AppendCalls(OnTimeChanged);
            Player.main.dailyCardStartTimeChange.AppendCalls(CheckTiliCard);
            CheckTiliCard(null);
            restart.gameObject.SetActive(true);
            context.text = "重新开始还是返回主页？";
        }
        else
        {
            restart.gameObject.SetActive(false);
            context.text = UtilTools.StringBuilder("恭喜你获得", Player.main.gameScore, "地表积分，正在上传地表最强APP");
            GameObject.Find("TJShareSDK").GetComponent<TJShareSDK>().SendScore();
            // Score mode copies each part of the breakdown from the game panel, with getScore
            // showing the Player's gameScore.
            disScore.text = gamePanel.GetProgressScore().ToString();
            colScore.text = gamePanel.GetDaojuScore().ToString();
            passScore.text = gamePanel.GetWinScore().ToString();
            print(gamePanel.totleScole);
            totleScore.text = gamePanel.totleScole.ToString();
            getScore.text = Player.main.gameScore.ToString();
        }

        // showParams[0] must be a bool win flag; it picks the victory or defeat title.
        if ((bool)showParams[0])
        {
            title.text = "游戏胜利";
        }
        else {
            title.text = "游戏失败";
        }
        if (gamePanel!=null)
        {
            gamePanel.SaveSongProgress();

            NormalTitle.text = gamePanel.songInfo.Name;
            // songProgress is a fraction; the int cast truncates, so 0.987 shows as 98%.
            NormalProgress.text ="完成度：" +(int)(gamePanel.songProgress*100) +"%";
        }
        BindButton("Menu", BackMenu);
        BindButton("Restart", Restart);
        BindButton(shareVedio, (() => 
        {
			// Share is refused only while canclose is false and the button is visible; the tap
			// shows a "please wait" tip instead.
			if(!canclose&&shareVedio.gameObject.activeSelf)
			{
				SystemPromopt.ShowTip("提示","视频合成中请稍后");
				return;
			}
            AndroidJavaClass jatest = new AndroidJavaClass("com.tj.sdk.Util");
            jatest.CallStatic("openDirection", PATH);
        }), UIBase.ButtonAniType.shake, true);
    }
    /// <summary>
    /// 重新开始游戏
    /// </summary>
    private void Restart()
    {
		if(!canclose)
		{
			SystemPromopt.ShowTip("提示","视频合成中请稍后");
			return;
		}
        // The sound plays even when CostTili then fails.
        SoundControl.Instance.PlaySound("btn");
        // Restart happens only when CostTili succeeds. Otherwise the panel stays open and the
        // game buttons stay hidden.
        if (Player.main.CostTili())
        {
            //显示Game界面上的BTN
            gameObject.transform.parent.gameObject.FindChild("Btns").SetActive(true);
            var gamepl = UIManager.GetPanelScript<GamePanel>();
            if (gamepl != null)
                gamepl.Restart();
            HideSelf();
        }
    }
    /// <summary>
    /// 返回菜单
    /// </summary>
    private void BackMenu()
    {
		if(!canclose)
		{
			SystemPromopt.ShowTip("提示","视频合成中请稍后");
			return;
		}
        SoundControl.Instance.PlaySound("back");
        // Clears the pause flag so the next game does not start paused.
        Player.main.isPausing = false;
        if (!UIManager.HasPanel<MainPanel>())
        {
            if (Player.main.gameMode == GameMode.score)
            {
                GamePanel gamePanel = UIManager.GetPanelScript<GamePanel>();
                if (gamePanel!=null)
                {
                    gamePanel.GetGameScore();
                }
                print("创建返回面板");
                print("返回积分模式主界面over");
                UIManager.CreatePanel<ScoreModePanel>(true);
                UIManager.CreatePanel<MainPanel>(true);
            }
            else
            {
                UIManager.CreatePanel<AlbumPanel>(true);
            }
        }
        var gamePanel1 = UIManager.GetPanelScript<GamePanel>();
        if (gamePanel1 != null) gamePanel1.HideSelf();
        HideSelf();
    }

    /// <summary>
    /// Undoes OnOpen's normal-mode subscriptions and stops the card countdown timer.
    /// </summary>
    protected override void OnClose(bool pushSelf)
    {
        if (Player.main.gameMode == GameMode.normal)
        {
            Player.main.tiliCountChandeDelegate.RemoveCalls(OnTiliChanged);
            Player.main.onTiliTimeChange.RemoveCalls(OnTimeChanged);
            Player.main.dailyCardStartTimeChange.RemoveCalls(CheckTiliCard);
            TimerManager.Destroy("TiliCardLeft");
        }
    }
}
