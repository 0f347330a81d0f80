using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SongTests
{
    [Fact]
    public void StaminaComesBackAfterTenMinutesAndCountsDownAfterAStart()
    {
        Sandbox.Enter();
        CSData data = new CSData();
        data.tiliCount = 4;
        data.lastTiliChangeTime = DateTime.Now.AddSeconds(-602).Ticks;
        data.Save();
        Sandbox.Start(6);
        Assert.Equal("5/5", Game.Text("TiliText"));
        Game.ToSongs();
        Game.Click("StartBtn");
        Assert.Equal("4/5", Game.Text("TiliText"));
        Host.Run(1);
        Assert.Matches("^(10:00|09:59)$", Game.Text("TiliRestoreCount"));
    }

    [Fact]
    public void ASongShowsItsStarsAndBestAndStartSpendsAPointSavesAndLoads()
    {
        Sandbox.Launch(6);
        Player.main.songPercent[2] = 0.873f;
        Game.ToSongs();
        Game.Drag("SongRoot", -170);
        Assert.Equal("难度\n★★☆", Game.Text("SelectedSongStar"));
        Assert.Equal("88%", Game.Text("SelectedSongPercent"));
        Assert.Equal("S1", SoundControl.Instance.GetMainClip().clip.name);
        Game.Click("StartBtn");
        Assert.Equal(4, Player.main.TiliCount);
        Assert.Equal(4, ((CSData)SaveLoad.LoadData(typeof(CSData))).tiliCount);
        Host.Run(1);
        Assert.Equal(UserInput.Target("StartBtn").transform.position, UserInput.Target("TiliAni").transform.position);
        Assert.True(UserInput.Target("StartImage").activeSelf);
        Host.Run(0.5f);
        Assert.False(UIManager.HasPanel<SongPanel>());
        Assert.True(UIManager.HasPanel<LoadingPanel>());
    }

    [Fact]
    public void WithTheDailyCardSongPanelCountsItDownAndStartIsFree()
    {
        Sandbox.Enter();
        CSData data = new CSData();
        data.dailyCardStartTime = DateTime.Now.AddHours(-1).Ticks;
        data.Save();
        Sandbox.Start(6);
        Game.ToSongs();
        Host.Run(1.1f);
        Assert.Matches("^22:59:5.$", Game.Text("TiliCardLeft"));
        Game.Click("StartBtn");
        Host.Run(0.5f);
        Assert.Equal(5, Player.main.TiliCount);
        Assert.True(UIManager.HasPanel<LoadingPanel>());
    }

    [Fact]
    public void ReopeningTheSongPanelListsEachSongOnce()
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        SongPanel songs = UIManager.GetPanelScript<SongPanel>();
        ViewContentHelper root = UserInput.Target("SongRoot").GetComponent<ViewContentHelper>();
        int rows = root.contants.Count, children = root.transform.childCount;
        songs.Close();
        songs.Open(1);
        Host.Run(0.2f);
        Assert.Equal(rows, root.contants.Count);
        Assert.Equal(children, root.transform.childCount);
    }

    [Theory]
    [InlineData(2, -340, 5, "该关卡暂未开放")]
    [InlineData(1, 0, 0, "体力不足是否购买体力？")]
    public void StartRefusesASongNotOpenAndAsksToBuyWithoutStamina(int album, float drag, int tili, string said)
    {
        Sandbox.Enter();
        CSData data = new CSData();
        data.tiliCount = tili;
        data.Save();
        Sandbox.Start(6);
        Game.ToSongs(album);
        if (drag != 0) Game.Drag("SongRoot", drag);
        Game.Click("StartBtn");
        Assert.Equal(said, Game.Text("Context"));
        Host.Run(2);
        Assert.Equal(tili, Player.main.TiliCount);
        Assert.False(UIManager.HasPanel<LoadingPanel>());
    }

    [Fact]
    public void WhatWasSavedAtAStartComesBackInANewStart()
    {
        Sandbox.Launch(6);
        Player.main.Coin = 9;
        Player.main.songPercent[1] = 0.5f;
        Player.main.unlockedAlbum.Add(3);
        Game.ToSongs();
        Game.Click("StartBtn");
        byte[] save = File.ReadAllBytes("CSData.dat");

        Sandbox.Enter();
        File.WriteAllBytes("CSData.dat", save);
        Sandbox.Start(6);
        Assert.Equal("9", Game.Text("CoinText"));
        Assert.Equal("4/5", Game.Text("TiliText"));
        Game.ToSongs(3);
        Assert.True(UIManager.HasPanel<SongPanel>());
        Game.Click("BackBtn");
        Game.Drag("AlbumRoot", 340);
        Game.Click("StartBtn");
        Assert.Equal("50%", Game.Text("SelectedSongPercent"));
    }
}
