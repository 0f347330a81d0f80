/*
 * Offers a revive with a five-second countdown started in OnOpen. In normal mode it spends stamina
 * and restarts GamePanel from its save point. In score mode it requests a payment through TJSDK
 * and revives immediately on success. Stamina, card and restore-time displays are subscribed to
 * Player.main only in normal mode. OnClose removes those subscriptions and opens GameoverPanel
 * unless isRevive was set, so a timeout, a cancel or a failed payment all end in game over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
using TJSdk.Tools;

public class RevivePanel : PanelLogic
{
    GameObject tiliAni;
    GameObject tiliOwned;

    Transform tiliRoot;
    Text tiliText;
    Text tiliRestoreCount;
    GameObject tili;
    GameObject tiliCard;
    Text tiliCardLeft;
    Text timeText;

    /// <summary>
    /// Set only when a revive goes through. OnClose checks it to decide whether to open
    /// GameoverPanel.
    /// </summary>
    bool isRevive;
	Text NormalMode;
	Text ScoreMode;
	int selectedIndex;
    public RevivePanel()
        : base("RevivePanel")
    {
        
    }

    /// <summary>
    /// Init this logic.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        Player.main.isPausing = true;
        isRevive = false;

		NormalMode = gameObject.FindChild<Text>("NormalMode");
		ScoreMode = gameObject.FindChild<Text>("ScoreMode");
		NormalMode.gameObject.SetActive(Player.main.gameMode == GameMode.normal);
		ScoreMode.gameObject.SetActive(Player.main.gameMode == GameMode.score);
        



        tili = gameObject.FindChild("Tili");
        tiliCard = gameObject.FindChild("TiliCard");
        tiliCardLeft = gameObject.FindChild<Text>("TiliCardLeft");

        tiliAni = gameObject.FindChild("TiliAni");
        tiliOwned = gameObject.FindChild("TiliOwned");

        tiliRoot = gameObject.FindChild<Transform>("TiliOwned");
        tiliText = gameObject.FindChild<Text>("TiliText");
        tiliRestoreCount = gameObject.FindChild<Text>("TiliRestoreCount");

        timeText = gameObject.FindChild<Text>("ReviveTime");

        // Score mode hides the stamina, card and AddTili widgets and subscribes to nothing, so the
        // RemoveCalls in OnClose have nothing to remove.
        if (Player.main.gameMode == GameMode.normal)
        {
            OnTiliChanged(new object[] { Player.main.TiliCount });
            Player.main.tiliCountChandeDelegate.AppendCalls(OnTiliChanged);
            Player.main.onTiliTimeChange.AppendCalls(OnTimeChanged);
            Player.main.dailyCardStartTimeChange.AppendCalls(CheckTiliCard);
            CheckTiliCard(null);
        }
        else
        {
            tiliCard.gameObject.SetActive(false);
            tili.gameObject.SetActive(false);
            gameObject.FindChild("AddTili").SetActive(false);
        }

        BindButton("CancelRevive", () =>
        {
            SoundControl.Instance.PlaySound("back");
            HideSelf();
        });

        BindButton("Revive", Revive);
      
    }

    /// <summary>
    /// The condition short-circuits. In score mode CostTili is never called, and in normal mode it
    /// must return true before anything happens. If GamePanel is missing, nothing changes and the
    /// countdown keeps running.
    /// </summary>
    void Revive()
    {
        if (Player.main.gameMode == GameMode.score || Player.main.CostTili())
        {
            SoundControl.Instance.PlaySound("btn");
            GamePanel gp = UIManager.GetPanelScript<GamePanel>();
            if (gp != null)
            {
                if (Player.main.gameMode == GameMode.score)
                {
                    // The payment result arrives in a callback; only a successful payment sets
                    // isRevive, so a failed payment leads to game over through OnClose. The
                    // countdown stops here, so a slow payment is not cut off by it.
                    StopCoroutine("TimeCount");
                    TJSingleton<TJSDK>.Instance.PayAndroid("1", "1元复活", "1元复活", (result) =>
                    {
                        Debug.Log("执行购买回调" + result);
                        if (result)
                        {
                            isRevive = true;
                            gp.ReviveImmediately();
                            HideSelf();
                        }
                        else
                        {
                            HideSelf();
                        }
                    });
                }
                else
                {
                    // isRevive is set before HideSelf, so OnClose skips game over.
                    Player.main.TiliCount -= 1;
                    gp.StartFromSavePoint();
                    isRevive = true;
                    HideSelf();
                }
                
            }

        }
    }
    /// <summary>
    /// 复活倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeCount()
    {
        // Counts from 5 down to 1. Each number starts at scale 3 and tweens to 1 over its second.
        // After the fifth second HideSelf closes the panel. The coroutine is started by name so
        // that Revive can stop it with StopCoroutine.
        int time = 5;
        timeText.transform.localScale = new Vector3(3, 3, 3);
        while (time > 0)
        {
            timeText.text = time.ToString();
            timeText.gameObject.transform.DOScale(new Vector3(1, 1, 1), 1);
            yield return new WaitForSeconds(1);
            print(timeText.gameObject.transform.localScale);
            time--;
            timeText.transform.localScale = new Vector3(3, 3, 3);
        }
        HideSelf();
    }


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

    void OnTiliCardLeft(object[] args)
    {
        tiliCardLeft.text = UtilTools.TimeFormat(Player.main.GetLeftDailyCardTime());

        if (!Player.main.TiliFree())
        {
            tiliCard.SetActive(false);
            tili.SetActive(true);
        }
    }

    void OnTimeChanged(object[] args)
    {
        tiliRestoreCount.transform.parent.gameObject.SetActive((bool)args[0]);
        // Unlike the menu version, no "后恢复" suffix is appended to the restore time.
        tiliRestoreCount.text = UtilTools.TimeFormatWithoutHour((int)args[1]);
    }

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
    /// Open this logic.
    /// </summary>
    /// <param name="showParams">Show parameters.</param>
    protected override void OnOpen(params System.Object[] showParams)
    {
        base.OnOpen(showParams);

        if (TJSingleton<TJSDK>.Instance.IsInsertReady())
        TJSingleton<TJSDK>.Instance.ShowInsert();

        // GamePanel must exist here, because its reviveTimes fills the score-mode prompt.
        GamePanel gp = UIManager.GetPanelScript<GamePanel>();
        int _times = gp.reviveTimes;
        ScoreMode.text = "是否消耗￥1进行复活(剩余"+_times+"次)";


        StartCoroutine("TimeCount");
       
    }

    /// <summary>
    /// Close this logic.
    /// </summary>
    /// <param name="pushSelf">If set to <c>true</c> push self.</param>
    protected override void OnClose(bool pushSelf)
    {
        Player.main.tiliCountChandeDelegate.RemoveCalls(OnTiliChanged);
        Player.main.onTiliTimeChange.RemoveCalls(OnTimeChanged);

        Player.main.dailyCardStartTimeChange.RemoveCalls(CheckTiliCard);
        TimerManager.Destroy("TiliCardLeft");

        // Cancel, timeout and failed payment all reach this point with isRevive false, and the
        // true argument is passed on to GameoverPanel.
        if (!isRevive)
        {
            UIManager.CreatePanel<GameoverPanel>(true, true);
        }
    }

}
