using UnityEngine;

/// <summary>
/// The player of the spring scene. Its state follows the run's events, so the panels can ask
/// whether it is dead.
/// </summary>
public class SpringPlayer : HeroBase
{
    public static SpringPlayer instance;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        Singleton<GameEvent>.Instance.ReadyRun += Stand;
        Singleton<GameEvent>.Instance.StartRun += Run;
        Singleton<GameEvent>.Instance.HeroDie += Die;
        Singleton<GameEvent>.Instance.Revive += Stand;
    }

    void OnDisable()
    {
        Singleton<GameEvent>.Instance.ReadyRun -= Stand;
        Singleton<GameEvent>.Instance.StartRun -= Run;
        Singleton<GameEvent>.Instance.HeroDie -= Die;
        Singleton<GameEvent>.Instance.Revive -= Stand;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void Stand()
    {
        CurState = HeroState.stand;
    }

    void Run()
    {
        CurState = HeroState.run;
    }

    void Die()
    {
        CurState = HeroState.die;
    }
}
