using System;
using System.IO;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SavedPlayerComesBackInANewPlayer()
    {
        Sandbox.Enter();
        Player saved = new Player();
        saved.LoadData();
        saved.Coin = 123;
        saved.TiliCount = 3;
        saved.UsedSkin = 4;
        saved.unlockedAlbum.Add(3);
        saved.ownedSkin.Add(4);
        saved.songPercent[2] = 0.75f;
        saved.SetDailyFreeTili();
        saved.SetDailyFreeCoin();
        saved.SaveData();

        Player loaded = new Player();
        loaded.LoadData();
        Assert.Equal(123, loaded.Coin);
        Assert.Equal(3, loaded.TiliCount);
        Assert.Equal(4, loaded.UsedSkin);
        Assert.Equal(new[] { 1, 2, 3 }, loaded.unlockedAlbum);
        Assert.Equal(new[] { 1, 4 }, loaded.ownedSkin);
        Assert.Equal(0.75f, loaded.songPercent[2]);
        Assert.Equal(saved.dailyFreeTiliStartTime, loaded.dailyFreeTiliStartTime);
        Assert.Equal(saved.dailyFreeCoinStartTime, loaded.dailyFreeCoinStartTime);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MissingOrDamagedSaveGivesAFreshPlayer(bool damaged)
    {
        Sandbox.Enter();
        if (damaged) File.WriteAllText("CSData.dat", "not a save file");

        Player player = new Player();
        player.LoadData();
        Assert.Equal(0, player.Coin);
        Assert.Equal(5, player.TiliCount);
        Assert.Equal(1, player.UsedSkin);
        Assert.Equal(new[] { 1, 2 }, player.unlockedAlbum);
        Assert.Equal(new[] { 1 }, player.ownedSkin);
        Assert.Empty(player.songPercent);
    }
}
