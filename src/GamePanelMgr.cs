/*
 * Runs the in-run panels for two layouts: the tk2d revive, over, finish and video panels, and a
 * festival-mode result panel built from Unity UI. OnEnable subscribes to the Revive, HeroDie,
 * FinishRun and OverRun events on the GameEvent singleton. Death and over events pass through
 * short coroutine delays before a panel is shown. Most panels freeze play by setting
 * Time.timeScale to 0 until a button sets it back to 1. In festival mode, InitResultPanel resets
 * the result panel, and ShowResultPanel then starts a chain of fill animations that Update drives
 * through four flags on unscaled time.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TJSdk;
using TJSdk.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePanelMgr : MonoBehaviour
{
    private static int reviveIndex = -1;
    public delegate void CallBack();
    public static int ReviveCount = 0;
    public Transform revivePanel;
    public Transform overPanel;
    public Transform hintPanel;
    public Transform videoPanel;

    public tk2dUIItem deltaVideoBtn;
    public tk2dUIItem saveVideoBtn;
    /// <summary>
    /// Static, so it keeps its value across scene loads; CloseVideoPanel sets it to true.
    /// </summary>
    public static bool saveOrDel = false;

    /// <summary>
    /// Latch that lets ShowHintPanel open the hint panel at most once per component instance;
    /// CloseHintPanel does not reset it.
    /// </summary>
    private bool isShowHintPanel = false;

    public tk2dUIItem reviveConfirmBtn;
    public tk2dUIItem reviveCloseBtn;
    public tk2dUIItem reviveWatchAdBtn;

    public tk2dUIItem overRestartBtn;
    public tk2dUIItem overShareBtn;
    public tk2dUIItem overBackAdBtn;

    public tk2dUIItem hintConfirmBtn;

    public Transform overobj;
    public Transform finishobj;

    public TextMesh reviveTimesText;

    public TextMesh overProgerssText;

    public tk2dSprite endTitleText;

    public TextMesh finishTimeText;

    public TextMesh noAdText;

    public GameObject ReviveHint;

    public static int CloseADCount = 0;

    private CallBack action;

    /// <summary>
    /// Copied from GlobalData.reviveTimes in Awake and not updated afterward; BtnsClick tests this
    /// copy, while its decrements go to GlobalData.reviveTimes.
    /// </summary>
    private int reviveTimes;

    /// <summary>
    /// Counts completed ad views reported through WatchADOver.
    /// </summary>
    private int watchAdsTimes=0;

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened panel manager.
    /// </summary>
    public static GamePanelMgr instance;

    /// <summary>
    /// Static, so Start skips the banner coroutine once any instance has set it, including in later
    /// scenes.
    /// </summary>
    public static bool isShowBanner=false;

    public GameObject btns;

    public Slider ps;

    public GameObject player;

    private GameObject finish;

    private bool canclose = true;
    /// <summary>
    /// Folder handed to the native helper's openDirection call in ShareBtnClick.
    /// </summary>
    public const string PATH = "/storage/emulated/0/Mob/com.belvinia.dbzqy.uc/cache/videoes/";

    #region 春节联动布局
    /// <summary>
    /// Set in OnEnable when festival mode is on and never cleared here; OnDisable reads this field,
    /// not the global flag, to decide whether to unhook the tk2d buttons.
    /// </summary>
    public bool springMode;
    public Text volumeText;
    public Text volumeText2;
    public Text VolumeText3;
    public GameObject resultPanel;
    public Text resultTime;
    public GameObject win;
    public GameObject lose;

    public GameObject resultWin;
    public GameObject resultLose;
    public GameObject resultPause;

    //左上、右上、中间横额；
    public List<Sprite> left;
    /// <summary>
    /// These lists are indexed by a random 1 to 3 in both ShowResultPanel overloads, so each needs
    /// at least four sprites; element 0 is never picked.
    /// </summary>
    public List<Sprite> right;
    public List<Sprite> scroll;

    public Image leftImage;
    public Image rightImage;
    public Image scrollImage;
    public Image leftImageShadow;
    public Image rightImageShadow;
    public Image scrollImageShadow;
    public Image leftBG;
    public Image rightBG;
    public Image midBg;

    public Button RestartBtn;//重新开始;
    public Button BackBtn;//返回主页面;
    public Button ContinueBtn;//返回继续；

    /// <summary>
    /// Each timer accumulates unscaled seconds while its matching flag is set. Each fill is timer *
    /// 0.5, so a stage is half full at 1 s and full at 2 s.
    /// </summary>
    private float timer;
    private float timer2;
    private float timer3;
    private float timer4;

    /// <summary>
    /// The flags form a cascade: OpenScroll sets openLRBG, and each stage sets the next flag once
    /// its timer reaches 2 s, so the whole scroll takes about 8 s to open.
    /// </summary>
    private bool canOpenScroll = false;
    private bool canOpenScrollContent = false;
    private bool openLRBG = false;
    private bool openLRC = false;

    public GameObject lattern1;
    public GameObject lattern3;
    public GameObject lattern2;

    public GameObject tip;

    public Button pause;

    public GameObject phoneCamera;

    public GameObject imgPause;

    public Button shareBtn;
    #endregion

    void Awake()
    {
        // In festival mode, Awake shows the pause button and adds listeners for share, continue
        // and pause; the tk2d panels are not used in that mode.
        if (SpringModeCon.main.isSpringMode)//春节模式
        {
            pause.gameObject.SetActive(true);
            shareBtn.onClick.AddListener(ShareBtnClick);//分享
            ContinueBtn.onClick.AddListener(ContinueBtnClick);//继续
            pause.onClick.AddListener(PauseBtn);//主页面的暂停按钮
            ps.gameObject.SetActive(true);
        }
        instance = this;
        // The revive count is copied here, so this copy does not change while the scene runs.
        reviveTimes = GlobalData.reviveTimes;//复活次数
        btns.SetActive(true);//开启暂停
    }
    /// <summary>
    /// 分享
    /// </summary>
    private void ShareBtnClick()
    {
        // Creates the named Java class through JNI and calls its static openDirection with PATH;
        // this works only in an Android player.
        AndroidJavaObject ju = new AndroidJavaObject("com.tj.sdk.Util");
        ju.CallStatic("openDirection", PATH);
    }
    /// <summary>
    /// 继续
    /// </summary>
    private void ContinueBtnClick()
    {
        // Undoes PauseBtn: time runs again, recording resumes and the result panel is hidden.
        Time.timeScale = 1f;
        ScreenRec.instance.ResumeRecoder();
        resultPanel.SetActive(false);
    }
    /// <summary>
    /// 暂停按钮
    /// </summary>
    private void PauseBtn()
    {
        // A timeScale of 0 also stalls WaitForSeconds coroutines, while the unscaled fill
        // animations keep running.
        Time.timeScale = 0;
        ScreenRec.instance.PauseRecoder();
        ShowResultPanel("pause");//暂停的结算面板
    }

    void Start()
    {
        // Reset runs at start so that no result parts stay visible from the scene's saved layout.
        if (SpringModeCon.main.isSpringMode)
        {
            InitResultPanel();//结算界面信息初始化
        }
        if (!isShowBanner)
        {
            StartCoroutine(showBanner());
        }

    }
    /// <summary>
    /// Waits three scaled seconds, then only logs and raises the static flag.
    /// </summary>
    private IEnumerator showBanner()
    {
        yield return new WaitForSeconds(3);
        Debug.Log("request show banner");
        isShowBanner = true;
    }
    void OnEnable()
    {

        print("GPM enable" + SpringModeCon.main.isSpringMode);
        if (SpringModeCon.main.isSpringMode)//春节模式
        {
            springMode = true;
        }

        // Outside festival mode, every tk2d button except the hint button goes through BtnsClick.
        // The four game events are hooked in both modes, and OnDisable removes the same handlers.
        if (!SpringModeCon.main.isSpringMode)//不是春节模式
        {
            //界面专用事件
            //复活界面
            reviveConfirmBtn.OnClickUIItem += BtnsClick;
            reviveCloseBtn.OnClickUIItem += BtnsClick;
            reviveWatchAdBtn.OnClickUIItem += BtnsClick;
            hintConfirmBtn.OnClick += CloseHintPanel;

            //完成界面
            overRestartBtn.OnClickUIItem += BtnsClick;
            overShareBtn.OnClickUIItem += BtnsClick;
            overBackAdBtn.OnClickUIItem += BtnsClick;

            //视频界面
            deltaVideoBtn.OnClickUIItem += BtnsClick;
            saveVideoBtn.OnClickUIItem += BtnsClick;
        }
        Singleton<GameEvent>.Instance.Revive += Revive;
        Singleton<GameEvent>.Instance.HeroDie += HeroDie;
        Singleton<GameEvent>.Instance.FinishRun += FinishRun;
        Singleton<GameEvent>.Instance.OverRun += OverRun;
    }

    void OnDisable()
    {
        if (!springMode)//不是春节模式
        {
            //单机界面专用事件
            reviveConfirmBtn.OnClickUIItem -= BtnsClick;
            reviveCloseBtn.OnClickUIItem -= BtnsClick;
            reviveWatchAdBtn.OnClickUIItem -= BtnsClick;

            overRestartBtn.OnClickUIItem -= BtnsClick;
            overShareBtn.OnClickUIItem -= BtnsClick;
            overBackAdBtn.OnClickUIItem -= BtnsClick;

            hintConfirmBtn.OnClick -= CloseHintPanel;

            deltaVideoBtn.OnClickUIItem -= BtnsClick;
            saveVideoBtn.OnClickUIItem -= BtnsClick;
        }
        Singleton<GameEvent>.Instance.Revive -= Revive;
        Singleton<GameEvent>.Instance.HeroDie -= HeroDie;
        Singleton<GameEvent>.Instance.FinishRun -= FinishRun;
        Singleton<GameEvent>.Instance.OverRun -= OverRun;
    }

    /// <summary>
    /// 英雄死亡
    /// </summary>
    void HeroDie()
    {
        print(Time.timeScale);
        // Starts the coroutine by name, so it runs after the 0.8 s delay in
        // WaitForShowRevivePanel.
        StartCoroutine("WaitForShowRevivePanel");
    }

    /// <summary>
    /// 复活
    /// </summary>
    void Revive()
    {
        // Forwards the revive event to the hero controller's singleton.
        HeroCtrl.instance.Revive();
    }

    /// <summary>
    /// 完成跑步
    /// </summary>
    void FinishRun()
    {
        // Finishing goes straight to a panel with no delay, unlike death or game over.
        if (!SpringModeCon.main.isSpringMode)//不是春节模式
        {
            ShowFinishPanel();
        }
        else//春节模式
        {
            print("完成跑步");
            //播放音效赢
            SoundControl.Instance.PlaySound("游戏成功", 1);
            ShowResultPanel(true);
        }
    }

    /// <summary>
    /// 结束跑步
    /// </summary>
    void OverRun()
    {
        StartCoroutine("WaitForShowOverPanel");
    }

    /// <summary>
    /// 等待显示结束面板
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitForShowOverPanel()
    {
        // The festival reset runs before the wait, so the result panel stays hidden during the 0.3
        // s delay. After it, festival mode plays the success sound and shows the result with
        // isfinish set to true.
        if (SpringModeCon.main.isSpringMode)//春节模式
        {
            InitResultPanel();//结算界面初始化
        }
        yield return new WaitForSeconds(0.3f);
        if (!SpringModeCon.main.isSpringMode)//不是春节模式
        {
            ShowOverPanel();
        }
        else
        {
            print("over");
            //播放音效赢
            SoundControl.Instance.PlaySound("游戏成功", 1);
            ShowResultPanel(true);
        }
    }

    void ArriveEnd()
    {

    }

    //展示提示面板
    public void ShowHintPanel()
    {
        // Repeated calls do nothing once the panel has been shown once.
        if (isShowHintPanel == false)
        {
            isShowHintPanel = true;
            hintPanel.gameObject.SetActive(true);
        }
    }

    void CloseHintPanel()
    {
        hintPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The 0.8 s wait is scaled time, so it only finishes while time is running.
    /// </summary>
    IEnumerator WaitForShowRevivePanel()
    {
        print("是否春节模式"+SpringModeCon.main.isSpringMode);
        if (SpringModeCon.main.isSpringMode)//春节模式
        {
            InitResultPanel();//结算界面初始化
        }
        yield return new WaitForSeconds(0.8f);
        if (!SpringModeCon.main.isSpringMode)//不是春节模式
        {
            print("展示复活面板");
            ShowRevivePanel();
        }
        else
        {
            print("si l ");
            //播放音效失败
            SoundControl.Instance.PlaySound("游戏失败", 1);
            ShowResultPanel(false);
        }
    }
    //展示复活面板
    void ShowRevivePanel()
    {
        // Time is frozen on both branches. ShowOverPanel also freezes it, and only
        // CloseRevivePanel or CloseOverPanel sets timeScale back to 1.
        Time.timeScale = 0;
        // With no revives left, the run goes straight to the game-over panel instead of offering a
        // revive.
        if (GlobalData.reviveTimes == 0)
        {
            ShowOverPanel();
        }
        else
        {
            //复活面板

            revivePanel.gameObject.SetActive(true);
        }
        // The counter text is updated even when the over panel is shown instead.
        reviveTimesText.text = GlobalData.reviveTimes.ToString();
    }
    /// <summary>
    /// 重除开始
    /// </summary>
    void Restart()
    {
        // Stops all audio, forces festival mode on, loads the level of song template 11 in level
        // mode, and restores time before loading the scene at build index 3.
        SoundControl.Instance.StopBG();//停止Bg声音
        SoundControl.Instance.StopSound();//停止音效
        SpringModeCon.main.isSpringMode = true;//重新开始要设定春节联动开关
        SongInfo songInfo = TemplateManager.GetTemplateData<SongInfoData>().GetTemplate(11);//想要重玩的歌曲
        GlobalData.gameMode = GameModel.LEVEL;//关卡模式
        GlobalData.curLevel = songInfo.Level;//当前乡亲的歌曲为当前关卡
        Time.timeScale = 1;
        SceneManager.LoadScene(3);//加载3号场景
    }
    /// <summary>
    /// 回到主界面
    /// </summary>
    void BackToMainPanel()
    {
        SoundControl.Instance.StopBG();
        SoundControl.Instance.StopSound();
        // Clears festival mode and restores time before loading scene 0, because timeScale
        // persists across scene loads.
        SpringModeCon.main.isSpringMode = false;
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }
    /// <summary>
    /// 结算面板初始化
    /// </summary>
    private void InitResultPanel()
    {
        // Hides every result part and zeroes all nine fills so the next OpenScroll animates from
        // empty.
        resultPanel.SetActive(false);
        resultLose.SetActive(false);
        resultWin.SetActive(false);
        win.SetActive(false);
        lose.SetActive(false);
        resultWin.SetActive(false);
        leftImage.fillAmount = 0f;//左边对联清零
        leftImageShadow.fillAmount = 0f;//左边对联影子清零
        rightImage.fillAmount = 0f;//右边对联清零
        rightImageShadow.fillAmount = 0f;//右边对联影子清零
        scrollImage.fillAmount = 0f;//横额清零
        scrollImageShadow.fillAmount = 0f;//横额影子清零
        leftBG.fillAmount = 0f;//左边背景清零
        rightBG.fillAmount = 0f;//右边背景清零
        midBg.fillAmount=0f;//横成背景清零
        // Reset happens in Start and again before each result, so the old listeners are cleared
        // first and each click runs Restart or BackToMainPanel once.
        RestartBtn.onClick.RemoveAllListeners();
        BackBtn.onClick.RemoveAllListeners();
        RestartBtn.onClick.AddListener(Restart);//关卡挑战重新开始
        BackBtn.onClick.AddListener(BackToMainPanel);//返回主界面
        resultTime.gameObject.transform.parent.gameObject.SetActive(false);//时间初始化
    }

    private void Update()
    {
        // Debug readouts of microphone volume, recorder volume and player recording state,
        // refreshed every frame.
        volumeText.text = MicroPhoneInput.getInstance().Volume.ToString();
        volumeText2.text = ScreenRec.instance.volume.ToString();
        VolumeText3.text = Player.main.isRecording.ToString() + Player.main.inputOffset.ToString();
        if (openLRBG)//左右对联背景
        {
            // Unscaled time lets the scroll animate while the game is paused at timeScale 0.
            timer += Time.unscaledDeltaTime;
            OpenLRBG();
        }
        if (openLRC)//左右对联
        {
            timer2 += Time.unscaledDeltaTime;
            OpenLRC();
        }
        if (canOpenScroll)//横额背景
        {
            timer3 += Time.unscaledDeltaTime;
            OpenScrollBG();
        }
        if (canOpenScrollContent)//横额
        {
            timer4 += Time.unscaledDeltaTime;
            OpenScrollContent();
        }
        if (SpringModeCon.main.isSpringMode)
        {
            // Maps the player's x position to slider progress: x = -1.672 gives 0, and x = 61.328
            // gives (61.328 + 1.672) / 63 = 1. The Slider clamps values outside its range.
            ps.value = ((player.transform.position.x + 1.672f)/63f);
        }
    }

    /// <summary>
    /// Image.fillAmount clamps to 1, so after 2 s the backgrounds stay full while openLRC is raised
    /// again on every frame.
    /// </summary>
    void OpenLRBG()
    {
        if (openLRBG == true)
        {
            leftBG.fillAmount = timer * 0.5f;
            rightBG.fillAmount = timer * 0.5f;
            if (timer >= 2f)
            {
                openLRC = true;
            }
        }
    }
    /// <summary>
    /// Starts only after OpenLRBG raises openLRC, and fills both couplets and their shadows at the
    /// same rate before raising canOpenScroll.
    /// </summary>
    void OpenLRC()
    {
        if(openLRC==true)
        {
            leftImage.fillAmount = timer2 * 0.5f;
            leftImageShadow.fillAmount = timer2 * 0.5f;
            rightImage.fillAmount = timer2 * 0.5f;
            rightImageShadow.fillAmount = timer2 * 0.5f;
            if(timer2>=2f)
            {
                canOpenScroll = true;
            }
        }
    }
    void OpenScrollBG()
    {
        midBg.fillAmount = timer3 * 0.5f;
        if(timer3>=2f)
        {
            canOpenScrollContent = true;
        }
    }
    /// <summary>
    /// This is the last stage and sets no further flag.
    /// </summary>
    void OpenScrollContent()
    {
        scrollImage.fillAmount = timer4 * 0.5f;
        scrollImageShadow.fillAmount = timer4 * 0.5f;
    }

    /// <summary>
    /// Plays the couplet sound and starts the first fill stage; Update does the rest.
    /// </summary>
    void OpenScroll()
    {
        SoundControl.Instance.PlaySound("春联", 1);
        openLRBG = true;
    }
    /// <summary>
    /// Shows the win or lose layout according to isfinish. While the screen recorder is on, it
    /// hides the buttons and camera view, shows the tip, and defers the lanterns to OpenLattern.
    /// Otherwise the lanterns appear at once.
    /// </summary>
    void ShowResultPanel(bool isfinish)
    {
        ps.gameObject.SetActive(false);
        tip.SetActive(true);
        lattern1.SetActive(false);
        lattern2.SetActive(false);
        lattern3.SetActive(false);
        if (Player.main.isRecording)
        {
            btns.gameObject.SetActive(false);
            phoneCamera.gameObject.SetActive(false);
            print("关闭摄像系统");
        }
        if (Player.main.isRecording == true)
        {
            canclose = false;
            StartCoroutine(OpenLattern());
        }
        else
        {
            tip.SetActive(false);
            lattern1.SetActive(true);
            lattern2.SetActive(true);
            lattern3.SetActive(true);
            Player.main.isRecording = false;
        }
        // After the branch, lattern2 stays hidden while recording is still flagged; OpenLattern
        // shows it once recording ends.
        lattern2.SetActive(!Player.main.isRecording);
        imgPause.SetActive(false);
        resultPause.SetActive(false);
        resultPanel.SetActive(true);//开启结算面板
        resultLose.SetActive(!isfinish);//是否输
        resultWin.SetActive(isfinish);//是否赢
        win.SetActive(isfinish);
        lose.SetActive(!isfinish);
        // Random.Range with ints excludes the upper bound, so i is 1, 2 or 3, and all six images
        // share the same set.
        int i = UnityEngine.Random.Range(1, 4);//1~3的随机整数
        leftImage.sprite = left[i];//左边图片随机
        rightImage.sprite = right[i];//右边图片随机
        scrollImage.sprite = scroll[i];//横幅图片随机
        leftImageShadow.sprite = left[i];//左边影子随机
        rightImageShadow.sprite = right[i];//右边影子随机
        scrollImageShadow.sprite = scroll[i];//横幅影子随机
        ContinueBtn.gameObject.SetActive(false);
        shareBtn.gameObject.SetActive(true);
        resultTime.gameObject.transform.parent.gameObject.SetActive(true);//时间版块开启
        // Two decimals, so a time of 83.5 shows as "83.50".
        resultTime.text = TimeCtrl.instance.time.ToString("0.00");//赋值时间
        OpenScroll();//开启滚动

    }
    /// <summary>
    /// The overload is chosen by the string argument, whose value is unused. Unlike the win or lose
    /// version, it starts no fill animation and shows the continue button instead of share.
    /// </summary>
    void ShowResultPanel(string pause)//暂停界面方法重写
    {
        resultPanel.SetActive(true);//开启结算面板
        print("进入暂停");
        lattern1.SetActive(true);
        lattern2.SetActive(true);
        lattern3.SetActive(true);
        resultPause.SetActive(true);
        ContinueBtn.gameObject.SetActive(true);
        shareBtn.gameObject.SetActive(false);
        tip.SetActive(false);
        print(lattern2.transform.childCount);
        Time.timeScale = 0;
        imgPause.SetActive(true);
        int i = UnityEngine.Random.Range(1, 4);//1~3的随机整数
        leftImage.sprite = left[i];//左边图片随机
        rightImage.sprite = right[i];//右边图片随机
        scrollImage.sprite = scroll[i];//横幅图片随机
        leftImageShadow.sprite = left[i];//左边影子随机
        rightImageShadow.sprite = right[i];//右边影子随机
        scrollImageShadow.sprite = scroll[i];//横幅影子随机
    }
    IEnumerator OpenLattern()
    {
        // Waits four scaled seconds, then shows the lanterns, clears the recording flag and stops
        // the recorder.
        yield return new WaitForSeconds(4);
        tip.SetActive(false);
        lattern1.SetActive(true);
        lattern2.SetActive(true);
        lattern3.SetActive(true);
        Player.main.isRecording = false;
        ScreenRec.instance.StopRecoder();
    }
    #region 界面处理


    /// <summary>
    /// 关闭复活面板
    /// </summary>
    void CloseRevivePanel()
    {
        // Restores time as the revive panel closes; used both after a revive and before the over
        // event.
        Time.timeScale = 1;
        revivePanel.gameObject.SetActive(false);
    }
    void CloseVideoPanel()
    {
        // Goes back from the video panel to the over panel and records the choice in the static
        // saveOrDel.
        videoPanel.gameObject.SetActive(false);
        overPanel.gameObject.SetActive(true);
        saveOrDel = true;
    }

    /// <summary>
    /// 展示视频面板
    /// </summary>
    void ShowVideoPanel()
    {
        overPanel.gameObject.SetActive(false);
        videoPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 展示结束面板
    /// </summary>
    void ShowOverPanel()
    {
        // The title sprite follows the mode: level 5 gives "levelText_5", and endless mode gives
        // "levelText_0".
        Time.timeScale = 0;
        //末尾图片展示设定

        if (GlobalData.gameMode == GameModel.LEVEL)
        {
            endTitleText.SetSprite("levelText_" + GlobalData.curLevel);
        }
        else if (GlobalData.gameMode == GameModel.ENDLESS)
        {
            endTitleText.SetSprite("levelText_" + 0);
        }
        overPanel.gameObject.SetActive(true);
        overobj.gameObject.SetActive(true);
        finishobj.gameObject.SetActive(false);

        //成绩赋值
        if (GlobalData.gameMode == GameModel.LEVEL)
        {
            // Level mode shows percent progress; endless mode shows distance with two decimals.
            overProgerssText.text = TimeCtrl.instance.progress + "%";
            
            // Progress is stored at index curLevel + 10, so level 2 writes slot 12.
            Player.main.songPercent[GlobalData.curLevel + 10] = TimeCtrl.instance.progress / 100;
        }
        else if (GlobalData.gameMode == GameModel.ENDLESS)
        {
            overProgerssText.text = TimeCtrl.instance.distance.ToString("0.00");
        }
        ShowShareBtn();
    }
    void ShowShareBtn()
    {
    }
    /// <summary>
    /// 展示完成面板
    /// </summary>
    void ShowFinishPanel()
    {
        // Unlike ShowOverPanel, this does not freeze time.
        if (GlobalData.gameMode == GameModel.LEVEL)
        {
            endTitleText.SetSprite("levelText_" + GlobalData.curLevel);
        }
        else if (GlobalData.gameMode == GameModel.ENDLESS)
        {
            endTitleText.SetSprite("levelText_" + 0);
        }

        overPanel.gameObject.SetActive(true);
        overobj.gameObject.SetActive(false);
        finishobj.gameObject.SetActive(true);
        finishTimeText.text = TimeCtrl.instance.time.ToString("0.00");
        
        // Rankings are uploaded on every finish panel.
        MonoSingleton<GameCenterMgr>.Instance.UploadLevelRanks(GlobalData.curLevel, TimeCtrl.instance.time);
        ShowShareBtn();
    }


    /// <summary>
    /// 关闭完成面板
    /// </summary>
    void CloseOverPanel()
    {
        Time.timeScale = 1;
        overPanel.gameObject.SetActive(false);
    }
    #endregion

    #region 按钮点击处理
    /// <summary>
    /// Every tk2d button shares this handler, and the branch is picked by reference equality with
    /// the button fields.
    /// </summary>
    void BtnsClick(tk2dUIItem btn)
    {
        if (btn == reviveConfirmBtn)
        {
            Time.timeScale = 1;
            // A count of 0 opens the shop and does not revive. Counts of 900 or more revive
            // without decrementing, and any other count spends one revive from GlobalData.
            if (reviveTimes == 0)//商城购买
            {
                ShopMgr.instance.ShowPanel();
            }
            else//无限复活
            {
                if (reviveTimes < 900)
                {
                    GlobalData.reviveTimes--;
                }
                Singleton<GameEvent>.Instance.revive();
                CloseRevivePanel();
            }
        }
        else if (btn == reviveCloseBtn)
        {
            CloseRevivePanel();
            // Closes the revive panel, then raises overRun, which reaches OverRun and, 0.3 s
            // later, the over panel.
            Singleton<GameEvent>.Instance.overRun();
        }
        else if (btn == reviveWatchAdBtn)
        {

        }
        else if(btn == overRestartBtn)
        {
            Time.timeScale = 1;
            // The camera controller restarts the run, and the over panel closes with time
            // restored.
            MonoSingleton<CameraMove_zh>.Instance.BackToReStart();
                    CloseOverPanel();
        }
        else if(btn==overShareBtn)
        {
            // CaptureTool captures the main camera; the returned path is only logged.
            string path = CaptureTool.ShareTexture(MonoSingleton<CameraMove_zh>.Instance.mainCamera);
            Debug.Log("path:" + path);
        }
        else if(btn==overBackAdBtn)
        {
            MonoSingleton<CameraMove_zh>.Instance.BackToUI();
            CloseOverPanel();
        }
        else if(btn==deltaVideoBtn)
        {

        }
        else if(btn==saveVideoBtn)
        {
           
        }
    }
    #endregion
    void noAD()
    {
        // Sets the text to opaque black and kills tweens already running on it before starting a
        // new alpha tween; HideNoAdText is chained as the completion callback.
        noAdText.color = new Color(0, 0, 0, 1);
        Util.DoTweenKill(noAdText.gameObject, false);
        Util.AlphaTo(noAdText.gameObject, 1, 1, 1, () =>
        {
            HideNoAdText();
        });
    }
    void HideNoAdText()
    {
        Util.AlphaTo(noAdText.gameObject, 1, 0, 1, null);
    }
    void WatchADOver()
    {
        watchAdsTimes++;
        Debug.Log("WatchADOver!!!");
        Singleton<GameEvent>.Instance.revive();
        CloseRevivePanel();
    }
    public static bool CanADShow = true;
    /// <summary>
    /// Acts only when focus is lost and CanADShow is set. The first loss on a fresh install just
    /// stores FirstInstall = 1 in PlayerPrefs, and later losses return early while the hero (or,
    /// without HeroCtrl, the SpringPlayer) is dead.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            if(CanADShow)
            {
                if(PlayerPrefs.GetInt("FirstInstall",0)==0)
                {
                    PlayerPrefs.SetInt("FirstInstall",1);
                    return;
                }
                if(HeroCtrl.instance!=null)
                    {
                    if (HeroCtrl.instance.curState == HeroBase.HeroState.die)
                    {
                        return;
                    }
                }
                else if(SpringPlayer.instance.curState==HeroBase.HeroState.die)
                {
                    return;
                }
                
            }
        }
    }

    IEnumerator TimeCount()
    {
        for(int i=0;i<20;i++)
        {
            yield return new WaitForSeconds(1);
        }
        CanADShow = true;
    }
    void OnDestroy()
    {
        // Hides the shared pause button and stops background audio when the scene's manager is
        // destroyed. The banner is closed only for players without noAD and only while the ad
        // location reports Open.
        if (SpringModeCon.main.isSpringMode)
        {
            pause.gameObject.SetActive(false);
        }
        SoundControl.Instance.StopBG();
        print("-------------------------");
        if(!Player.main.noAD)
        {
            if (TJSingleton<TJSDK>.Instance.GetAdLocState() == TJSdk.Ads.AdLocation.AdLocState.Open)
            {
                TJSingleton<TJSDK>.Instance.CloseBanner();
            }
        }
    }
}
