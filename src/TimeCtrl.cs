using UnityEngine;

/// <summary>
/// Measures the run in the level scene: the running time, the progress towards the finish (level
/// mode) and the distance covered (endless mode). It runs from StartRun until the hero dies,
/// finishes or the run is over, and again after a revive.
/// </summary>
public class TimeCtrl : MonoBehaviour
{
    public static TimeCtrl instance;

    /// <summary>
    /// x the hero must reach for 100 percent; MapLoader sets it from the level's Finish.
    /// </summary>
    public float totalProgress;

    /// <summary>
    /// Seconds of running (scaled time, so a pause stops it).
    /// </summary>
    public float time;

    /// <summary>
    /// Furthest progress of the run in whole percent, 0 to 100.
    /// </summary>
    public float progress;

    /// <summary>
    /// Furthest distance of the run along x from where the hero started.
    /// </summary>
    public float distance;

    bool isRunning;
    float startX;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        Singleton<GameEvent>.Instance.ReadyRun += ReadyRun;
        Singleton<GameEvent>.Instance.StartRun += StartRun;
        Singleton<GameEvent>.Instance.HeroDie += StopRun;
        Singleton<GameEvent>.Instance.FinishRun += StopRun;
        Singleton<GameEvent>.Instance.OverRun += StopRun;
        Singleton<GameEvent>.Instance.Revive += StartRun;
    }

    void OnDisable()
    {
        Singleton<GameEvent>.Instance.ReadyRun -= ReadyRun;
        Singleton<GameEvent>.Instance.StartRun -= StartRun;
        Singleton<GameEvent>.Instance.HeroDie -= StopRun;
        Singleton<GameEvent>.Instance.FinishRun -= StopRun;
        Singleton<GameEvent>.Instance.OverRun -= StopRun;
        Singleton<GameEvent>.Instance.Revive -= StartRun;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Resets the measures and takes the hero's place as the start.
    /// </summary>
    void ReadyRun()
    {
        time = 0;
        progress = 0;
        distance = 0;
        Transform hero = Hero();
        startX = hero != null ? hero.position.x : 0;
    }

    void StartRun()
    {
        isRunning = true;
    }

    void StopRun()
    {
        Measure();
        isRunning = false;
    }

    void Update()
    {
        if (isRunning)
        {
            time += Time.deltaTime;
            Measure();
        }
    }

    /// <summary>
    /// Keeps the furthest progress and distance, so moving back to a revive point loses nothing.
    /// </summary>
    void Measure()
    {
        Transform hero = Hero();
        if (hero == null)
        {
            return;
        }
        float x = hero.position.x;
        if (totalProgress > 0)
        {
            progress = Mathf.Max(progress, Mathf.Floor(Mathf.Clamp01(x / totalProgress) * 100));
        }
        distance = Mathf.Max(distance, x - startX);
    }

    /// <summary>
    /// The hero of the level scene, or the player of the spring scene.
    /// </summary>
    public static Transform Hero()
    {
        if (HeroCtrl.instance != null)
        {
            return HeroCtrl.instance.transform;
        }
        if (SpringPlayer.instance != null)
        {
            return SpringPlayer.instance.transform;
        }
        return null;
    }
}
