/*
 * Runs a shop panel where the player buys tili and coins through payment calls, claims small
 * rewards by watching a rewarded ad a limited number of times, and slides the view between a song
 * side and a movie side. OnInit loads the saved free-claim counters from PlayerPrefs and caches
 * child transforms. OnOpen then resets expired counters, binds the buttons, picks the starting
 * side from its parameter and subscribes display handlers to Player.main events. OnClose removes
 * those four handlers and destroys the named timer that OnOpen may start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class ShopPanel : PanelLogic
{
    /// <summary>
    /// Tracks which side is shown so Selectedsong and Selectedmovie can return early when their
    /// side is already active, without replaying the sound or restarting the tweens.
    /// </summary>
    private PanelState panelState;
    private enum PanelState
    {
        mid,
        song,
        movie
    }
    public enum ButtonType { tili, coin }
    public Button tiliFreeBtn;
    public Button coinFreeBtn;
    //Transform
    Transform songPos;
    Transform midPos;
    Transform moviePos;

    Transform songRootOpen;
    Transform songRootClose;
    Transform movieRootOpen;
    Transform movieRootClose;
    Transform movieRoot;
    Transform songRoot;
    Transform infoRoot;

    GameObject songInfoPrefab;
    GameObject songInfoRoot;

    Transform tiliRoot;
    Text tiliText;
    Text coinText;

    Text tiliRestoreCount;
    GameObject tili;

    GameObject tiliCard;
    Text tiliCardLeft;


    /// <summary>
    /// Remaining ad claims for each kind. A value of 3 also means no claim has been made yet, which
    /// is when the reward callback records the start time for the reset window.
    /// </summary>
    int coinFreeTimes = 3;
    int tiliFreeTimes = 3;
    public ShopPanel() : base("ShopPanel")
    {

    }
    protected override void OnInit()
    {
        base.OnInit();
        // 总计可用次数，如果用完要提示



        if (PlayerPrefs.HasKey("tiliFreeTimes"))
        {
            // A saved count replaces the default, so a player who used one claim still has 2 after
            // a restart.
            tiliFreeTimes = PlayerPrefs.GetInt("tiliFreeTimes");
        }
        if (PlayerPrefs.HasKey("coinFreeTimes"))
        {
            coinFreeTimes = PlayerPrefs.GetInt("coinFreeTimes");
        }


        tiliFreeBtn = gameObject.FindChild("TiliFree").GetComponent<Button>();
        coinFreeBtn = gameObject.FindChild("CoinFree").GetComponent<Button>();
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

        // Neither selection method treats mid as its own side, so the first Selectedsong or
        // Selectedmovie call always animates.
        panelState = PanelState.mid;

        CheckHeadPhoto();
    }
    /// <summary>
    /// Callback for the five-unit tili purchase: on success it shows a confirmation and adds 5
    /// through AddTiliByShop, otherwise it shows a failure tip. It is static, so it reaches only
    /// Player.main and never this panel's fields.
    /// </summary>
    private static void GetTili5(bool result)
    {
        if (result)
        {
            SystemPromopt.ShowTip("提示", "体力购买成功", null);
            Player.main.AddTiliByShop(5);
        }
        else
        {
            SystemPromopt.ShowTip("提示", "购买失败", null);
        }
    }
    private static void GetTili20(bool result)
    {
        if (result)
        {
            SystemPromopt.ShowTip("提示", "体力购买成功", null);
            Player.main.AddTiliByShop(20);
        }
        else
        {
            SystemPromopt.ShowTip("提示", "购买失败", null);
        }
    }
    /// <summary>
    /// On success this calls SetDailyCard instead of adding a count; the tip text names a 24-hour
    /// unlimited tili card.
    /// </summary>
    private static void GetTili(bool result)
    {
        if (result)
        {
            SystemPromopt.ShowTip("提示", "无限体力24h购买成功", null);
            Player.main.SetDailyCard();
        }
        else
        {
            SystemPromopt.ShowTip("提示", "购买失败", null);
        }
    }
    //处理超时
    protected override void OnOpen(object[] showParams)
    {
        base.OnOpen(showParams);

        // Current time in ticks. A counter resets once its saved start plus ten days is at or
        // before this value; for example, start S with now exactly S plus ten days gives zero,
        // which counts as expired.
        long cha = DateTime.Now.Ticks;
        // 判断时间
        if (PlayerPrefs.HasKey("dailyFreeTiliStartTime"))
        {
            // 如果超时
            if (long.Parse(PlayerPrefs.GetString("dailyFreeTiliStartTime")) + 10 * TimeSpan.TicksPerDay - cha <= 0)
            {
                // Restoring 3 and deleting the start key lets the next claim record a fresh start
                // time.
                tiliFreeTimes = 3;
                PlayerPrefs.SetInt("tiliFreeTimes", 3);
                PlayerPrefs.DeleteKey("dailyFreeTiliStartTime");
               
            }
        }

        if (PlayerPrefs.HasKey("dailyFreeCoinStartTime"))
        {
            // 如果超时
            if (long.Parse(PlayerPrefs.GetString("dailyFreeCoinStartTime")) + 10 * TimeSpan.TicksPerDay - cha <= 0)
            {
                coinFreeTimes = 3;
                PlayerPrefs.SetInt("coinFreeTimes", 3);
                PlayerPrefs.DeleteKey("dailyFreeCoinStartTime");
                
            }
        }



        // BindButton runs on every open, not once in OnInit.
        BindButton("Close", () =>
         {
             HideSelf();
             SoundControl.Instance.PlaySound("back");
         });

        BindButton("SongBtn1", Selectedsong);

        BindButton("MovieBtn1", Selectedmovie);

        BindButton("SkinBtn1", () =>
        {
            HideSelf();
            UIManager.CreatePanel<SkinPanel>();
        });

        BindButton("Tili1", () =>
        {
            SoundControl.Instance.PlaySound("btn");

            // CreatePanel<ShopPanel> runs right after the payment request, not after the callback
            // reports its result.
            TJSdk.Tools.TJSingleton<TJSDK>.Instance.PayAndroid("2", "体力5格", "5格体力", GetTili5);
            UIManager.CreatePanel<ShopPanel>();
        });
        BindButton("Tili2", () =>
        {
            SoundControl.Instance.PlaySound("btn");
            TJSdk.Tools.TJSingleton<TJSDK>.Instance.PayAndroid("5", "体力20格", "20格体力", GetTili20);
            UIManager.CreatePanel<ShopPanel>();
        });
        BindButton("Tili3", () =>
        {
            SoundControl.Instance.PlaySound("btn");
            TJSdk.Tools.TJSingleton<TJSDK>.Instance.PayAndroid("8", "无限体力24h", "无限体力24h", GetTili);
            UIManager.CreatePanel<ShopPanel>();
        });
        BindButton("Coin1", () =>
        {
            SoundControl.Instance.PlaySound("btn");
            // Pay chooses one of three coin packages by index.
            Pay(0);
            UIManager.CreatePanel<ShopPanel>();
        });
        BindButton("Coin2", () =>
        {
            SoundControl.Instance.PlaySound("btn");
            Pay(1);
            UIManager.CreatePanel<ShopPanel>();
        });
        BindButton("Coin3", () =>
        {
            SoundControl.Instance.PlaySound("btn");
            Pay(2);
            UIManager.CreatePanel<ShopPanel>();
        });

        BindButton("CoinFree", () =>
        {
            print(coinFreeTimes);
            // A count of 0 blocks further claims. Otherwise an ad is shown only if the SDK reports
            // one ready, and a no-ad tip appears if it does not.
            if (coinFreeTimes == 0)
            {
                SystemPromopt.ShowTip("提示", "今日次数已经用尽", null);
            }
            else
            {
                if (TJSdk.Tools.TJSingleton<TJSDK>.Instance.IsIncentReady())
                {
                    TJSdk.Tools.TJSingleton<TJSDK>.Instance.ShowIncent(
                     (bool result) =>
                {
                    // The reward callback grants 40 coins, then decrements and saves the counter.
                    // Example: the first claim sees 3, stores the start time and leaves 2. The
                    // third claim leaves 0, and after that the button only shows the used-up tip
                    // until OnOpen resets it.
                    Player.main.Coin += 40;
                    SystemPromopt.ShowTip("提示", "40金币购买成功", null);

                    if (coinFreeTimes == 3)
                    {
                        PlayerPrefs.SetString("dailyFreeCoinStartTime", DateTime.Now.Ticks.ToString());
                        //开始计时

                    }
                    coinFreeTimes -= 1;
                    PlayerPrefs.SetInt("coinFreeTimes", coinFreeTimes);

                });

                }
                else { SystemPromopt.ShowTip("提示", "暂无广告", null); }
            }
        });

        BindButton("TiliFree", () =>
        {

            print(coinFreeTimes);
            if (tiliFreeTimes == 0)
            {
                SystemPromopt.ShowTip("提示", "今日次数已经用尽", null);
            }
            else
            {

                if (TJSdk.Tools.TJSingleton<TJSDK>.Instance.IsIncentReady())
                {
                    TJSdk.Tools.TJSingleton<TJSDK>.Instance.ShowIncent(
                 (bool result) =>
                 {
                     SystemPromopt.ShowTip("提示", "体力购买成功", null);
                     // Follows the CoinFree flow but grants 2 tili and uses the tili counter and
                     // the tili start key.
                     Player.main.AddTiliByShop(2);

                     if (tiliFreeTimes == 3)
                     {
                         PlayerPrefs.SetString("dailyFreeTiliStartTime", DateTime.Now.Ticks.ToString());
                         //开始计时

                     }
                     tiliFreeTimes -= 1;
                     PlayerPrefs.SetInt("tiliFreeTimes", tiliFreeTimes);
                 });

                }
                else { SystemPromopt.ShowTip("提示", "暂无广告", null); }
            }


        });

        // With exactly one parameter, an int 0 opens the song side and any other int opens the
        // movie side. Any other length leaves the state at mid with no animation.
        if (showParams.Length == 1)
        {
            if ((int)showParams[0] == 0)
            {
                Selectedsong();
            }
            else
            {
                Selectedmovie();
            }

        }

        tili = gameObject.FindChild("TiliRoot");
        coinText = gameObject.FindChild<Text>("CoinText");

        tiliCardLeft = gameObject.FindChild<Text>("TiliCardLeft");
        tiliCard = gameObject.FindChild("TiliCard");

        tiliRoot = gameObject.FindChild<Transform>("CurrentTili");
        tiliText = gameObject.FindChild<Text>("TiliText");
        tiliRestoreCount = gameObject.FindChild<Text>("TiliRestoreCount");

        // Drawing the current values before subscribing makes the display correct without waiting
        // for the first event.
        OnTiliChanged(new object[] { Player.main.TiliCount });
        Player.main.tiliCountChandeDelegate.AppendCalls(OnTiliChanged);
        Player.main.onTiliTimeChange.AppendCalls(OnTimeChanged);

        Player.main.dailyCardStartTimeChange.AppendCalls(CheckTiliCard);

        // The handler ignores its arguments, so null is enough for this first check.
        CheckTiliCard(null);


        OnCoinChange(null);
        Player.main.coinDelegate.AppendCalls(OnCoinChange);
    }
    /// <summary>
    /// Callback for the 350-coin package: success adds the coins and shows a tip, failure shows a
    /// failure tip. AddCoinCB1 and AddCoinCB2 do the same with 1000 and 2600.
    /// </summary>
    static void AddCoinCB0(bool result)
    {
        if (result)
        {
            Player.main.Coin += 350;
            SystemPromopt.ShowTip("提示", "350金币购买成功", null);
        }
        else
        {
            SystemPromopt.ShowTip("提示", "购买失败", null);
        }
    }
    static void AddCoinCB1(bool result)
    {
        if (result)
        {
            Player.main.Coin += 1000;
            SystemPromopt.ShowTip("提示", "1000金币购买成功", null);
        }
        else
        {
            SystemPromopt.ShowTip("提示", "购买失败", null);
        }
    }

    static void AddCoinCB2(bool result)
    {
        if (result)
        {
            Player.main.Coin += 2600;
            SystemPromopt.ShowTip("提示", "2600金币购买成功", null);
        }
        else
        {
            SystemPromopt.ShowTip("提示", "购买失败", null);
        }
    }

    void OnCoinChange(object[] args)
    {
        coinText.text = Player.main.Coin + "";
    }
    /// <summary>
    /// While the daily card is active, the card block replaces the tili block and a one-second
    /// repeating timer named TiliCardLeft refreshes the countdown. Any timer of that name is
    /// destroyed before the new one is added.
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
    /// Runs once directly and then every second from the timer. It updates the countdown text and
    /// switches back to the tili block once TiliFree turns false. The timer keeps running until
    /// OnClose or the next CheckTiliCard destroys it.
    /// </summary>
    void OnTiliCardLeft(object[] args)
    {
        tiliCardLeft.text = UtilTools.TimeFormat(Player.main.GetLeftDailyCardTime());
        if (Player.main.TiliFree() == false)
        {
            tiliCard.SetActive(false);
            tili.SetActive(true);
        }
    }
    /// <summary>
    /// args[0] is a bool that shows or hides the countdown's parent, and args[1] is an int
    /// formatted without hours.
    /// </summary>
    void OnTimeChanged(object[] args)
    {
        tiliRestoreCount.transform.parent.gameObject.SetActive((bool)args[0]);
        tiliRestoreCount.text = UtilTools.TimeFormatWithoutHour((int)args[1]);
    }

    /// <summary>
    /// Shows the last count children of CurrentTili against a total of five. Example: count 3 hides
    /// children 0 and 1, because 5-3=2 is greater than them, and shows 2, 3 and 4; the text becomes
    /// "3/5". A count above 5 shows every child, and a count of 0 shows none of the first five.
    /// </summary>
    void OnTiliChanged(object[] args)
    {
        int count = (int)args[0];
        for (int i = 0; i < tiliRoot.childCount; i++)
        {
            tiliRoot.GetChild(i).gameObject.SetActive(5 - count <= i);
        }

        tiliText.text = UtilTools.StringBuilder(count, "/5");
    }
    /// <summary>
    /// Starts payment for coin package 0, 1 or 2, and any other index does nothing. Only success is
    /// handled here: a false result shows no tip.
    /// </summary>
    private void Pay(int index)
    {
        switch (index)
        {
            case 0:
                TJSdk.Tools.TJSingleton<TJSDK>.Instance.PayAndroid("3", "350金币", "购买金币", (bool result) =>
                 {
                     if (result)
                     {
                         Player.main.Coin += 350;
                         SystemPromopt.ShowTip("提示", "350金币购买成功", null);
                     }
                 });

                break;
            case 1:
                TJSdk.Tools.TJSingleton<TJSDK>.Instance.PayAndroid("8", "1000金币", "购买金币", (bool result) =>
                {
                    if (result)
                    {
                        Player.main.Coin += 1000;
                        SystemPromopt.ShowTip("提示", "1000金币购买成功", null);
                    }
                });
                break;
            case 2:
                TJSdk.Tools.TJSingleton<TJSDK>.Instance.PayAndroid("20", "2600金币", "购买金币", (bool result) =>
                {
                    if (result)
                    {
                        Player.main.Coin += 2600;
                        SystemPromopt.ShowTip("提示", "2600金币购买成功", null);
                    }
                });
                break;
            default:
                break;
        }
    }
    private void Selectedmovie()
    {
        if (panelState == PanelState.movie)
        {
            return;
        }
        SoundControl.Instance.PlaySound("btn");
        // 点击了movie按钮
        panelState = PanelState.movie;
        // DOKill stops the running moves on the three roots first, so a half-finished tween does
        // not keep pulling toward the old target after a quick switch.
        KillTweens();
        // Over 0.5 seconds the movie root moves to its open point, the song root to its closed
        // point and the info root to the movie anchor.
        movieRoot.DOMove(movieRootOpen.position, 0.5f);
        songRoot.DOMove(songRootClose.position, 0.5f);
        infoRoot.DOMove(moviePos.position, 0.5f);
    }




    private void Selectedsong()
    {
        if (panelState == PanelState.song)
        {
            return;
        }
        SoundControl.Instance.PlaySound("btn");
        // 点击了song按钮
        panelState = PanelState.song;
        KillTweens();
        // This mirrors Selectedmovie: the song root opens, the movie root closes and the info root
        // goes to the song anchor.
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
    /// <summary>
    /// Each removal matches a subscription made in OnOpen, so the handlers and the timer stop once
    /// the panel closes.
    /// </summary>
    protected override void OnClose(bool pushSelf)
    {
        Player.main.tiliCountChandeDelegate.RemoveCalls(OnTiliChanged);
        Player.main.onTiliTimeChange.RemoveCalls(OnTimeChanged);
        Player.main.dailyCardStartTimeChange.RemoveCalls(CheckTiliCard);
        Player.main.coinDelegate.RemoveCalls(OnCoinChange);
        TimerManager.Destroy("TiliCardLeft");
    }


    void CheckHeadPhoto()
    {
    }

}
