using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Hero controller driven by microphone loudness: quiet input slows the hero, louder input runs
/// faster, and louder still jumps. Movement goes through the CharacterController, which is disabled
/// on death and re-enabled by Revive.
/// </summary>
public class HeroCtrl : HeroBase
{
    private bool IsMove = false;//是否移动

    private bool IsAdShow = false;//是否弹出广告

    public static HeroCtrl instance;
    CharacterController heroCtrller;
    bool isFinish;
    bool isArriveEnd;
    bool isOver;

    int guideStep;

    bool isReversed = false;
    bool isTouchDiePoint;

    bool isTest = false;

    /// <summary>
    /// 骨骼挂点
    /// </summary>
    public Transform skinRoot;
    //骨骼对象
    public FrameMovie fm;

    //移动临界/
    const float _moveMinStep = 5;//移动判定临界
    /// <summary>
    /// The move thresholds shift with the saved sensitivity. At the 0.5 default, moving starts at
    /// volume 5 and reaches full speed at 50. At 1.0 they become 3.5 and 45.
    /// </summary>
    const float _moveMaxStep = 50;//移动最大判定临界
    const float _jumpMinStep = 15;//跳跃临界
    const float _jumpMaxStep = 100;//跳跃最大临界值
    float _lingmin = 0;
    public tk2dUIScrollbar bar;
    Vector3 tmp;

    public tk2dSprite[] eyes;
    public tk2dSprite[] feet;

    public tk2dSpriteCollectionData skinSource;

    private string bodyStr = "body";
    private string eye_openStr = "eye_open";
    private string eye_closeStr = "eye_close";
    private string leftFootStr0 = "left_0";
    private string leftFootStr1 = "left_1";
    private string rightFootStr0 = "right_0";
    private string rightFootStr1 = "right_1";

    public Vector3 moveDirection = Util.Vector3Zero;

    private bool isJumpEnable = true;

    private float moveSpeedInit = 0.9f;
    private float moveSpeedLimit = 2.5f;
    private float jumpSpeedDowmLimit = -2.8f;

    bool isInMoveFoor;
    Transform moveFloor;
    Vector3 enterPos;

    /// <summary>
    /// SmoothDamp time for horizontal speed changes, so loudness spikes ease in over about 0.07
    /// seconds instead of snapping.
    /// </summary>
    float speed = 0.07f;

    void Awake()
    {
        instance = this;
        heroCtrller = GetComponent<CharacterController>();
        InitSprite();
        StartCoroutine(MovingListener());

        SkinInfo skin = TemplateManager.GetTemplateData<SkinInfoData>().GetTemplate(Player.main.UsedSkin);
        string str = string.Empty;
        if (skin == null)
        {
            str = "Default";
        }
        else
        {
            str = skin.SkinRoot;
        }

        // The skin prefab loads asynchronously, so fm can still be null while early state changes
        // run. ChangeAni checks for that.
        ResourceManager.LoadGameObject(string.Format("Skin/{0}/Skin", str), (obj) =>
        {
            GameObject skin1 = GameObject.Instantiate(obj) as GameObject;
            skin1.transform.AttachTo(transform, true);
            fm = skin1.GetComponent<FrameMovie>();
            fm.transform.AttachTo(skinRoot, true);
        });
    }

