using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named timers. A timer added under a name already in use replaces the older one. They are
/// ticked by this component on a hidden object made on first use, in unscaled time: the timers
/// pace the interface (button cool-downs, countdown refreshes, the record mask), which must keep
/// going while a scene sets Time.timeScale to 0; the game's own pause is Player.isPausing.
/// </summary>
public class TimerManager : MonoBehaviour
{
    class Timer
    {
        public string name;
        public float interval;
        public float remaining;
        public bool repeat;
        public Action<object[]> callback;
        public object[] args;
    }

    static TimerManager ticker;
    static readonly Dictionary<string, Timer> timers = new Dictionary<string, Timer>();
    static readonly List<Timer> order = new List<Timer>();

    /// <summary>
    /// Calls callback once with args after seconds. The timer is gone before the call, so the
    /// callback may add a timer of the same name.
    /// </summary>
    public static void AddDelayTimer(string name, float seconds, Action<object[]> callback, params object[] args)
    {
        Add(name, seconds, false, callback, args);
    }

    /// <summary>
    /// Calls callback every seconds (with no args) until Destroy(name).
    /// </summary>
    public static void AddTimerRepeat(string name, float seconds, Action<object[]> callback)
    {
        Add(name, seconds, true, callback, new object[0]);
    }

    /// <summary>
    /// Removes the named timer; nothing happens if there is none.
    /// </summary>
    public static void Destroy(string name)
    {
        Timer timer;
        if (timers.TryGetValue(name, out timer))
        {
            timers.Remove(name);
            order.Remove(timer);
        }
    }

    public static bool IsHaveTimer(string name)
    {
        return timers.ContainsKey(name);
    }

    static void Add(string name, float seconds, bool repeat, Action<object[]> callback, object[] args)
    {
        Destroy(name);
        var timer = new Timer
        {
            name = name,
            interval = seconds,
            remaining = seconds,
            repeat = repeat,
            callback = callback,
            args = args ?? new object[0]
        };
        timers.Add(name, timer);
        order.Add(timer);
        if (ticker == null)
        {
            var go = new GameObject("[TimerManager]");
            DontDestroyOnLoad(go);
            ticker = go.AddComponent<TimerManager>();
        }
    }

    static bool IsCurrent(Timer timer)
    {
        Timer current;
        return timers.TryGetValue(timer.name, out current) && current == timer;
    }

    /// <summary>
    /// The timers live as long as the object that ticks them.
    /// </summary>
    void OnDestroy()
    {
        if (ReferenceEquals(ticker, this))
        {
            timers.Clear();
            order.Clear();
        }
    }

    /// <summary>
    /// Ticks the timers in the order they were added. A timer removed or replaced by an earlier
    /// callback in the same frame does not fire.
    /// </summary>
    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        Timer[] snapshot = order.ToArray();
        for (int i = 0; i < snapshot.Length; i++)
        {
            Timer timer = snapshot[i];
            if (!IsCurrent(timer))
            {
                continue;
            }
            timer.remaining -= dt;
            if (!timer.repeat)
            {
                if (timer.remaining <= 0)
                {
                    Destroy(timer.name);
                    timer.callback(timer.args);
                }
                continue;
            }
            // An interval of 0 or less fires every frame.
            if (timer.interval <= 0)
            {
                timer.callback(timer.args);
                continue;
            }
            // A repeat shorter than the frame fires once per interval that passed.
            while (timer.remaining <= 0 && IsCurrent(timer))
            {
                timer.remaining += timer.interval;
                timer.callback(timer.args);
            }
        }
    }
}
