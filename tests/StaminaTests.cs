using System;
using Xunit;

public class StaminaTests
{
    static Player PlayerWith(int tili, long lastChange = 0, long dailyCard = 0)
    {
        Sandbox.Enter();
        CSData data = new CSData();
        data.tiliCount = tili;
        data.lastTiliChangeTime = lastChange;
        data.dailyCardStartTime = dailyCard;
        data.Save();
        Sandbox.Start();
        return Player.main;
    }

    [Fact]
    public void CostTiliSpendsAPointAndStartsTheClockAtFull()
    {
        Player player = PlayerWith(5);
        long before = DateTime.Now.Ticks;
        Assert.True(player.CostTili());
        Assert.Equal(4, player.TiliCount);
        player.SaveData();
        long started = ((CSData)SaveLoad.LoadData(typeof(CSData))).lastTiliChangeTime;
        Assert.InRange(started, before, DateTime.Now.Ticks);
    }

    [Fact]
    public void CostTiliRefusesAtZeroAndIsFreeWhileTheDailyCardRuns()
    {
        Assert.False(PlayerWith(0).CostTili());

        Player carded = PlayerWith(0, 0, DateTime.Now.Ticks);
        Assert.True(carded.CostTili());
        Assert.Equal(0, carded.TiliCount);
    }

    [Fact]
    public void CheckAddGivesOnePointPerTenMinutesUpToFive()
    {
        Player player = PlayerWith(2, DateTime.Now.AddMinutes(-25).Ticks);
        player.CheckAdd();
        Assert.Equal(4, player.TiliCount);

        Player full = PlayerWith(3, DateTime.Now.AddMinutes(-60).Ticks);
        full.CheckAdd();
        Assert.Equal(5, full.TiliCount);
    }
}
