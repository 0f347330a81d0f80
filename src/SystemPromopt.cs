/*
 * Modal prompt with a title, a message and either one confirm button or a confirm/cancel pair.
 * Show passes the title, message, both actions and both button labels; ShowTip passes only the
 * title, message and confirm action. OnOpen picks the layout from showParams.Length and binds the
 * buttons to closures over this open's parameters. Each button runs its action if one is present
 * and then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class SystemPromopt : PanelLogic
{
    Text title;
    Text context;
    Text cancelBtnText;
    Text commitBtnText;
    Button cancelBtn;
    Button commitBtn;

    public SystemPromopt() : base("SystemPromopt")
    {
    }

    public static void Show(string title, string context, Action commitAction, Action cancelAction = null,string commitText = "", string cancelText = "")
    {
        UIManager.CreatePanel<SystemPromopt>(true, title, context, commitAction, cancelAction,commitText,cancelText);
    }

    public static void ShowTip(string title, string context,Action commitAction = null)
    {
        UIManager.CreatePanel<SystemPromopt>(true, title, context, commitAction);
    }
    protected override void OnInit()
    {
        base.OnInit();
        title = gameObject.FindChild<Text>("Title");
        context = gameObject.FindChild<Text>("Context");
        cancelBtn = gameObject.FindChild<Button>("CancelBtn");
        commitBtn = gameObject.FindChild<Button>("CommitBtn");
        cancelBtnText = gameObject.FindChild<Text>("CancelBtnText");
        commitBtnText = gameObject.FindChild<Text>("CommitBtnText");

        GameObject TopBg = gameObject.FindChild("TextBG");
        GamePanel gamePanel = UIManager.GetPanelScript<GamePanel>();
    }

    protected override void OnOpen(object[] showParams)
    {
        base.OnOpen(showParams);
        title.text = (string)showParams[0];
        context.text = (string)showParams[1];

        // Exactly three entries select the single-button layout, Image (6). Any other count takes
        // the two-button path, which reads indexes up to 5 and so needs at least six entries.
        if (showParams.Length == 3)
        {          

            gameObject.FindChild("Image (3)").SetActive(false);
            gameObject.FindChild("Image (4)").SetActive(false);
            gameObject.FindChild("Image (6)").SetActive(true);

            // isClear drops the listeners of an earlier open of a reused dialog.
            BindButton("Image (6)", delegate
            {
                if (showParams[2] != null)
                {
                    ((Action)showParams[2])();
                }
                HideSelf();
            },UIBase.ButtonAniType.shake, false, true, 118);
        }
        else
        {
            gameObject.FindChild("Image (6)").SetActive(false);
            gameObject.FindChild("Image (3)").SetActive(true);
            gameObject.FindChild("Image (4)").SetActive(true);
            // Both buttons clear their old handlers, as the single-button binding does.
            BindButton(commitBtn, delegate
            {
                if (showParams[2] != null)
                {
                    ((Action)showParams[2])();
                }
                HideSelf();
                // The click sound plays after HideSelf; the cancel button plays a different sound,
                // "back".
                SoundControl.Instance.PlaySound("btn");
            }, UIBase.ButtonAniType.shake,true);

            BindButton(cancelBtn, delegate
            {
                if (showParams[3] != null)
                {
                    ((Action)showParams[3])();
                }
                HideSelf();
                SoundControl.Instance.PlaySound("back");
            }, UIBase.ButtonAniType.shake, true);

            // Labels change only when non-empty, so an empty string keeps whatever text the button
            // showed before, including a label set by an earlier open.
            if(!string.IsNullOrEmpty((string)showParams[4]))
            {
                commitBtnText.text = (string)showParams[4];
            }

            if (!string.IsNullOrEmpty((string)showParams[5]))
            {
                cancelBtnText.text = (string)showParams[5];
            }
        }
    }

    protected override void OnClose(bool pushSelf)
    {

    }
}
