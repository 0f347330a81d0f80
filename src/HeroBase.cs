/*
 * Base class for hero controllers. It holds inspector-tuned movement and jump settings and the
 * current state. The protected CurState setter does nothing when the state is unchanged. On a real
 * change it saves a safe position when leaving run or stand, and then calls the virtual
 * ChangeState hook.
 */
using UnityEngine;

public class HeroBase : MonoBehaviour {
    public enum HeroState
    {
        stand,
        run,
        jump,
        drop,
        die,
    }
    [Header("X轴移动速度 :")]
    public float moveSpeedX = 1.5f;
    [Header("Y轴下落速度限制 :")]
    public float moveSpeedY = -6;
    [Header("Y轴最小起跳速度限制 :")]
    public float moveMinSpeedY = 1;
    [Header("Y轴最大起跳速度限制 :")]
    public float moveMaxSpeedY = 3;
    [Header("单跳Y轴速度 :")]
    public float jumpSingleSpeedY = 11;
    [Header("连跳Y轴速度 :")]
    public float jumpCombSpeedY = 11;
    [Header("小跳Y轴速度 :")]
    public float jumpSmallSpeedY = 8;
    [Header("连跳次数限制 :")]
    public int jumpNumLimit = 2;
    [Header("重力指数 :")]
    public float gravity=2.5f;
    [Header("连跳是否翻滚 :")]
    public bool isJumpCombRoll = true;
    [Header("连跳是否翻滚 :")]
    public float hideTimeForDie = 0.3f;

    /// <summary>
    /// Jumps made so far; meant to be checked against jumpNumLimit by subclasses.
    /// </summary>
    protected int jumpCount = 0;

    [Header("英雄当前状态")]
    public HeroState curState;

    protected Vector3 safePos;
    protected HeroState CurState
    {
        get
        {
            return curState;
        }
        set
        {
            // Only real changes run; for example, a hero at (10, 0, 0) going from run to jump
            // saves safePos (9.2, 0.5, 0) before ChangeState(jump) is called.
            if(value != curState)
            {
                if (curState == HeroState.run || curState == HeroState.stand)
                {
                    safePos = transform.position + new Vector3(-0.8f, 0.5f);
                }
                curState = value;
                ChangeState(curState);
            }
        }
    }
    /// <summary>
    /// Empty hook that subclasses override; it receives the new state after curState is updated.
    /// </summary>
    virtual protected void ChangeState(HeroState curState)
    {

    }
}
