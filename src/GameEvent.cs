using System;

/// <summary>
/// The run's events, shared by the hero, the cameras and the panels of the level and spring
/// scenes. It lives as Singleton&lt;GameEvent&gt;, so listeners remove themselves when disabled.
/// </summary>
public class GameEvent
{
    public event Action ReadyRun;
    public event Action StartRun;
    public event Action HeroDie;
    public event Action FinishRun;
    public event Action OverRun;
    public event Action ArriveEnd;
    public event Action Revive;

    /// <summary>
    /// Starts the run: listeners first get ReadyRun (stand at the start), then StartRun.
    /// </summary>
    public void startRun()
    {
        Raise(ReadyRun);
        Raise(StartRun);
    }

    public void heroDie()
    {
        Raise(HeroDie);
    }

    /// <summary>
    /// The hero reached the finish: listeners first get ArriveEnd, then FinishRun.
    /// </summary>
    public void finishRun()
    {
        Raise(ArriveEnd);
        Raise(FinishRun);
    }

    /// <summary>
    /// The run ends without a finish (the player gave up reviving).
    /// </summary>
    public void overRun()
    {
        Raise(OverRun);
    }

    public void revive()
    {
        Raise(Revive);
    }

    static void Raise(Action handlers)
    {
        if (handlers != null)
        {
            handlers();
        }
    }
}
