using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class GamePanel : PanelLogic
{
	private GameObject phoneCamera;
	private Button pauseBtn;
	private Text volumeText;//声音大小显示
	private Text volumeText2;
	private Text VolumeText3;
	private RectTransform lrcMask;
	private Text timeText;


	private DictionaryEx<float, string> lrcDic;

	private float nextSentenceTime; //下一句歌词开始时间	
	private int sentenceIndex;//第几句歌词

	private float totleTime;
	private Slider progressSlider;
	private Image colorImage;
	public float savedTime;
	private float audioTime;
	private int mapIndex;
	private float savedDis;
	private int savesentenceIndex;
	private int saveprepareindex;
	private Vector3 playerPos;
	private GameObject player;
	private Text coinText;
	private Text scoreText;
	private Text scoreText2;
	private Color savedColor;
    private Text lrcText1;
    private RectTransform colorLrc1;
    private Text lrcText1Copy;
    private Text lrcText2;
    private RectTransform colorLrc2;
    private Text lrcText2Copy;

	private GameObject countDown;
	private Slider micSlider;
	private Slider songSlider;
	[HideInInspector]
	public int reviveTimes = 3;
	private LRCHelper lrcHelper;
	private Color currentColor;
    private Color greenColor;
	private Color pinkColor;
	private Dictionary<string, GameObject> mapRoots;

	private G2MusicEF layOut;

	private float[] countDownpoints;
	private bool[] countDownBool;
	private Dictionary<float, string> tip;
	private Dictionary<float, bool> tipBool;
	private Text tipText;

    private MicroPhoneInput1 _input; //麦克风

	private RectTransform tempMapPoint;
	private GameObject tempMap;//临时平台
    private GameObject btns;
	private GameObject mRomoteAdButton;

	private float progressRate;
	private float daojuRate;
	private int passScore;
	private int tempScore;
    public SongInfo songInfo;
	private float[] colorChangeTime;
	public float songProgress;
	public GamePanel()
		: base("GamePanel")
	{
	}

	#region 淘金广告

	#region 远程广告

	void RomoteAdPayCallBack(bool result)
	{
		// Banner removal happens only on a successful payment, and noAD also stops OnClose from
		// closing the banner again.
		if (result)
		{
			TJSdk.Tools.TJSingleton<TJSDK>.Instance.CloseBanner();
			Player.main.noAD = true;
			TJSdk.Tools.TJSingleton<TJSDK>.Instance.RemoveAd();
			mRomoteAdButton.SetActive(false);
		}
	}

	#endregion

	#endregion

	protected override void OnInit()
	{
		base.OnInit();

		#region 淘金广告

		mRomoteAdButton = gameObject.FindChild("RomoteAdButton");
		BindButton(mRomoteAdButton.GetComponent<Button>(), () =>
		{
			SystemPromopt.Show("提示", "是否购买2元去广告", () =>
			{
				TJSdk.Tools.TJSingleton<TJSDK>.Instance.PayAndroid("2", "2元去广告", "2元去广告", RomoteAdPayCallBack);
			}, null, string.Empty, string.Empty);
		});

		#endregion

		// Drawn first among its siblings, so other panels render above the game.
		gameObject.transform.SetAsFirstSibling();
		_input = Camera.main.GetComponent<MicroPhoneInput1>();
		// greenColor has not been set before OnOpen, so this is the default colour until the
		// song's colour is applied.
		currentColor = greenColor;
		prepareindex = 0;
		tempMap = gameObject.FindChild("TempMap");
		tempMapPoint = gameObject.FindChild<RectTransform>("TempMapPoint");
		tipText = gameObject.FindChild<Text>("Tip");
		phoneCamera = UIManager.uiCamera.gameObject.FindChild("PhoneCamera");
		countDown = gameObject.FindChild("CountDown");
		micSlider = gameObject.FindChild<Slider>("MicSlider");
		songSlider = gameObject.FindChild<Slider>("SoundSlider");
		micSlider.value = (float)Player.main.inputOffset;
		songSlider.value = (float)Player.main.songOffset;
		layOut = gameObject.FindChild<G2MusicEF>("LayOut");
		coinText = gameObject.FindChild<Text>("CoinText");

		scoreText = gameObject.FindChild<Text>("ScoreText");
		scoreText2 = gameObject.FindChild<Text>("ScoreText2");

		colorImage = gameObject.FindChild<Image>("ColorImage");
		pauseBtn = gameObject.FindChild<Button>("PauseBtn");
		timeText = gameObject.FindChild<Text>("TimeText");
		volumeText = gameObject.FindChild<Text>("VolumeText");
		volumeText2 = gameObject.FindChild<Text>("VolumeText2"); 
		VolumeText3 = gameObject.FindChild<Text>("VolumeText3"); 
		lrcText1 = gameObject.FindChild<Text>("LrcText1");
		lrcText1Copy = gameObject.FindChild<Text>("LrcText1Copy");
		colorLrc1 = gameObject.FindChild<RectTransform>("ColorLrc1");
		lrcText2 = gameObject.FindChild<Text>("LrcText2");
		lrcText2Copy = gameObject.FindChild<Text>("LrcText2Copy");
		colorLrc2 = gameObject.FindChild<RectTransform>("ColorLrc2");

		progressSlider = gameObject.FindChild<Slider>("ProgressSlider");
		player = gameObject.FindChild("Player");

		mapRoots = new Dictionary<string, GameObject>();
		mapRoots.Add("BGRootBack", gameObject.FindChild("BGRootBack"));
		mapRoots.Add("MapRoot", gameObject.FindChild("MapRoot"));
		mapRoots.Add("BGRootFront", gameObject.FindChild("BGRootFront"));
		mapRoots.Add("LineRoot", gameObject.FindChild("LineRoot"));
        MicroPhoneInput1.getInstance();

		OnCoinChange(null);
		Player.main.scoreDelegate.AppendCalls(OnScoreChange);
		Player.main.coinDelegate.AppendCalls(OnCoinChange);
        micSlider.onValueChanged.AddListener(OnmicSlider);
        songSlider.onValueChanged.AddListener(OnsongSlider);
		scoreText.transform.parent.gameObject.SetActive(Player.main.gameMode == GameMode.score);
		coinText.transform.parent.gameObject.SetActive(Player.main.gameMode == GameMode.normal);

		btns = this.gameObject.transform.parent.gameObject.FindChild("Btns");
	}
    private void OnmicSlider(float value)
    {
        Player.main.inputOffset = value;
    }
    private void OnsongSlider(float value)
    {
        Player.main.songOffset = value;
		SoundControl.Instance.ChangeSoundVolume();
    }
	private void OnCoinChange(System.Object[] args)
	{
		coinText.text = Player.main.Coin.ToString();
	}
	private void OnScoreChange(System.Object[] args)
	{
	}
	private void Setrates()
	{
		// All three rates grow with the song's star level; Star 0 gives 1, 6 and 40, and each star
		// adds 0.5, 3 and 20.
		progressRate = 1+0.5f * songInfo.Star;
		daojuRate = 6 + 3 * songInfo.Star;
		passScore = 40 + 20 * songInfo.Star;
	}

	private void SetCurrentScore()
	{
		// Score uses the same two parts as GetDaojuScore and GetProgressScore; for example, Star 2
		// gives daojuRate 12 and progressRate 2, so Score 10 at half progress yields 120 + 100 =
		// 220.
		tempScore = (int)(Player.main.Score * daojuRate) + (int)(progressRate * 100 * progressSlider.value);
		scoreText.text = tempScore.ToString();
		if (tempScore < 200)
		{
			scoreText2.text = "未达标";
		}
		else if(songInfo.ID==Player.main.freesong)
		{
			// Above 200 each 10 points earn one unit; 220 shows 2 here for the free song, and 4
			// otherwise because of the extra 2.
			scoreText2.text = UtilTools.StringBuilder((tempScore - 200) / 10);
		}
		else
		{
			scoreText2.text = UtilTools.StringBuilder((tempScore - 200)/10 + 2);
		}
	}

	protected override void OnOpen(object[] showParams)
	{
		base.OnOpen(showParams);

        #region 淘金广告
        if (TJSdk.Tools.TJSingleton<TJSDK>.Instance.IsBannerReady())
		{
			Debug.Log("ShowAD");
			TJSdk.Tools.TJSingleton<TJSDK>.Instance.ShowBanner((ShowAdOK) =>
			{
				Debug.Log("---X--广告回调会真");
				if (ShowAdOK)
				{
					mRomoteAdButton.SetActive(true);
				}
				else
				{
					// A failed banner is retried once, and only while the ad location is still
					// open.
					if (TJSdk.Tools.TJSingleton<TJSDK>.Instance.GetAdLocState() != TJSdk.Ads.AdLocation.AdLocState.Open)
						return;

					TJSdk.Tools.TJSingleton<TJSDK>.Instance.ShowBanner((ShowAdOK1) =>
					{
						Debug.Log("---X--广告回调会真");
						if (ShowAdOK1)
						{
							mRomoteAdButton.SetActive(true);
						}
					});
				}
			});
		}
        #endregion
        btns.SetActive(true);
        // Stops the screen from sleeping while singing; OnClose sets it back to the system
        // setting.
        Screen.sleepTimeout = -1;
		Player.main.isWin = false;
		Player.main.isPausing = true;
		songInfo = (SongInfo)showParams[0];
		Setrates();
		greenColor = songInfo.colorBase;
		pinkColor = songInfo.colorChange;
		colorChangeTime = songInfo.colorChangeTimes;
		countDownBool = new bool[songInfo.countDownpoints.Length];
		if (songInfo.tips != null &&songInfo.tips.Length!=0)
		{
			tip = new Dictionary<float, string>();
			tipBool = new Dictionary<float, bool>();
			for (int i = 0; i < songInfo.tips.Length; i++)
			{
				// Tips are stored as "time:text"; a repeated time would make Add throw.
				string[] tempstrs = songInfo.tips[i].Split(':');
				tip.Add(UtilTools.FloatParse(tempstrs[0]), tempstrs[1]);
				tipBool.Add(UtilTools.FloatParse(tempstrs[0]), false);
			}
		}
		for (int i = 0; i < countDownBool.Length; i++)
		{
			countDownBool[i] = false;
		}
		LoadMapConfig();

		BindButton(pauseBtn, () =>
		{
			SoundControl.Instance.PlaySound("btn");
			Player.main.isPausing = true;
			SoundControl.Instance.PauseBG();
			ScreenRec.instance.PauseRecoder();
			string[] strs = new string[] { "合理的调节灵敏度可以使你控制游戏人物时更加灵活", "请佩戴耳机，享受最佳体验", "每开始一局游戏都会消耗1点体力，也包括复活和重新开始喔", "地表挑战模式可以获得大量地表最强APP积分，每天2次机会等着你", "地表挑战模式会随机出现一首难度不等歌曲，挑战可获得大量地表最强APP积分", "你是我们寻找的最强杰迷么？快用录像功能把你的表现分享给大家吧", "解锁专辑需要上一个专辑达到一定的完成度，也可以用金币解锁喔" };
			// The range upper bound is exclusive, so indices 0 to 6 cover all seven tips.
			SystemPromopt.Show("暂停", "小提示\n\n" + strs[UnityEngine.Random.Range(0, 7)],
			   () =>
			   {
				   SoundControl.Instance.GoOnBG();
				   Player.main.isPausing = false;
				   ScreenRec.instance.ResumeRecoder();
			   }, () =>
			   {
				   UIManager.CreatePanel<GameoverPanel>(true, new object[] { true });
			   },
			  "继续游戏", "立即结算");
		});
		phoneCamera.gameObject.SetActive(Player.main.defaultRecord);
		StartRecord();
		RecCon.instance.mask.SetActive(false);
        // The microphone starts only when screen recording is off.
        if (_input != null&&!Player.main.isRecording)
        {
             _input.StartRecord();    //启动麦克风使用
        }
	}

	private void StartRecord()
	{
		if (Player.main.defaultRecord)
		{
			phoneCamera.gameObject.SetActive(Player.main.defaultRecord);
			Player.main.isRecording = true;
			ScreenRec.instance.StartRecoder();
			// About 5 s into a recording a screen capture is taken, named by the current tick
			// count.
			TimerManager.AddDelayTimer("WaitShoot", 5.0f, (args) => {
				print("开始截图");

				Player.main.lastMovieImage = DateTime.Now.Ticks.ToString();
				Debug.Log(Player.main.lastMovieImage);
				CaptureScreenController.Instance.CreateTexture(null);

				print(Player.main.lastMovieImage);
			});
		}
		RecCon.instance.ChangeStateSprite();
	}

	protected override void OnClose(bool pushSelf)
	{
		TimerManager.Destroy("DelayCountDown");
		Player.main.coinDelegate.RemoveCalls(OnCoinChange);
		Player.main.scoreDelegate.RemoveCalls(OnScoreChange);
		Screen.sleepTimeout = -2;
        RecCon.instance.mask.SetActive(false);
        btns.SetActive(false);

		#region 淘金广告
		if (!Player.main.noAD)
		{
			if (TJSdk.Tools.TJSingleton<TJSDK>.Instance.GetAdLocState() == TJSdk.Ads.AdLocation.AdLocState.Open)
			{
				TJSdk.Tools.TJSingleton<TJSDK>.Instance.CloseBanner();
			}
		}
		#endregion
	}

    public void SaveSongProgress()
    {
		float tempprogress=0;
		songProgress = progressSlider.value;
		// Only a higher percentage than the stored one is saved; album unlocks are rechecked on
		// every call.
		if (Player.main.songPercent.TryGetValue(songInfo.ID, out tempprogress))
		{
			if (tempprogress < progressSlider.value)
			{
				Player.main.songPercent[songInfo.ID] = progressSlider.value;
			}
		}
		else
		{
			Player.main.songPercent[songInfo.ID] = progressSlider.value;
		}
		Debug.Log(progressSlider.value);
		Player.main.CheckUnLockAlbum();
    }
	public float GetCurrentPercent()
	{
		return progressSlider.value;
	}
	public int GetCurrentSongID()
	{
		return songInfo.ID;
	}
	void Update()
	{
		if (Player.main.isPausing)
			return;
		if (lrcDic != null)
		{
			// The song clock counts only while unpaused and once lyrics have loaded, so pauses are
			// not counted in lyric timing or progress.
			totleTime += Time.deltaTime;
			if (totleTime >= nextSentenceTime)
			{
				SetNextSentence();
			}
			timeText.text = totleTime.ToString();
		}
		if (songInfo != null)
		{
			progressSlider.value = totleTime / songInfo.TotleTime;
		}

		SetCurrentScore();
        // The three colour checks assume colorChangeTime holds at least three entries in
        // descending order; each later window is bounded above by the previous entry, and the
        // Equals test keeps the tween from restarting every frame.
        if (totleTime >= colorChangeTime[0] && !currentColor.Equals(pinkColor))
        {
            currentColor = pinkColor;
            colorImage.DOColor(pinkColor, 1f);
        }
        if (totleTime >= colorChangeTime[1] && totleTime < colorChangeTime[0] && !currentColor.Equals(greenColor))
        {
            currentColor = greenColor;
            colorImage.DOColor(greenColor, 1f);
        }
        if (totleTime >= colorChangeTime[2] && totleTime < colorChangeTime[1] && !currentColor.Equals(pinkColor))
        {
            currentColor = pinkColor;
            colorImage.DOColor(pinkColor, 1f);
        }
		for (int i = 0; i < songInfo.countDownpoints.Length; i++)
		{
			// Each countdown point fires once; switching the object off then on replays its
			// animation, and the first point also puts the opening lyric into a slot.
			if (!countDownBool[i] && totleTime > songInfo.countDownpoints[i])
			{
				countDown.SetActive(false);
				countDown.SetActive(true);
				countDownBool[i] = true;
				// Only the first countdown prepares a line, because later lines are prepared as
				// each shown sentence starts.
				if (i == 0)
				{
					PrepareNextSentence();
				}
			}
		}
		if (tip != null)
		{
			foreach (var item in tip)
			{
				// Each tip shows once; the text is swapped only after the fade-out finishes, so
				// the old tip never shows the new text.
				if (!tipBool[item.Key] && totleTime >= item.Key)
				{
                    tipText.DOColor(new Color(1f, 1f, 1f, 0), 0.2f).OnComplete(() =>
                    {
						tipText.text = tip[item.Key];
						tipText.DOColor(Color.white, 0.2f);
                    });
					tipBool[item.Key] = true;
				}
			}
		}
	}

	void SetLRC(DictionaryEx<float, string> _lrcDic)
	{
		lrcDic = _lrcDic;
		print(lrcDic);
		SoundControl.Instance.PlaySoundBG(songInfo.MusicPath,1f,false, 0.4f*(float)Player.main.songOffset);
		sentenceIndex = -1;
		totleTime = 0;
	}
	void SetNextSentence()
	{
		sentenceIndex += 1;
        ShowSentence(lrcDic[lrcDic.mList[sentenceIndex]], nextSentenceTime);
        if (sentenceIndex + 1 >= lrcDic.mList.Count)
		{
			// A far-off sentinel time so Update never calls SetNextSentence again after the last
			// lyric, which would index past the list.
			nextSentenceTime = 9999999f;
		}
		else
		{
			nextSentenceTime = lrcDic.mList[sentenceIndex + 1];
		}
	}

    private string showingSentence;
    private int prepareindex;
    private int showIndex;
    private int totleconfig;
    private LoadingPanel loadingPanel;

    void ShowSentence(string nowSentence, float nowTime)
    {
        if (string.IsNullOrEmpty(nowSentence)){
            return;
        }
        if (!string.IsNullOrEmpty(showingSentence) && showingSentence.Equals(nowSentence))
        {
            return;
        }
        float songLength=0;
        // The highlight sweep lasts until the next lyric's start time; the final line uses the
        // same sentinel, so its sweep is effectively endless.
        if (sentenceIndex + 1 >= lrcDic.mList.Count)
        {
            songLength = 9999999f;
        }
        else
        {
            songLength = lrcDic.mList[sentenceIndex + 1];
        }
		// A sentence is only animated if it is already in one of the two lyric slots; the matched
		// slot is refilled with the next line after this one.
		if (lrcText1.text.Equals(nowSentence))
        {
            colorLrc1.sizeDelta = new Vector2 (0, 50);
            colorLrc1.DOSizeDelta(lrcText1.rectTransform.sizeDelta, songLength - nowTime).SetEase(Ease.Linear);
			PrepareNextSentence();
        }
        else if (lrcText2.text.Equals(nowSentence))
        {
            colorLrc2.sizeDelta = new Vector2(0, 50);
            colorLrc2.DOSizeDelta(lrcText2.rectTransform.sizeDelta, songLength - nowTime).SetEase(Ease.Linear);
			PrepareNextSentence();
        }
    }
    //准备下一句
    void PrepareNextSentence()
	{
		if (prepareindex >= lrcDic.Count)
		{
			return;
		}
	
		// Blank lyric entries are skipped; if only blanks remain, both slots are cleared and
		// prepareindex stays at Count so later calls return at once.
		while (string.IsNullOrEmpty(lrcDic[lrcDic.mList[prepareindex]]))
		{
			prepareindex++;
			if (prepareindex >= lrcDic.Count)
			{
				lrcText1.text = string.Empty;
				lrcText1Copy.text = string.Empty;
				lrcText2.text = string.Empty;
				lrcText2Copy.text = string.Empty;
				return;
				
			}
		}
        
		// Lyrics alternate between the two text slots, so the upcoming line never replaces the one
		// being sung.
		if (showIndex % 2 == 0)
		{
			lrcText1.text = lrcDic[lrcDic.mList[prepareindex]];
			lrcText1Copy.text = lrcDic[lrcDic.mList[prepareindex]];
			colorLrc1.DOKill();
			colorLrc1.sizeDelta = new Vector2(0, 50);
		}
		else
		{
			lrcText2.text = lrcDic[lrcDic.mList[prepareindex]];
			lrcText2Copy.text = lrcDic[lrcDic.mList[prepareindex]];
			colorLrc2.DOKill();
			colorLrc2.sizeDelta = new Vector2(0, 50);
		}
        
        showIndex++;
        prepareindex++;
	}

	public void SaveMidPoint()
	{
		// Only the first save point counts until Restart clears savedTime; a later checkpoint
		// cannot overwrite it.
		if (savedTime != 0)
			return;
		savedTime = totleTime;
		AudioSource song = SoundControl.Instance.GetMainClip();
		audioTime = song.time;
		Map map = Extensions.FindChild<Map>(gameObject, "MapRoot");
		savedDis = map.runDis;
		mapIndex = map.unitIndex;
		savesentenceIndex = sentenceIndex;
		savedColor = colorImage.color;
		// prepareindex has already advanced past the line being prepared, so one is taken off to
		// re-prepare that same line on revive.
		saveprepareindex = prepareindex - 1;
		playerPos = player.transform.GetComponent<RectTransform>().anchoredPosition3D;
	}
	public void Restart()
	{
		savedTime = 0;
		audioTime = 0;
		AudioSource song = SoundControl.Instance.GetMainClip();
		if (song != null)
		{
			song.time = 0;
			song.Play();
		}
		else
		{
			SoundControl.Instance.PlaySoundBG(songInfo.MusicPath,1f,false, 0.4f*(float)Player.main.songOffset);
		}
		totleTime = 0;
		Map map = Extensions.FindChild<Map>(gameObject, "MapRoot");
		map.runDis = 0;
		map.ForceUpdatePos();
		StartCoroutine(WaitRestart(true));
		// Set to -1 so the following SetNextSentence lands on the first lyric entry.
		sentenceIndex = -1;
		SetNextSentence();
		prepareindex = 0;
        lrcText1.text = string.Empty;
        lrcText1Copy.text = string.Empty;
        lrcText2.text = string.Empty;
        lrcText2Copy.text = string.Empty;
		colorImage.color = songInfo.colorBase;
		PrepareNextSentence();
        RecCon.instance.mask.SetActive(false);
		StartRecord();
        if (_input != null&&!Player.main.isRecording)
        {
             _input.StartRecord();    //启动麦克风使用
        }
	}

	public void StartFromSavePoint()
	{
		AudioSource song = SoundControl.Instance.GetMainClip();
		player.GetComponentInChildren<FrameMovie>(true).AniState =AniState.run;
		song.time = audioTime;
		song.Play();
		totleTime = savedTime;
		Map map = Extensions.FindChild<Map>(gameObject, "MapRoot");
		map.runDis = savedDis;
		map.ForceUpdatePos();
		StartCoroutine(WaitRevive());
		// SetNextSentence increments first, so starting one below the saved index shows the saved
		// sentence again.
		sentenceIndex = savesentenceIndex - 1;
		SetNextSentence();
		prepareindex = saveprepareindex;
        lrcText1.text = string.Empty;
        lrcText1Copy.text = string.Empty;
        lrcText2.text = string.Empty;
        lrcText2Copy.text = string.Empty;
		colorImage.color = savedColor;
		PrepareNextSentence();
	}
	public void ReviveImmediately()
	{
		reviveTimes--;
		GameObject reviveMap = GameObject.Instantiate(tempMap);
		reviveMap.transform.position = tempMapPoint.position;
		Map map = Extensions.FindChild<Map>(gameObject, "MapRoot");
		reviveMap.transform.SetParent(map.transform);
		reviveMap.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
		reviveMap.gameObject.SetActive(true);
		// The unit is attached to the map after a short delay instead of right away.
		TimerManager.AddDelayTimer("123", 0.01f, (args) => {
            Unit unit = reviveMap.GetComponent<Unit>();
			unit.SetMap(map, map.runDis);
        });
		AudioSource song = SoundControl.Instance.GetMainClip();
		player.GetComponentInChildren<FrameMovie>(true).AniState = AniState.run;
		song.Play();
		StartCoroutine(WaitRestart(false));
	}
	/// <summary>
	/// Each yield waits one frame so the map units are shown before the player is placed, and a
	/// small downward velocity is set a frame after unpausing.
	/// </summary>
	public IEnumerator WaitRevive()
	{
		yield return 1;
		Map map = Extensions.FindChild<Map>(this.gameObject, "MapRoot");
		map.ShowAfterUnits(mapIndex);
		player.gameObject.SetActive(true);
		player.transform.GetComponent<RectTransform>().anchoredPosition3D = playerPos;
		Player.main.isPausing = false;
		yield return 1;
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
	}
	public IEnumerator WaitRestart(bool show)
	{
		yield return 1;
		if (show)
		{
			Map map = Extensions.FindChild<Map>(this.gameObject, "MapRoot");
			map.ShowAfterUnits(0);
		}
		player.gameObject.SetActive(true);
		// A fixed start position used on restart and on the immediate revive.
		player.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-400f, 84.2f, 0);
		Player.main.isPausing = false;
		yield return 1;
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
	}
	public void LoadMapConfig()
	{
        ResourceManager.LoadRes("Map/" + songInfo.MapPath + "/Config", (args) =>
		{
			TextAsset tx = (TextAsset)args[0];
			// Each config row is "folder:asset;asset", and the folder must be a key of mapRoots; a
			// row without a colon, such as a trailing empty line, makes tempstrs[1] throw.
			string[] rows = tx.text.Split('\n');
			Dictionary<string, string[]> configDic = new Dictionary<string, string[]>();
			for (int i = 0; i < rows.Length; i++)
			{
				string[] tempstrs = rows[i].Split(':');
				string[] objs = tempstrs[1].Split(';');
				configDic.Add(tempstrs[0], objs);
				// totleconfig is the denominator of the loading bar and is never reset, so loading
				// a second time makes the bar fill only partway.
				totleconfig += objs.Length;
			}
			StartCoroutine(LoadMap(configDic));
		});
	}
	public IEnumerator LoadMap(Dictionary<string, string[]> configDic)
	{
		loadingPanel = UIManager.GetPanelScript<LoadingPanel>();
		int loadindex = 0;
		foreach (var config in configDic)
		{
			for (int i = 0; i < config.Value.Length; i++)
			{
				// Loads are spaced out by 0.1 s each; for example 30 assets take at least 3 s
				// before the final 0.5 s wait.
				yield return new WaitForSeconds(0.1f);
                ResourceManager.LoadRes("Map/" + songInfo.MapPath + "/" + config.Key + "/" + config.Value[i], (args) =>
				{
					GameObject go = GameObject.Instantiate((GameObject)args[0]);
                    go.transform.SetParent(mapRoots[config.Key].transform);
                    go.transform.localScale = Vector3.one;
					if (config.Key.Equals("MapRoot") || config.Key.Equals("LineRoot"))
					{
						// Platform and line pieces both join the Map's unit list, which
						// ShowAfterUnits and the save-point unitIndex refer to.
						mapRoots["MapRoot"].GetComponent<Map>().units.Add(go.transform as RectTransform);
						if (config.Key.Equals("MapRoot"))
						{
							Unit[] units = go.GetComponentsInChildren<Unit>(true);
							for (int k = 0; k < units.Length; k++)
							{
								// Pickups that do not fit the current mode are hidden and marked
								// collected, so they can neither be taken nor counted.
								if (units[k].unitType == Unit.UnitType.coin)
								{
									if (Player.main.gameMode == GameMode.normal)
									{
										units[k].gameObject.SetActive(true);
									}
									else
									{
										units[k].gameObject.SetActive(false);
										units[k].hasCollected = true;
									}
								}
								if (units[k].unitType == Unit.UnitType.score)
								{
									if (Player.main.gameMode == GameMode.score)
									{
										units[k].gameObject.SetActive(true);
									}
									else
									{
										units[k].gameObject.SetActive(false);
										units[k].hasCollected = true;
									}
								}
								units[k].SetMap(mapRoots["MapRoot"].GetComponent<Map>(), 0);
							}
						}
					}
					if (config.Key.Equals("BGRootBack"))
					{
						GameObject point = go.FindChild("LayOut");
						if (point != null)
						{
							for (int j = 0; j < point.transform.childCount; j++)
							{
								layOut.pointEx.Add(point.transform.GetChild(j));
							}
						}
						
					}
					// Anchors and position are copied back from the prefab after re-parenting, so
					// each piece keeps its authored layout under its root.
					go.transform.GetComponent<RectTransform>().anchorMax = ((GameObject)args[0]).transform.GetComponent<RectTransform>().anchorMax;
					go.transform.GetComponent<RectTransform>().anchorMin = ((GameObject)args[0]).transform.GetComponent<RectTransform>().anchorMin;
					go.transform.GetComponent<RectTransform>().anchoredPosition3D = ((GameObject)args[0]).transform.GetComponent<RectTransform>().anchoredPosition3D;
                    loadindex++;
                    // The count goes up as each load callback completes, not as each load is
                    // requested.
                    loadingPanel.SetValue((float)loadindex / totleconfig);
				});
			}
		}
		yield return new WaitForSeconds(0.5f);
		OnLoadOver();
	}
	/// <summary>
	/// Play starts only after every map piece has been requested; lyric load then starts the music
	/// and resets the clock in SetLRC.
	/// </summary>
	void OnLoadOver()
	{
		loadingPanel.HideSelf();
		lrcHelper = new LRCHelper();
		lrcHelper.Load(songInfo.LrcPath, songInfo.OffsetTime, (args) =>
		{
			SetLRC(args);
		});
		Player.main.isPausing = false;
		player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        player.SetActive(true);
	}

	public int totleScole;
	bool iswin;
	public void GetGameScore()
	{
		Player.main.gameScore = 0;
		totleScole = GetProgressScore() + GetDaojuScore() + GetWinScore();
		if (totleScole < 200)
		{
			Player.main.gameScore = 0;
		}
		else
		{
			// The same 200 threshold and divide by 10 as the live display, plus 2; for example 250
			// gives 7.
			Player.main.gameScore = (totleScole - 200) / 10 + 2;
		}
		// The free song loses the bonus 2 only when the result exceeds 2, so a free song never
		// ends below zero here.
		if (Player.main.gameScore > 2 && Player.main.ScoreSong == Player.main.freesong)
		{
			Player.main.gameScore -= 2;
		}
		// The free song is consumed once any result is computed for it, whether or not it scored.
		if (Player.main.ScoreSong == Player.main.freesong)
		{
			Player.main.freesong = 0;
		}
		print(totleScole + "    " + Player.main.gameScore);
	}
	public int GetProgressScore()
	{
		return (int)(progressRate * 100 * progressSlider.value);
	}
	public int GetDaojuScore()
	{
		return (int)(Player.main.Score * daojuRate);
	}
	public int GetWinScore()
	{
		if (Player.main.isWin)
		{
			return passScore;
		}
		return 0;
	}
}