    /// <summary>
    /// Idle watcher. After one quiet second it counts further quiet seconds, and on the 16th (i ==
    /// 15) it sets IsAdShow. Once set, the inner loop exits at once, so the flag is raised only
    /// once.
    /// </summary>
    IEnumerator MovingListener()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!IsMove)
            {

                for (int i = 0; i <= 20; i++)
                {
                    if (IsMove)
                        break;

                    if (IsAdShow)
                        break;

                    yield return new WaitForSeconds(1);

                    if (IsMove)
                        break;


                    if (i == 15)
                    {
                        Debug.Log("long time no operate");
                        IsAdShow = true;
                        break;
                    }
                }
            }
        }
    }

    void InitSprite()
    {
        eyes[0].SetSprite(eye_openStr);
        eyes[1].SetSprite(eye_openStr);
        feet[0].SetSprite(leftFootStr0);
        feet[1].SetSprite(rightFootStr0);
    }

    #region Event Listeners
    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable, so a disabled or destroyed
        // hero never receives game events.
        Singleton<GameEvent>.Instance.ReadyRun += ReadyRun;
        Singleton<GameEvent>.Instance.StartRun += StartRun;
        Singleton<GameEvent>.Instance.HeroDie += HeroDie;
        Singleton<GameEvent>.Instance.FinishRun += FinishRun;
        Singleton<GameEvent>.Instance.OverRun += OverRun;
        Singleton<GameEvent>.Instance.ArriveEnd += ArriveEnd;
    }

    void OnDisable()
    {
        Singleton<GameEvent>.Instance.ReadyRun -= ReadyRun;
        Singleton<GameEvent>.Instance.StartRun -= StartRun;
        Singleton<GameEvent>.Instance.HeroDie -= HeroDie;
        Singleton<GameEvent>.Instance.FinishRun -= FinishRun;
        Singleton<GameEvent>.Instance.OverRun -= OverRun;
        Singleton<GameEvent>.Instance.ArriveEnd -= ArriveEnd;
    }

    void ReadyRun()
    {
        CurState = HeroState.stand;
    }

    void StartRun()
    {
        CurState = HeroState.run;
        moveDirection.x = moveSpeedX;
        moveDirection.y = moveSpeedY;
    }

    void HeroDie()
    {
        CurState = HeroState.die;
    }

    void FinishRun()
    {
        Debug.Log("finish");
        isFinish = true;

        StopWalk();

        SmileEye();

        GameSoundMgr.instance.PlayFinishSound();
    }

    IEnumerator HideHero()
    {
        yield return new WaitForSeconds(3f);
        this.gameObject.SetActive(false);
    }

    void OverRun()
    {
        isOver = true;
    }

    void ArriveEnd()
    {
        isArriveEnd = true;
    }
    #endregion

    void Start()
    {
        // Restores the saved sensitivity. The lingmin getter later saves every change of the
        // scrollbar back under the same key.
        bar.Value = PlayerPrefs.GetFloat("lingmin", 0.5f);
        CurState = HeroState.stand;
        Singleton<GameEvent>.Instance.startRun();
    }

    public float volume
    {
        get
        {
            // Reading volume starts recording on demand, so the first read of the frame may begin
            // capture.
            if (!MicroPhoneInput.getInstance().IsRecording)
            {
                MicroPhoneInput.getInstance().StartRecord();
            }
            return MicroPhoneInput.getInstance().Volume;
        }
    }
    float moveMinStep
    {
        get
        {
            // Higher sensitivity lowers the threshold. At lingmin 0.8, the value is (0.5 - 0.8) *
            // 3 + 5 = 4.1.
            return (0.5f - lingmin) * 3 + _moveMinStep;
        }
    }
    float moveMaxStep
    {
        get
        {
            return (0.5f - lingmin) * 10 + _moveMaxStep;
        }
    }
    float jumpMinStep
    {
        get
        {
            return (0.5f - lingmin) * 6 + _jumpMinStep;
        }
    }
    float jumpMaxStep
    {
        get
        {
            return _jumpMaxStep;
        }
    }

    public float GetMoveMinStep()
    {
        return moveMinStep;
    }

    float lingmin
    {
        get
        {
            // Writes to PlayerPrefs only when the bar value changes, not on every frame's read.
            if (_lingmin != bar.Value)
            {
                _lingmin = bar.Value;
                PlayerPrefs.SetFloat("lingmin", lingmin);
            }
            return bar.Value;
        }
    }

    void Update()
    {
        // While finished, over or dead, IsMove is held true so the idle watcher never counts these
        // periods as inactivity.
        if (isFinish || isOver || CurState == HeroState.die)
        {
            IsMove = true;
            return;
        }
        #region 声控
        if (volume <= 1)
        {
            IsMove = false;
        }
        else
        {
            IsMove = true;
        }

        #region 动
        if (volume < moveMinStep)
        {
            moveDirection = Vector3.SmoothDamp(moveDirection, new Vector3(0, moveDirection.y, moveDirection.z), ref tmp, speed);
        }
        else if (volume > moveMinStep && volume < moveMaxStep)
        {
            // Speed maps linearly from 0.9 at the minimum threshold toward 0.9 + 2.5 at the
            // maximum. With default thresholds, volume 27.5 targets 0.9 + 0.5 * 2.5 = 2.15.
            moveDirection = Vector3.SmoothDamp(moveDirection, new Vector3(moveSpeedInit + (volume - moveMinStep) / (moveMaxStep - moveMinStep) * moveSpeedLimit, moveDirection.y, moveDirection.z), ref tmp, speed);
        }
        else
        {
            // Volume at or above the maximum, or exactly equal to the minimum, falls here and
            // targets 2.5, which is lower than the top of the linear range.
            moveDirection = Vector3.SmoothDamp(moveDirection, new Vector3(moveSpeedLimit, moveDirection.y, moveDirection.z), ref tmp, speed);

        }
        #endregion
        #region 跳
        if (volume < jumpMinStep)
        {
        }
        else if (volume > jumpMinStep && volume < jumpMaxStep)
        {
            // JumpClick takes effect only while the state is run, so holding a loud voice in the
            // air does not chain jumps.
            JumpClick(moveMinSpeedY + (volume - jumpMinStep) / (jumpMaxStep - jumpMinStep) * (moveMaxSpeedY - moveMinSpeedY));
        }
        else
        {
            // Above jumpMaxStep the same formula runs unclamped, so jump speed keeps growing past
            // moveMaxSpeedY as volume rises.
            JumpClick(moveMinSpeedY + (volume - jumpMinStep) / (jumpMaxStep - jumpMinStep) * (moveMaxSpeedY - moveMinSpeedY));
        }
        #endregion
        #endregion

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isFinish || isOver)
            {
                Application.LoadLevel(0);
            }
        }

        // The state is recomputed every frame from grounding and velocity, overriding whatever the
        // event handlers set.
        if (heroCtrller.isGrounded)
        {
            if (moveDirection.x <= 0.05f)
            {
                CurState = HeroState.stand;
            }
            else
            {
                CurState = HeroState.run;
            }
        }
        else
        {
            if (moveDirection.y > 0)
            {
                CurState = HeroState.jump;
            }
            else
            {
                CurState = HeroState.drop;
            }
        }

        switch (CurState)
        {
            //如果在地面
            case HeroState.stand:
                if (moveDirection.x != 0)
                {
                    // Standing zeroes horizontal speed, so a grounded hero under 0.05 units of
                    // speed stops fully.
                    moveDirection.x = 0;
                }
                //竖直方向移动
                if (moveDirection.y > moveSpeedY)
                {
                    moveDirection.y -= gravity * Time.deltaTime;
                }
                heroCtrller.Move(moveDirection * Time.deltaTime);
                break;
            case HeroState.die:
                break;
            default:
                if (moveDirection.y > moveSpeedY)
                {
                    moveDirection.y -= gravity * Time.deltaTime;
                }
                heroCtrller.Move(moveDirection * Time.deltaTime);
                break;
        }
    }

    protected override void ChangeState(HeroState state)
    {
        ChangeAni(state);
    }

    private void ChangeAni(HeroState state)
    {
        if (fm == null)
        {
            return;
        }
        switch (state)
        {
            case HeroState.stand:
                fm.AniState = AniState.stand;
                break;
            case HeroState.run:
                fm.AniState = AniState.run;
                break;
            case HeroState.jump:
                fm.AniState = AniState.up;
                break;
            case HeroState.drop:
                fm.AniState = AniState.down;
                break;
            case HeroState.die:
                break;
        }
    }

    void StartWalk()
    {
        StopCoroutine("walk");
        StartCoroutine("walk");
    }

    void StopWalk()
    {
        StopCoroutine("walk");
        feet[0].SetSprite(leftFootStr0);
        feet[1].SetSprite(rightFootStr0);
    }

    IEnumerator walk()
    {
        float offset = 0.1f;
        while (true)
        {
            feet[0].SetSprite(leftFootStr0);
            feet[1].SetSprite(rightFootStr1);
            yield return new WaitForSeconds(offset);
            feet[0].SetSprite(leftFootStr1);
            feet[1].SetSprite(rightFootStr0);
            yield return new WaitForSeconds(offset);
        }
    }

    void openEye()
    {
        eyes[0].transform.localEulerAngles = Vector3.zero;
        eyes[1].transform.localEulerAngles = Vector3.zero;
        eyes[0].SetSprite(eye_openStr);
        eyes[1].SetSprite(eye_openStr);
    }

    void CloseEye()
    {
        eyes[0].transform.localEulerAngles = Vector3.zero;
        eyes[1].transform.localEulerAngles = Vector3.zero;
        eyes[0].SetSprite(eye_closeStr);
        eyes[1].SetSprite(eye_closeStr);
    }

    void SmileEye()
    {
        eyes[0].SetSprite(eye_closeStr);
        eyes[1].SetSprite(eye_closeStr);
        eyes[0].transform.localEulerAngles = Vector3.forward * 90;
        eyes[1].transform.localEulerAngles = Vector3.back * 90;
    }

    void DieEye()
    {
        eyes[0].SetSprite(eye_openStr);
        eyes[1].SetSprite(eye_openStr);
        eyes[0].transform.localEulerAngles = Vector3.forward * 90;
        eyes[1].transform.localEulerAngles = Vector3.back * 90;
    }

    public void HeadTouckUp()
    {
        if (CurState != HeroState.die)
        {
            moveDirection.y = 3;
        }
    }

    public void TouchFloor()
    {
        if (CurState != HeroState.die)
        {
        }
    }

    public void Revive()
    {
        try
        {
            StopCoroutine("DieAni");
            // Restores visibility in case DieAni was stopped partway through a blink.
            fm.GetComponent<Image>().enabled = true;
            // The hero moves to the revive point before the camera check, so the camera uses the
            // new position.
            transform.position = ReviveMgr.instance.GetRevivePoints(transform.position);

            MonoSingleton<CameraMove_zh>.Instance.CheckReviveMgr(transform.position);

            // Re-enables the controller and collider that HeroDieEvent turned off.
            heroCtrller.enabled = true;
            CurState = HeroState.stand;
            moveDirection.x = 0;
            moveDirection.y = 0;
            if (heroCtrller.GetComponent<BoxCollider>())
            {
                heroCtrller.GetComponent<BoxCollider>().enabled = true;
            }
        }
        catch (System.Exception e)
        {
            fm.GetComponent<Image>().enabled = true;
            Debug.Log("~~~~~~~~~~~~~~~~~~error:" + e.Message);
        }

    }

    /// <summary>
    /// The speed parameter hides the speed field, so this value only sets the vertical jump speed.
    /// </summary>
    void JumpClick(float speed)
    {
        if (CurState != HeroState.die)
        {
            if (!isFinish && !isOver &&  isJumpEnable && CurState == HeroState.run)
            {
                CurState = HeroState.jump;
                moveDirection.y = speed;
                GameSoundMgr.Instance.PlayJumpSound();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~" + other.gameObject.tag);
        if (other.gameObject.CompareTag("Finish"))
        {
            Singleton<GameEvent>.Instance.finishRun();
        }
        else if (other.gameObject.CompareTag("die"))
        {
            HeroDieEvent();
        }
        else if (other.gameObject.CompareTag("monster"))
        {
            HeroDieEvent();
        }
        else if (other.gameObject.CompareTag("floor"))
        {
            Debug.Log("??????????????????movefloor");
            isInMoveFoor = true;
            moveFloor = other.transform.parent;
            // Parenting the hero to the platform's parent makes the hero ride along with the
            // moving floor.
            this.heroCtrller.transform.SetParent(moveFloor);
            enterPos = this.heroCtrller.transform.localPosition;
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("floor"))
        {
            isInMoveFoor = false;
            moveFloor = null;
            heroCtrller.transform.SetParent(null);
        }
    }

    void HeroDieEvent()
    {

        // In test mode, touching a hazard teleports the hero to safePos instead of killing it.
        if (isTest)
        {
            transform.position = safePos;
        }
        else
        {
            Singleton<GameEvent>.Instance.heroDie();
            // The controller is disabled so Update's Move calls and further collisions stop while
            // dead.
            heroCtrller.enabled = false;
            if (heroCtrller.GetComponent<BoxCollider>())
            {
                heroCtrller.GetComponent<BoxCollider>().enabled = false;
            }
            StartCoroutine("DieAni");
        }

    }

    IEnumerator DieAni()
    {
        yield return 1;
        DieEye();
        yield return new WaitForSeconds(0.3f);
        GameSoundMgr.instance.PlayDieSound();

        bool show = false;
        // Blinks five times at 0.1 seconds each. Since i = 4 is even, the loop ends with the image
        // hidden until Revive shows it again.
        for (int i = 0; i < 5; i++)
        {
            if (i % 2 == 1)
            {
                show = true;
            }
            else
            {
                show = false;
            }
            fm.GetComponent<Image>().enabled = show;
            yield return new WaitForSeconds(0.1f);
        }
    }
}
