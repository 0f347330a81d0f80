/*
 * Drives the screen-recording UI: the record button flips Player.main.isRecording, starts or stops
 * ScreenRec, and hands the microphone to or back from the recorder. The camera button shows or
 * hides the phone camera while recording. Awake stores the static instance and binds both buttons,
 * so those fields must be assigned in the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RecCon : MonoBehaviour
{
    public Sprite playing;
    public Sprite pausing;
    public Image recordState;
    public Button recordBtn;
    public Button cameraBtn;
    Vector3 closePos;
    Vector3 openPos;

    public GameObject mask;
    public static RecCon instance;
    public GameObject phoneCamera;
    private MicroPhoneInput1 input;
    bool cameraStateIsOpen = true;

    private void Awake()
    {
        instance = this;
        // 给按钮绑定事件
        recordBtn.onClick.AddListener(ChangeRecordState);
        print(recordBtn);
        cameraBtn.onClick.AddListener(ChangeCameraState);
        print(cameraBtn);
        print("按钮初始化成功");
        mask.SetActive(false);
    }

    void Start()
    {
        closePos = new Vector3(-140, 113, 0);
        openPos = new Vector3(-140, -136, 0);
        ChangeStateSprite();
    }

    /// <summary>
    /// Uses the playing sprite while Player.main.isRecording is true and the pausing sprite
    /// otherwise; both record branches call it after changing the flag.
    /// </summary>
    public void ChangeStateSprite()
    {
        print(Player.main.isRecording);
        if (Player.main.isRecording)
        {
            recordState.sprite = playing;
        }
        else
        {
            recordState.sprite = pausing;
        }
    }

    void ChangeRecordState()
    {
        // Outside spring mode the microphone component is read from the main camera; in spring
        // mode the MicroPhoneInput singleton is used instead.
        if (!SpringModeCon.main.isSpringMode)
        {
            input = Camera.main.GetComponent<MicroPhoneInput1>();
        }

        print(Player.main.isRecording + "" + mask.activeSelf);
        // Starting also needs the mask to be hidden, so a press while the mask is showing does
        // nothing.
        if (!Player.main.isRecording && !mask.activeSelf)
        {
            SoundControl.Instance.PlaySound("录屏开关", 1);
            if (!SpringModeCon.main.isSpringMode)
            {
                // 关闭麦克
                input.StopMicroRecord();
                print("关闭系统麦克");
            }
            else
            {
                MicroPhoneInput.getInstance().StopMicroRecord();
            }

            Player.main.isRecording = true;

            ScreenRec.instance.StartRecoder();

            phoneCamera.SetActive(true);
            ChangeStateSprite();

            print("开始截图");
            // 创建一个截图名称
            Player.main.lastMovieImage = System.DateTime.Now.Ticks.ToString();
            Debug.Log(Player.main.lastMovieImage);
            CaptureScreenController.Instance.CreateTexture(null);
            print(Player.main.lastMovieImage);
            // 显示遮罩
            mask.SetActive(true);

            recordBtn.enabled = false;
            // After 10 seconds the mask hides and the record button is enabled again.
            TimerManager.AddDelayTimer("waitMask", 10, args =>
             {
                 mask.SetActive(false);
                 recordBtn.enabled = true;
             });
        }
        else if (Player.main.isRecording)
        {
            SoundControl.Instance.PlaySound("录屏开关", 1);

            mask.SetActive(true);

            if (!SpringModeCon.main.isSpringMode)
            {
                input = Camera.main.GetComponent<MicroPhoneInput1>();
            }

            Player.main.isRecording = false;
            phoneCamera.SetActive(false);
            ScreenRec.instance.StopRecoder();
            // Restarts the microphone 0.5 seconds after ScreenRec stops, checking spring mode
            // again when the timer fires.
            TimerManager.AddDelayTimer("waitopenmic", 0.5f, args =>
            {
                if (!SpringModeCon.main.isSpringMode)
                {
                    // 打开麦克
                    input.StartRecord();
                    print("开启系统麦克风");
                }
            });
            ChangeStateSprite();
        }
    }
    void ChangeCameraState()
    {
        print("+++++++++++++++");
        print(Player.main.isRecording);
        // Only acts while recording: flips the phone camera and turns the button's Image child 180
        // degrees.
        if (Player.main.isRecording) //录制界面
        {
            SoundControl.Instance.PlaySound("摄像头", 1);
            // 激活头像
            phoneCamera.SetActive(!phoneCamera.activeSelf);
            cameraBtn.gameObject.FindChild("Image").transform.Rotate(Vector3.forward * 180);
        }
    }

}
