using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests
{
    static GamePanel DieAfterTheSavePoint()
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Start();
        Game.Fly(6.5f, 10);
        Game.RunTo(40);
        Host.Step();
        return UIManager.GetPanelScript<GamePanel>();
    }

    [Fact]
    public void ReviveCountsDownThenSpendsStaminaAndResumesFromTheSavePoint()
    {
        GamePanel game = DieAfterTheSavePoint();
        Assert.Equal("5", Game.Text("ReviveTime"));
        Host.Run(1.05f);
        Assert.Equal("4", Game.Text("ReviveTime"));
        Game.Click("Revive");
        Host.Run(0.1f);
        Assert.False(UIManager.HasPanel<RevivePanel>() || UIManager.HasPanel<GameoverPanel>());
        Assert.Equal(2, Player.main.TiliCount);
        Assert.InRange(Game.Clock, game.savedTime, game.savedTime + 0.2f);
        Assert.True(Game.Runner.gameObject.activeSelf && !Player.main.isPausing);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ReviveCancelledOrUnansweredOpensTheResult(bool cancel)
    {
        DieAfterTheSavePoint();
        if (cancel) Game.Click("CancelRevive");
        else Host.Run(5.1f);
        Host.Step();
        Assert.False(UIManager.HasPanel<RevivePanel>());
        Assert.True(UIManager.HasPanel<GameoverPanel>());
        Assert.Equal(4, Player.main.TiliCount);
    }

    [Fact]
    public void ResultSavesTheBestRestartCostsAPointAndMenuGoesBackToTheAlbums()
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Start();
        Game.RunTo(40);
        Host.Step();
        Assert.Equal("Morning Run", Game.Text("NormalTitle"));
        Assert.Equal("完成度：30%", Game.Text("NormalProgress"));
        float best = Player.main.songPercent[1];
        Assert.Equal(0.3f, best, 2);
        Game.Click("Restart");
        Assert.Equal(3, Player.main.TiliCount);
        Host.Run(1);
        Assert.InRange(Game.Clock, 0.5f, 1.5f);
        Assert.True(Game.Runner.gameObject.activeSelf);
        Game.Click("PauseBtn");
        Game.Click("CancelBtn");
        Assert.Equal(best, Player.main.songPercent[1]);
        Game.Click("Menu");
        Assert.True(UIManager.HasPanel<AlbumPanel>());
        Assert.False(UIManager.HasPanel<GamePanel>());
    }

    [Theory]
    [InlineData(1f, 10, true, 5, 12, 3)]
    [InlineData(1f, 10, true, 3, 10, 0)]
    [InlineData(0.5f, 5, false, 3, 0, 0)]
    [InlineData(0.4f, 10, true, 3, 1, 0)]
    public void GetGameScoreCountsProgressPickupsAndWinAndTheFreeSongGivesTwoLess(float progress, int pickups, bool win, int scoreSong, int expected, int freeAfter)
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Start();
        Player.main.isPausing = true;
        UserInput.Target("ProgressSlider").GetComponent<Slider>().value = progress;
        Player.main.Score = pickups;
        Player.main.isWin = win;
        Player.main.ScoreSong = scoreSong;
        Player.main.freesong = 3;
        UIManager.GetPanelScript<GamePanel>().GetGameScore();
        Assert.Equal(expected, Player.main.gameScore);
        Assert.Equal(freeAfter, Player.main.freesong);
    }

    [Theory]
    [InlineData(0.6f, 0.4f, 0.6f)]
    [InlineData(0.6f, 0.8f, 0.8f)]
    [InlineData(-1f, 0.4f, 0.4f)]
    public void SaveSongProgressKeepsTheBest(float stored, float now, float kept)
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Start();
        Player.main.isPausing = true;
        if (stored >= 0) Player.main.songPercent[1] = stored;
        UserInput.Target("ProgressSlider").GetComponent<Slider>().value = now;
        UIManager.GetPanelScript<GamePanel>().SaveSongProgress();
        Assert.Equal(kept, Player.main.songPercent[1]);
    }
}
