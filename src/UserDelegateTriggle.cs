using System;
using System.Collections.Generic;

/// <summary>
/// A trigger: a list of calls that ExecuteCalls runs in the order they were appended. It is what
/// fires a UserDelegateFun (src/UserDelegate.cs), which is handed the trigger that fired it.
/// </summary>
public class UserDelegateTriggle
{
    readonly List<Action<object[]>> calls = new List<Action<object[]>>();

    /// <summary>
    /// Adds a call; a call already in the list is not added twice.
    /// </summary>
    public void AppendCalls(Action<object[]> call)
    {
        if (call != null && !calls.Contains(call))
        {
            calls.Add(call);
        }
    }

    public void RemoveCalls(Action<object[]> call)
    {
        calls.Remove(call);
    }

    /// <summary>
    /// Runs every call with args (empty, not null, when none are given). A call appended while
    /// running waits for the next time; a call removed while running is skipped.
    /// </summary>
    public void ExecuteCalls(params object[] args)
    {
        if (args == null)
        {
            args = new object[0];
        }
        Action<object[]>[] running = calls.ToArray();
        for (int i = 0; i < running.Length; i++)
        {
            if (calls.Contains(running[i]))
            {
                running[i](args);
            }
        }
    }
}

/// <summary>
/// The trigger the game declares its events with (Player, Map, the loop scroll's selection).
/// </summary>
public class UserDelegate : UserDelegateTriggle
{
}
