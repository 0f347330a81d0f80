using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimerTests
{
    [Fact]
    public void ADelayFiresOnceAfterItsTimeWithItsArgs()
    {
        Sandbox.Enter();
        List<object> got = new List<object>();
        TimerManager.AddDelayTimer("CoolButton_1", 1f, args => got.Add(args[0]), "button");
        Host.Run(0.9f);
        Assert.Empty(got);
        Host.Run(2f);
        Assert.Equal(new object[] { "button" }, got);
        Assert.False(TimerManager.IsHaveTimer("CoolButton_1"));
    }

    [Fact]
    public void ARepeatFiresEachIntervalUntilACallbackDestroysIt()
    {
        Sandbox.Enter();
        int calls = 0;
        TimerManager.AddTimerRepeat("TiliCardLeft", 1f, args => calls++);
        TimerManager.AddDelayTimer("close", 2.5f, args => TimerManager.Destroy("TiliCardLeft"));
        Host.Run(5f);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void ATimerAddedUnderAUsedNameReplacesTheOldOne()
    {
        Sandbox.Enter();
        int first = 0, second = 0;
        TimerManager.AddDelayTimer("DelayplayerBG", 1f, args => first++);
        TimerManager.AddDelayTimer("DelayplayerBG", 2f, args => second++);
        Host.Run(1.5f);
        Assert.Equal(0, first + second);
        Host.Run(1f);
        Assert.Equal((0, 1), (first, second));
    }

    [Fact]
    public void TimersRunWhileTimeScaleIsZero()
    {
        Sandbox.Enter();
        bool fired = false;
        Time.timeScale = 0;
        TimerManager.AddDelayTimer("waitMask", 0.5f, args => fired = true);
        Host.Run(0.6f);
        Time.timeScale = 1;
        Assert.True(fired);
    }
}
