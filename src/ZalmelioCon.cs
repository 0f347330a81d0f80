/*
 * Shows two ad slots, an icon and an insert image, once EvroNex.TJMain reports each ready. Awake
 * hides the icon, publishes the static instance and wires four buttons to TJMain calls. The
 * polling coroutines then set the sprite, fire the show event and, for the icon, start a looping
 * pulse. Coroutines start and stop by string name, which StopCon needs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvroNex;
using TJSdk.Tools;
using TJSdk.model;
using DG.Tweening;

public class ZalmelioCon : MonoBehaviour
{
    public Image parentImage;
    public Image zalmelioIcon;
    public Image insterImage;

    public Transform start;
    public static ZalmelioCon instance;

    public Button zalmelioButton;
    public Button closeIcon;
    public Button closeInsterBtn;
    public Button insterBtn;

    void Awake()
    {
        // Stays hidden until ChanckStateIcon finds the icon ready and allowed.
        zalmelioIcon.gameObject.SetActive(false);
        instance = this;
        zalmelioButton.onClick.AddListener(() =>
        {
            EvroNex.TJMain.Instance.OpenIconUrl();
        });
        insterBtn.onClick.AddListener(() =>
        {
            EvroNex.TJMain.Instance.OpenInsertUrl();
        });
        closeIcon.onClick.AddListener(() =>
        {
            zalmelioIcon.gameObject.SetActive(false);
        });
        // Closing the insert also calls FreshInsert on TJMain.
        closeInsterBtn.onClick.AddListener(() => {
            insterImage.gameObject.SetActive(false);
            EvroNex.TJMain.Instance.FreshInsert();
        });
    }

    void OnEnable()
    {
        
         // Enabling starts the icon poll only in the Open ad state; the inner check just logs.
         if (TJSDK.Instance.GetAdLocState() == TJSdk.Ads.AdLocation.AdLocState.Open)
        {
            if (MainPanel.zalmelio == 1 && PlayerPrefs.GetInt("Welco", 0) == 1&&!Player.main.noAD)
            {
                print("重新开启协程");
            }
            StartCoroutine("ChanckStateIcon");
        }
    }
    /// <summary>
    /// Requests fresh icon data only if an icon was ready, the Welco pref is 1 and noAD is off.
    /// </summary>
    private void OnDestroy()
    {
        if (EvroNex.TJMain.Instance.isIconReady()&& PlayerPrefs.GetInt("Welco", 0) == 1 && !Player.main.noAD)
        {
            EvroNex.TJMain.Instance.FreshAdData(EvroNex.ADTYPE.icon);
        }
    }
    /// <summary>
    /// If OnEnable already started the icon poll, this adds a second copy.
    /// </summary>
    public void StartShow()
    {
        print("开启互推协程2个");
        StartCoroutine("ChanckState");
        StartCoroutine("ChanckStateIcon");
    }
    public void StopCon()
    {
        StopCoroutine("ChanckState");
        StopCoroutine("ChanckStateIcon");
    }
    IEnumerator ChanckState()
    {
        // Polls every 3 s with no limit; only readiness or StopCon ends it.
        while (!EvroNex.TJMain.Instance.isInsertReady())
        {
            yield return new WaitForSeconds(3f);
        }
        print("进入互推协程1");
        if (EvroNex.TJMain.Instance.isInsertReady())
        {
            insterImage.gameObject.SetActive(true);
            // Only the landscape sprite is used.
            insterImage.sprite = EvroNex.TJMain.Instance.GetInsertData().insertSprite_landscape;
            EvroNex.TJMain.Instance.ShowInsertEvent();
        }
        else if (TJSDK.Instance.IsInsertReady())
        {

            
        }
    }
    public IEnumerator ChanckStateIcon()
    {
        // Polls every 0.1 s; the check below also needs the Open state and noAD off, or the icon
        // stays hidden.
        while (!EvroNex.TJMain.Instance.isIconReady())
        {
            yield return new WaitForSeconds(0.1f);
        }
        print("进入互推协程2");
        if (EvroNex.TJMain.Instance.isIconReady()&&TJSDK.Instance.GetAdLocState() == TJSdk.Ads.AdLocation.AdLocState.Open&&!Player.main.noAD)
        {
            print("进入协程2");
            zalmelioIcon.gameObject.SetActive(true);
            zalmelioIcon.sprite = EvroNex.TJMain.Instance.GetIconData().iconSprite;
            EvroNex.TJMain.Instance.ShowIconEvent();
            // Pulses between the current scale and 0.9 every 0.5 s, looping forever, after a 0.2 s
            // delay. An earlier pulse is killed first, so a second pass does not stack another.
            zalmelioIcon.transform.DOKill();
            zalmelioIcon.transform.DOScale(0.9f,0.5f).SetEase(Ease.InOutSine).SetLoops(-1,LoopType.Yoyo).SetDelay(0.2f);
        }
    }
}
