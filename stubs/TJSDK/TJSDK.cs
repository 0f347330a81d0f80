// Stand-in for the TJ ad and pay SDK's TJSDK (outside code, a billing and ad service): no ad is ever ready and no payment goes through.
using System;
using System.Collections.Generic;
using TJSdk.Ads;
using TJSdk.Tools;
using UnityEngine;

/// <summary>
/// The ad and pay service. There is no ad service here: no ad is ever ready, the ad location stays
/// Close, and the Show methods answer false through their callbacks. There is no billing service:
/// PayAndroid answers false (unpaid) unless a test has set TestAnswerPaid. Answers come on the next
/// frame, from the SDK object's Update, as a native SDK's answers do.
/// </summary>
public class TJSDK : TJSingleton<TJSDK>
{
    /// <summary>
    /// Test switch, not the SDK's: when true, PayAndroid answers paid. Only tests set it.
    /// </summary>
    public static bool TestAnswerPaid;

    readonly List<Action> answers = new List<Action>();
    bool isSetup;

    public void Setup()
    {
        if (!isSetup)
        {
            isSetup = true;
            Debug.Log("TJSDK: set up; no ad service and no billing service on this device");
        }
    }

    /// <summary>
    /// Asks the billing service for a payment of price (yuan) for a product; callback gets whether it
    /// was paid.
    /// </summary>
    public void PayAndroid(string price, string name, string desc, Action<bool> callback)
    {
        bool paid = TestAnswerPaid;
        Debug.Log("TJSDK: pay " + price + " for " + name + (paid ? ": paid" : ": not paid"));
        Answer(callback, paid);
    }

    public bool IsIncentReady()
    {
        return false;
    }

    public bool IsInsertReady()
    {
        return false;
    }

    public bool IsBannerReady()
    {
        return false;
    }

    /// <summary>
    /// Shows a rewarded video; callback gets whether it was watched (false: none is ready).
    /// </summary>
    public void ShowIncent(Action<bool> callback)
    {
        Debug.Log("TJSDK: no rewarded video ready");
        Answer(callback, false);
    }

    /// <summary>
    /// Shows an interstitial; callback, if any, gets whether it was shown (false: none is ready).
    /// </summary>
    public void ShowInsert(Action<bool> callback = null)
    {
        Debug.Log("TJSDK: no interstitial ready");
        Answer(callback, false);
    }

    /// <summary>
    /// Shows a banner; callback gets whether it was shown (false: none is ready).
    /// </summary>
    public void ShowBanner(Action<bool> callback)
    {
        Debug.Log("TJSDK: no banner ready");
        Answer(callback, false);
    }

    /// <summary>
    /// Hides the banner (none is showing).
    /// </summary>
    public void CloseBanner()
    {
    }

    /// <summary>
    /// Turns ads off for this player (there are none).
    /// </summary>
    public void RemoveAd()
    {
        Debug.Log("TJSDK: ads removed");
    }

    /// <summary>
    /// The ad location's state: Close, as the ad service has opened no location (nor would after
    /// RemoveAd).
    /// </summary>
    public AdLocation.AdLocState GetAdLocState()
    {
        return AdLocation.AdLocState.Close;
    }

    void Answer(Action<bool> callback, bool result)
    {
        if (callback != null)
        {
            answers.Add(() => callback(result));
        }
    }

    void Update()
    {
        if (answers.Count == 0)
        {
            return;
        }
        Action[] due = answers.ToArray();
        answers.Clear();
        foreach (Action answer in due)
        {
            answer();
        }
    }
}
