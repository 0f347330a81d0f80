/*
 * Runs the in-run HUD. It wires the back button, starts the background music, and changes global
 * physics gravity at start. On a finished run it raises the saved count of unlocked levels.
 */
using UnityEngine;

public class GameUICtrl : MonoBehaviour {

    public tk2dUIItem backBtn;
    private static int dieNum;
    public tk2dSprite backSprite;
    public tk2dSprite timeSprite;
    void Awake()
    {
        
    }
    /// <summary>
    /// Picks sprites named by language, such as "Back_" followed by UISceneMgr.language; the time
    /// sprite shows "Distance_" in endless mode.
    /// </summary>
    void Localization()
    {
        backSprite.SetSprite(string.Format("Back_{0}", UISceneMgr.language));
        if(GlobalData.gameMode==GameModel.LEVEL)
        {
            timeSprite.SetSprite(string.Format("Time_{0}", UISceneMgr.language));
        }
        else if(GlobalData.gameMode==GameModel.ENDLESS)
        {
            timeSprite.SetSprite(string.Format("Distance_{0}", UISceneMgr.language));
        }
    }
    void OnEnable()
    {
        backBtn.OnClick += BackBtnClick;
        Singleton<GameEvent>.Instance.HeroDie += HeroDie;
        Singleton<GameEvent>.Instance.FinishRun += FinishRun;
    }
    void OnDisable()
    {
        backBtn.OnClick -= BackBtnClick;
        Singleton<GameEvent>.Instance.HeroDie -= HeroDie;
        Singleton<GameEvent>.Instance.FinishRun -= FinishRun;
    }
    void Start()
    {
        GameSoundMgr.Instance.PlayBGSound();
        // This changes gravity for every 3D rigidbody in the scene, not only this HUD's objects.
        Physics.gravity =new Vector3(0,-2, 0);
    }
    /// <summary>
    /// 返回按钮点击
    /// </summary>
    void BackBtnClick()
    {
        // Disabling the button first keeps a second tap from starting the return twice.
        backBtn.enabled = false;
        GameSoundMgr.Instance.PlayBtnSound();
        GameSoundMgr.Instance.StopBGSound();
        MonoSingleton<CameraMove_zh>.Instance.BackToUI();
    }

    /// <summary>
    /// 英雄死亡
    /// </summary>
    void HeroDie()
    {
        // Static, so deaths are counted across scene loads.
        dieNum ++;
        if (dieNum % 2 == 0)
        {
        }
    }

    /// <summary>
    /// 完成跑步
    /// </summary>
    void FinishRun()
    {
        Debug.Log("UISceneMgr.curLevel1:" + GlobalData.curLevel);
        Debug.Log("UISceneMgr.curLevel2:" + PlayerPrefs.GetInt("UnLockNum",1));
        //解锁关卡
        if (GlobalData.curLevel >= PlayerPrefs.GetInt("UnLockNum",1))
        {
            PlayerPrefs.SetInt("UnLockNum", GlobalData.curLevel + 1);
        }
    }
}
