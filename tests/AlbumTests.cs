using UnityEngine;
using Xunit;

public class AlbumTests
{
    [Fact]
    public void TheCarouselSelectsByDragAndCoinsUnlockTheLockedAlbum()
    {
        Sandbox.Launch(6);
        Game.Click("Info");
        Game.Drag("AlbumRoot", -170);
        Assert.False(UserInput.Target("AlbumPanel").FindChild("CoinUnlockBtn").activeSelf);
        Game.Drag("AlbumRoot", -170);
        Assert.Equal("Morning Run完成80%(当前0%)\nNeon Road完成80%(当前0%)\n", Game.Text("UnLockBySongs"));
        Assert.Equal("5", Game.Text("UnLockCoin"));
        Game.Click("StartBtn");
        Assert.False(UIManager.HasPanel<SongPanel>());

        Game.Click("CoinUnlockBtn");
        Assert.Equal("金币不够是否充值？", Game.Text("Context"));
        Game.Click("CancelBtn");
        Player.main.Coin = 7;
        Game.Click("CoinUnlockBtn");
        Assert.Equal("是否花费5金币解锁Album 3?", Game.Text("Context"));
        Game.Click("CommitBtn");
        Host.Step();
        Assert.Equal(2, Player.main.Coin);
        Assert.Contains(3, Player.main.unlockedAlbum);
        Assert.Equal("Last Light", Game.Text("ScaleRoot"));
    }

    [Theory]
    [InlineData(0.9f, 0.9f, true)]
    [InlineData(0.8f, 0.9f, false)]
    [InlineData(0.9f, -1f, false)]
    public void CheckUnLockAlbumNeedsEverySongAboveItsShare(float song1, float song4, bool unlocked)
    {
        Sandbox.Launch(6);
        Player.main.songPercent[1] = song1;
        if (song4 >= 0) Player.main.songPercent[4] = song4;
        Player.main.CheckUnLockAlbum();
        Host.Step();
        Assert.Equal(unlocked, Player.main.unlockedAlbum.Contains(3));
        Assert.Equal(unlocked, UIManager.HasPanel<SystemPromopt>());
    }
}
