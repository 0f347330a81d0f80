using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Loading screen: picks a random tip, then either loads scene index 3 asynchronously (spring mode)
/// or waits two seconds and opens the game panel for the chosen song.
/// </summary>
public class LoadingPanel : PanelLogic
{

	AsyncOperation async_operation;//异步操作
	private Slider slider;
	public List<Sprite> list = new List<Sprite>();
	int selectedIndex;
	Text tip;
	/// <summary>
	/// 是否绘制小狗
	/// </summary>
	public bool DogMove = false;

	float timer = 0;
	int i = 0;
    public LoadingPanel()
        : base("LoadingPanel")
    {

    }

    /// <summary>
    /// Init this logic.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();

		slider = gameObject.FindChild<Slider>("ProgressSlider");
		slider.value = 0;
		// Handle sprites must be loaded before OnOpen, since Update indexes this list once DogMove
		// is set.
		LoadDogAct();
     
    }
	void LoadDogAct()
	{
		for (int i=1;i<=4;i++)
		{
            Sprite sp = Resources.Load<Sprite>("Dog/run/DogRun"+i);
            list.Add(sp);

        }
		
	}

    /// <summary>
    /// Open this logic.
    /// </summary>
    /// <param name="showParams">Show parameters.</param>
    protected override void OnOpen(params System.Object[] showParams)
    {
        print(list.Count);
        base.OnOpen(showParams);
		
        if (!UIRootAwake.instance.isSpringMode)
        {
            // In normal mode the first show parameter must be an int song index; opening without
            // parameters throws here.
            selectedIndex = (int)showParams[0];
            StartCoroutine(Load());
        }
        else
        {
            StartCoroutine("LoadScene");
            // Holds activation so the scene switches only when Update sees the slider reach 1.
            // This works only because LoadScene runs synchronously up to its first yield, so
            // async_operation is already set at this point.
            async_operation.allowSceneActivation = false;
			
		}


        tip = gameObject.FindChild<Text>("Tip");
        string[] tips = new string[] { "合理的调节灵敏度可以使你控制游戏人物时更加灵活", "请佩戴耳机，享受最佳体验", "每开始一局游戏都会消耗1点体力，也包括复活和重新开始喔" ,
        "地表挑战模式可以获得大量地表最强APP积分，每天2次机会等着你"
        ,"地表挑战模式会随机出现一首难度不等歌曲，挑战可获得大量地表最强APP积分"
        ,"你是我们寻找的最强杰迷么？快用录像功能把你的表现分享给大家吧"
        ,"解锁专辑需要上一个专辑达到一定的完成度，也可以用金币解锁喔"
      };
        string[] ZQtips = new string[] { "“最强挑战”是与“地表最强App”的联动版块， 游戏分值会直接转换成地表积分",
        "地表最强App，是周杰伦地表最强世界巡回演唱会官方指定的专属票务平台","小纠纠是周杰伦的二次元形象，是不是又酷又Q","如果自己指定最强挑战的挑战歌曲，可获2积分的额外奖励哦"
        ,"玩“最强挑战”，得“地表最强App”积分，在地表App内获得各种特权"
        ,"游戏成绩是由前进距离、资源收集、通关奖励三部分组成"
        };

        if (Player.main.gameMode==GameMode.score)
        {
            print("积分模式");
            // Range's int upper bound is exclusive, so 6 and 7 must match the array lengths;
            // adding a tip without raising the bound leaves it unreachable.
            tip.text = ZQtips[UnityEngine.Random.Range(0, 6)];
        }
        else
        {
            print("不是积分模式");
            tip.text = tips[UnityEngine.Random.Range(0, 7)];
        }
    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    IEnumerator LoadScene()
	{
		DogMove = true;
        SpringModeCon.main.isSpringMode = true;
        // Build index 3 is hard-coded; reordering scenes in the build settings changes what loads.
        async_operation = SceneManager.LoadSceneAsync(3);//异步读取场景，progress
        print(async_operation);
        yield return async_operation;//表示悬挂，不会往下执行，直到加载完毕
	}
    /// <summary>
    /// 同步加载
    /// </summary>
    /// <returns>The load.</returns>
    IEnumerator Load()
    {
        yield return new WaitForSeconds(2);
        SongInfo info = TemplateManager.GetTemplateData<SongInfoData>().GetTemplate(selectedIndex);
        UIManager.CreatePanel<GamePanel>(true, info);
    }

    /// <summary>
    /// Close this logic.
    /// </summary>
    /// <param name="pushSelf">If set to <c>true</c> push self.</param>
    protected override void OnClose(bool pushSelf)
    {
        
    }

	
	private void Update()
	{
		
		if (DogMove)
		{
			timer += Time.deltaTime;
			// Advances the run animation every 0.1 s. i is incremented before use and reset to -1
			// after reaching 3, so frames cycle 1, 2, 3, 0.
			if (timer>=0.1f)
			{
				i++;
				slider.gameObject.FindChild("Handle").GetComponent<Image>().sprite = list[i];
				timer = 0;
				if (i >= 3)
				{
					i = -1;
				}
			}
		}



        if (async_operation != null)
        {
            // Progress runs 0 to 0.9 while activation is held, so the bar creeps up at 0.2 per
            // second but stays within 0.1 of the load and reaches 1 only when it is done.
            if (slider.value < async_operation.progress+0.1f)
            {
                slider.value += Time.deltaTime /5;
            }

            // Exact comparison relies on the slider clamping value to its max of 1.
            if (slider.value == 1)

            {
                async_operation.allowSceneActivation = true;
            }
        }
	}
	public void SetValue(float value)
	{
        DogMove = true;
		slider.DOValue(value, 0.1f);
	}
}
