/*
 * Drives the main menu. OnInit looks up the widgets and binds the settings drawer, the sound and
 * recording toggles, the mic offset slider and the spring-mode start button. OnOpen binds the
 * navigation and shop buttons and subscribes the stamina, daily card and coin displays to
 * Player.main change delegates. OnClose removes those subscriptions and the repeating TiliCardLeft
 * timer. The toggles write straight into Player.main fields. A static instance lets other code
 * reach the panel, for example to call ShowTJAP.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using TJSdk.Tools;

public class MainPanel : PanelLogic
{
    /// <summary>
    /// State of the settings drawer. While it is tweening, ChangeSettingState ignores clicks until
    /// the slide finishes.
    /// </summary>
    enum SettingState
    {
        open,
        close,
        tweening,
    }
	/// <summary>
	/// Assigned in OnInit, so it always refers to the most recently initialised main panel.
	/// </summary>
	public static MainPanel instance = null;
    UnityEngine.UI.Button closeSetting;
    GameObject setting;
    GameObject settingOpen;
    GameObject settingClose;
    SettingState settingState;

    Button soundOn;
    Button soundOff;

    Button recOn;
    Button recOff;

    Slider micSlider;
    Button shareBtn;
    Button SpringMode;
    GameObject support;
    Button supportBtn;
    Button closeSupport;
    /// <summary>
    /// 是否互推
    /// </summary>
    public static int zalmelio = 0;

    /// <summary>
    /// Activated by ShowTjap only while zalmelio is 0.
    /// </summary>
    public GameObject zalmelioObj;
    Text volumeText;
    Transform tiliRoot;
    Text tiliText;
    Text coinText;
    Text tiliRestoreCount;
    GameObject tili;
    GameObject tiliCard;
    Text tiliCardLeft;

    [HideInInspector]
    public Image skinBtn;
    //账号密码
    InputField username;
    InputField password;
    public MainPanel()
        : base("MainPanel")
    {
        
    }

    /// <summary>
    /// Init this logic.
    /// </summary>
    protected override void OnInit()
    {
        instance = this;
        zalmelioObj = gameObject.FindChild("zalmelioObj");
        support = gameObject.FindChild("Support");
  
        support.SetActive(false);
        supportBtn = gameObject.FindChild("SupportBtn").GetComponent<Button>();
        closeSupport = gameObject.FindChild("CloseSupport").GetComponent<Button>();
        base.OnInit();
        // The first background track starts only when SoundControl has no main clip, so an
        // existing clip is left in place when the menu is rebuilt.
        var mainClip = SoundControl.Instance.GetMainClip();
        if (mainClip == null)
        {
            SoundControl.Instance.PlaySoundBG(UtilTools.StringBuilder("BGM", 1), 1);
        }

        micSlider = gameObject.FindChild<Slider>("MicSlider");
        closeSetting = gameObject.FindChild<UnityEngine.UI.Button>("CloseSetting");
        closeSetting.gameObject.SetActive(false);
        settingState = SettingState.close;
        setting = gameObject.FindChild("Setting");
        settingOpen = gameObject.FindChild("SettingOpen");
        settingClose = gameObject.FindChild("SettingClose");

        recOn = gameObject.FindChild<Button>("RecOn");
        recOff = gameObject.FindChild<Button>("RecOff");

        soundOn = gameObject.FindChild<Button>("SoundOn");
        soundOff = gameObject.FindChild<Button>("SoundOff");

        shareBtn = gameObject.FindChild<Button>("ShareBtn");
        SpringMode = gameObject.FindChild<UnityEngine.UI.Button>("Start");
        BindButton("SettingBtn", ChangeSettingState);
        // SoundOpen 0 means sound is on. In that case the SoundOn button, which turns sound off,
        // is the one shown. With SoundOpen 1 only SoundOff is shown.
        soundOn.gameObject.SetActive(Player.main.SoundOpen == 0);
        soundOff.gameObject.SetActive(Player.main.SoundOpen == 1);
        // Stops the music and flips SoundOpen to 1, then swaps which button is visible.
        BindButton(soundOn, () =>
        {
            SoundControl.Instance.StopBG();
            Player.main.SoundOpen = 1;
            soundOn.gameObject.SetActive(false);
            soundOff.gameObject.SetActive(true);
        });
        BindButton(soundOff, () =>
        {
            Player.main.SoundOpen = 0;
            soundOn.gameObject.SetActive(true);
            soundOff.gameObject.SetActive(false);
            // Music restarts from the first track only if no main clip exists, which mirrors the
            // check in OnInit.
            var bgClip = SoundControl.Instance.GetMainClip();
            if (bgClip == null)
            {
                SoundControl.Instance.PlaySoundBG(UtilTools.StringBuilder("BGM", 1), 1);
            }
        });

        // OnOpen shows RecOn when defaultRecord is true. Clicking it clears the flag and swaps to
        // RecOff; RecOff does the reverse.
        BindButton(recOn, () =>
        {
            Player.main.defaultRecord = false;
            recOn.gameObject.SetActive(false);
            recOff.gameObject.SetActive(true);
        });
        // Both spring-mode flags are set before LoadingPanel opens, because LoadingPanel reads
        // UIRootAwake.instance.isSpringMode in OnOpen. With the flag on it loads the scene
        // asynchronously instead of reading a song index, which is why no index is passed here.
        BindButton(SpringMode, () =>
        {
            SpringModeCon.main.isSpringMode = true;
            UIRootAwake.instance.isSpringMode = true;
            UIManager.CreatePanel<LoadingPanel>(true);
        });
        BindButton(recOff, () =>
        {
            Player.main.defaultRecord = true;
            recOn.gameObject.SetActive(true);
            recOff.gameObject.SetActive(false);
        });

        BindButton("BackBtn", () =>
        {
            HideSelf();
            SoundControl.Instance.PlaySound("back");
            UIManager.CreatePanel<StartPanel>(true);
        });

        // CloseSetting is hidden here even when ChangeSettingState returns early during a slide,
        // so the backdrop never stays visible on its own.
        BindButton(closeSetting, () =>
        {
            ChangeSettingState();
            closeSetting.gameObject.SetActive(false);
        });

        // The slider value is the input offset itself, with no scaling, and each change is written
        // straight back to Player.main.
        micSlider.value = (float)Player.main.inputOffset;
        micSlider.onValueChanged.AddListener((float _value) =>
        {
            Player.main.inputOffset = _value;
        });
    }

    /// <summary>
    /// 展示TJAP
    /// </summary>
    public void ShowTJAP()
    {
        Debug.Log("准备开启协程");
        StartCoroutine(ShowTjap());
    }
    /// <summary>
    /// After a 0.5 s delay, zalmelioObj is shown and ZalmelioCon starts only if zalmelio is 0. Any
    /// other value skips both steps.
    /// </summary>
    public IEnumerator ShowTjap()
    {
        yield return new WaitForSeconds(0.5f);
        if (zalmelio==0)
        {
            Debug.Log("---------------------进入互推准备阶段");
            Debug.Log(zalmelioObj);
            zalmelioObj.SetActive(true);
            ZalmelioCon.instance.StartShow();
        }
    }
    void Share()
    {
    }

    /// <summary>
    /// Slides the settings drawer over 0.4 s between the SettingOpen and SettingClose anchors. The
    /// state is set to tweening after the tween is started. The OnComplete callback runs later and
    /// replaces that state with open or close, so clicks during the slide return at the first
    /// check.
    /// </summary>
    void ChangeSettingState()
    {
        if (settingState == SettingState.tweening)
        {
            return;
        }
        SoundControl.Instance.PlaySound("btn");
        if (settingState == SettingState.close)
        {
            closeSetting.gameObject.SetActive(true);
            setting.transform.DOMove(settingOpen.transform.position, 0.4f).OnComplete(() =>
            {
                settingState = SettingState.open;
            });
        }
        else
        {
            closeSetting.gameObject.SetActive(false);
            setting.transform.DOMove(settingClose.transform.position, 0.4f).OnComplete(() =>
            {
                settingState = SettingState.close;
            });
        }
        settingState = SettingState.tweening;
    }

    /// <summary>
    /// Open this logic.
    /// </summary>
    /// <param name="showParams">Show parameters.</param>
    protected override void OnOpen(params System.Object[] showParams)
    {
        base.OnOpen(showParams);

        // An interstitial is shown only when the SDK reports one ready, so opening the menu never
        // waits on an ad.
        if (TJSingleton<TJSDK>.Instance.IsInsertReady())
        TJSingleton<TJSDK>.Instance.ShowInsert();
        // Spring mode is cleared every time the menu opens, so the Start button must set it again
        // before loading.
        SpringModeCon.main.isSpringMode = false;
        BindButton(supportBtn, () =>
        {
            support.SetActive(true);
            closeSupport.gameObject.SetActive(true);
        });

        BindButton(closeSupport, () =>
        {
            support.SetActive(false);
            closeSupport.gameObject.SetActive(false);
        });

        recOn.gameObject.SetActive(Player.main.defaultRecord);
        recOff.gameObject.SetActive(!Player.main.defaultRecord);

        BindButton("Info", () =>
        {
            StartGame();
        });

        // AddTili opens ShopPanel with 0 and AddCoin with 1, while Shop passes no argument.
        BindButton("AddTili", () =>
        {
            SoundControl.Instance.PlaySound("btn");
            UIManager.CreatePanel<ShopPanel>(true, 0);
        });

        BindButton("AddCoin", () =>
        {
            SoundControl.Instance.PlaySound("btn");
            UIManager.CreatePanel<ShopPanel>(true, 1);
        });


        BindButton("Shop", () =>
        {
            UIManager.CreatePanel<ShopPanel>(true);
            SoundControl.Instance.PlaySound("btn");
        });
		// Asks an Android Java helper whether a companion package is installed. If it is not, a
		// download prompt is shown and the method returns before the click sound. With the package
		// installed, an empty openId starts the Java-side login; otherwise
		// TJShareSDK.RequestChance is called.
		BindButton("Shop (1)", () =>
		{
			
			print("准备获取授权");
			AndroidJavaClass pc2 = new AndroidJavaClass("com.tjtools.Tools");
			 if (!pc2.CallStatic<bool>("isPackageAvilible", "com.norralor.jay"))
			{
				SystemPromopt.Show("提示", "您没有安装《地表最强》app，是否立即下载", ()=>
				{
					WWW w = new WWW("http://download.example/downloadPage/download.html");
					Application.OpenURL(w.url);
				});
				return;
			}
			else
			{
				if(String.IsNullOrEmpty(Player.main.openId))
				{
					print("开始登录");
					LoginDBZQ();
				}
				else
				{
					GameObject.Find("TJShareSDK").GetComponent<TJShareSDK>().RequestChance();
	
				}
			
			}
		SoundControl.Instance.PlaySound("btn");

		});

		username = gameObject.FindChild<InputField>("Username");
		password = gameObject.FindChild<InputField>("Password");

        skinBtn = gameObject.FindChild<Image>("SkinBtn");
        BindButton("ScoreMode", () =>
        {
            SoundControl.Instance.PlaySound("btn");

            UIManager.CreatePanel<InfoPanel>(true);
        });
      

        tili = gameObject.FindChild("Tili");
        tiliCard = gameObject.FindChild("TiliCard");
        tiliCardLeft = gameObject.FindChild<Text>("TiliCardLeft");
        coinText = gameObject.FindChild<Text>("CoinText");

        tiliRoot = gameObject.FindChild<Transform>("TiliOwned");
        tiliText = gameObject.FindChild<Text>("TiliText");
        tiliRestoreCount = gameObject.FindChild<Text>("TiliRestoreCount");
        // Seeds the stamina display with the current count, so it is correct before any change is
        // reported through the delegate.
        OnTiliChanged(new object[] { Player.main.TiliCount });
        Player.main.tiliCountChandeDelegate.AppendCalls(OnTiliChanged);
        Player.main.onTiliTimeChange.AppendCalls(OnTimeChanged);
        Player.main.dailyCardStartTimeChange.AppendCalls(CheckTiliCard);
        // Passing null works here because CheckTiliCard and OnCoinChange ignore their arguments.
        CheckTiliCard(null);

        OnCoinChange(null);
        Player.main.coinDelegate.AppendCalls(OnCoinChange);

    }

    void OnCoinChange(object[] args)
    {
        coinText.text = Player.main.Coin.ToString();
    }

    /// <summary>
    /// While TiliFree holds, the card view replaces the stamina view, and a 1-second repeating
    /// timer named TiliCardLeft refreshes the remaining time. Destroying any timer of that name
    /// first keeps only one running when this is called repeatedly.
    /// </summary>
    void CheckTiliCard(object[] args)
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
    /// Each tick reformats the remaining card time. Once TiliFree turns false, it switches back to
    /// the stamina view and destroys its own timer.
    /// </summary>
    void OnTiliCardLeft(object[] args)
    {
        tiliCardLeft.text = UtilTools.TimeFormat(Player.main.GetLeftDailyCardTime());

        if (!Player.main.TiliFree())
        {
            tiliCard.SetActive(false);
            tili.SetActive(true);
            TimerManager.Destroy("TiliCardLeft");
        }
    }

    /// <summary>
    /// args[0] toggles the parent of the restore text and args[1] is an int that is formatted
    /// without hours; both casts throw if the caller passes other types.
    /// </summary>
    void OnTimeChanged(object[] args)
    {
        tiliRestoreCount.transform.parent.gameObject.SetActive((bool)args[0]);
        tiliRestoreCount.text = UtilTools.TimeFormatWithoutHour((int)args[1]) + "后恢复";
    }

    /// <summary>
    /// Shows the last count children of tiliRoot. For example, with count 3 and five children,
    /// indices 0 and 1 fail (5 - 3) &lt;= i and are hidden, while indices 2 to 4 are shown.
    /// </summary>
    void OnTiliChanged(object[] args)
    {
        int count = (int)args[0];
        for (int i = 0; i < tiliRoot.childCount; i++)
        {
            tiliRoot.GetChild(i).gameObject.SetActive((5 - count) <= i);
        }
        tiliText.text = UtilTools.StringBuilder(count, "/5");
    }
    /// <summary>
    /// Opens the album panel before hiding this one.
    /// </summary>
    void StartGame()
    {
        UIManager.CreatePanel<AlbumPanel>(true);
        SoundControl.Instance.PlaySound("btn");
        HideSelf();
    }
    /// <summary>
    /// Close this logic.
    /// </summary>
    /// <param name="pushSelf">If set to <c>true</c> push self.</param>
    protected override void OnClose(bool pushSelf)
    {
        // Removes every delegate added in OnOpen and the card timer, so a closed menu receives no
        // more callbacks. Background music also stops here.
        Player.main.tiliCountChandeDelegate.RemoveCalls(OnTiliChanged);
        Player.main.onTiliTimeChange.RemoveCalls(OnTimeChanged);
        Player.main.dailyCardStartTimeChange.RemoveCalls(CheckTiliCard);
        Player.main.coinDelegate.RemoveCalls(OnCoinChange);
        TimerManager.Destroy("TiliCardLeft");
        SoundControl.Instance.StopBG();
    }
	/// <summary>
	/// Calls the static Init method of an Android Java class. AndroidJavaClass is only usable on
	/// Android.
	/// </summary>
	public void LoginDBZQ()
	{
               AndroidJavaClass sc = new AndroidJavaClass("com.ralteza.fsdafpplication.MainActivity");
               print(sc);
               sc.CallStatic("Init");
	}
}
