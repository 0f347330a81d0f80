using UnityEngine;

/// <summary>
/// The player of the spring scene, run by the voice as HeroCtrl is at its default sensitivity:
/// from volume 5 it runs, faster up to 50; from 15 it jumps. It starts the run and raises the
/// finish and the death that GamePanelMgr's result panel and TimeCtrl wait for.
/// </summary>
public class SpringPlayer : HeroBase
{
    public static SpringPlayer instance;

    CharacterController ctrl;
    Vector3 move;
    bool running;

    void Awake()
    {
        instance = this;
        ctrl = GetComponent<CharacterController>();
    }

    void OnEnable()
    {
        Singleton<GameEvent>.Instance.ReadyRun += Stand;
        Singleton<GameEvent>.Instance.StartRun += Run;
        Singleton<GameEvent>.Instance.HeroDie += Die;
        Singleton<GameEvent>.Instance.FinishRun += Finish;
        Singleton<GameEvent>.Instance.Revive += Run;
    }

    void OnDisable()
    {
        Singleton<GameEvent>.Instance.ReadyRun -= Stand;
        Singleton<GameEvent>.Instance.StartRun -= Run;
        Singleton<GameEvent>.Instance.HeroDie -= Die;
        Singleton<GameEvent>.Instance.FinishRun -= Finish;
        Singleton<GameEvent>.Instance.Revive -= Run;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void Start()
    {
        Singleton<GameEvent>.Instance.startRun();
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        if (!MicroPhoneInput.getInstance().IsRecording)
        {
            MicroPhoneInput.getInstance().StartRecord();
        }
        float volume = MicroPhoneInput.getInstance().Volume;
        move.x = volume < 5 ? 0 : Mathf.Lerp(0.9f, 3.4f, (volume - 5) / 45);
        if (volume > 15 && CurState != HeroState.jump && CurState != HeroState.drop)
        {
            move.y = Mathf.Lerp(moveMinSpeedY, moveMaxSpeedY, (volume - 15) / 85);
        }
        move.y = Mathf.Max(move.y - gravity * Time.deltaTime, moveSpeedY);
        ctrl.Move(move * Time.deltaTime);
        if (ctrl.isGrounded)
        {
            move.y = 0;
            CurState = move.x > 0.05f ? HeroState.run : HeroState.stand;
        }
        else
        {
            CurState = move.y > 0 ? HeroState.jump : HeroState.drop;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!running)
        {
            return;
        }
        if (other.gameObject.CompareTag("Finish"))
        {
            Singleton<GameEvent>.Instance.finishRun();
        }
        else if (other.gameObject.CompareTag("die") || other.gameObject.CompareTag("monster"))
        {
            Singleton<GameEvent>.Instance.heroDie();
        }
    }

    void Stand()
    {
        CurState = HeroState.stand;
    }

    void Run()
    {
        running = true;
        move = Vector3.zero;
        CurState = HeroState.run;
    }

    void Finish()
    {
        running = false;
        CurState = HeroState.stand;
    }

    void Die()
    {
        running = false;
        CurState = HeroState.die;
    }
}
