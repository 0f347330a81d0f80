using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The user's way from MainPanel to a playing song, and the song's clock as the screen shows it.
/// </summary>
static class Game
{
    public static void Click(string name)
    {
        UserInput.Click(UserInput.Target(name));
        Host.Step();
    }

    public static string Text(string name)
    {
        return UserInput.Target(name).GetComponent<Text>().text;
    }

    public static void Drag(string name, float dx)
    {
        UserInput.Drag(UserInput.Target(name), new Vector2(dx, 0));
        Host.Run(0.5f);
    }

    /// <summary>
    /// Info, then the album dragged to the middle, then its Start.
    /// </summary>
    public static void ToSongs(int album = 1)
    {
        Click("Info");
        if (album > 1) Drag("AlbumRoot", -170 * (album - 1));
        Click("StartBtn");
    }

    /// <summary>
    /// SongPanel's Start, then the frames until the loaded song runs.
    /// </summary>
    public static void Start(bool click = true)
    {
        if (click) Click("StartBtn");
        for (int i = 0; i < 900 && (UIManager.GetPanelScript<GamePanel>() == null || Player.main.isPausing); i++) Host.Step();
        Host.Step();
    }

    public static float Clock
    {
        get { return float.Parse(Text("TimeText"), CultureInfo.InvariantCulture); }
    }

    /// <summary>
    /// Frames until the song's clock reaches t or the run stops.
    /// </summary>
    public static void RunTo(float t)
    {
        for (int i = 0; i < 3000 && !Player.main.isPausing && Clock < t; i++) Host.Step();
        Host.Run(0.1f);
    }

    /// <summary>
    /// W held from one song time to another: the runner flies over what lies between.
    /// </summary>
    public static void Fly(float from, float to)
    {
        RunTo(from);
        Input.SetKey(KeyCode.W, true);
        RunTo(to);
        Input.SetKey(KeyCode.W, false);
    }

    public static PlayerControl Runner
    {
        get { return UIManager.GetPanelScript<GamePanel>().GetComponentInChildren<PlayerControl>(true); }
    }
}

public class PlayTests
{
    [Fact]
    public void MapLyricsCoinsAndTheSavePointLeadToAWin()
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Click("StartBtn");
        Host.Run(4.2f);
        Assert.InRange(UIManager.GetPanelScript<LoadingPanel>().gameObject.FindChild<Slider>("ProgressSlider").value, 0.1f, 0.99f);
        Game.Start(false);
        Assert.Equal(6, Object.FindObjectOfType<Map>().units.Count);
        Assert.Equal("S1", SoundControl.Instance.GetMainClip().clip.name);
        Game.RunTo(2);
        Assert.Equal("Sing along the line", Game.Text("LrcText1"));
        Game.RunTo(5.5f);
        Assert.Equal("Lift me up with your voice", Game.Text("LrcText2"));
        Assert.InRange(UserInput.Target("ColorLrc1").GetComponent<RectTransform>().sizeDelta.x, 300, 500);
        Game.Fly(6.5f, 10);
        Game.RunTo(15);
        Assert.True(UIManager.GetPanelScript<GamePanel>().savedTime > 13);
        Game.Fly(16, 19);
        Game.Fly(25.5f, 28);
        Game.RunTo(40);
        Assert.True(Player.main.isWin);
        Assert.InRange(Player.main.Coin, 5, 10);
        Assert.Equal("完成度：100%", Game.Text("NormalProgress"));
        Assert.Equal(1f, Player.main.songPercent[1]);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AFallOpensTheResultBeforeTheSavePointAndAReviveAfterIt(bool pastSavePoint)
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Start();
        if (pastSavePoint) Game.Fly(6.5f, 10);
        Game.RunTo(40);
        Assert.InRange(Game.Clock, pastSavePoint ? 17.5f : 8.5f, pastSavePoint ? 18.5f : 9.5f);
        Assert.False(Game.Runner.gameObject.activeSelf);
        Assert.Equal(pastSavePoint, UIManager.HasPanel<RevivePanel>());
        Assert.Equal(!pastSavePoint, UIManager.HasPanel<GameoverPanel>());
    }

    [Fact]
    public void MicLoudnessLiftsTheRunnerAndSilenceLetsItLand()
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Start();
        Game.RunTo(2);
        RectTransform runner = (RectTransform)Game.Runner.transform;
        Microphone.Loudness = 0.5f;
        Host.Run(1.5f);
        Assert.Equal(PlayerControl.JumpState.largeJump, Game.Runner.currentJumpState);
        Assert.True(runner.anchoredPosition.y > 150);
        Microphone.Loudness = 0;
        Host.Run(1.5f);
        Assert.Equal(PlayerControl.JumpState.underGround, Game.Runner.currentJumpState);
        Assert.Equal(-170.5f, runner.anchoredPosition.y, 1);
    }

    [Fact]
    public void SlidersShiftTheJumpThresholdsAndTheSongVolume()
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Start();
        UserInput.Target("SoundSlider").GetComponent<Slider>().value = 0.25f;
        Assert.Equal(0.1f, SoundControl.Instance.GetMainClip().volume, 3);
        Slider mic = UserInput.Target("MicSlider").GetComponent<Slider>();
        mic.value = 1;
        Assert.Equal(1, Player.main.inputOffset);
        Game.RunTo(2);
        Microphone.Loudness = 0.21f;
        Host.Run(0.5f);
        Assert.Equal(PlayerControl.JumpState.smallJump, Game.Runner.currentJumpState);
        mic.value = 0;
        Host.Step();
        Microphone.Loudness = 0;
        Assert.Equal(PlayerControl.JumpState.largeJump, Game.Runner.currentJumpState);
    }

    [Fact]
    public void PauseHoldsTheSongAndMapContinueResumesAndSettleShowsTheResult()
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Start();
        Game.RunTo(3);
        Game.Click("PauseBtn");
        Map map = Object.FindObjectOfType<Map>();
        float clock = Game.Clock, dis = map.runDis;
        Host.Run(1);
        Assert.Equal(clock, Game.Clock);
        Assert.Equal(dis, map.runDis);
        Assert.False(SoundControl.Instance.GetMainClip().isPlaying);
        Assert.StartsWith("小提示", Game.Text("Context"));
        Game.Click("CommitBtn");
        Host.Run(0.5f);
        Assert.True(Game.Clock > clock && map.runDis > dis);
        Assert.True(SoundControl.Instance.GetMainClip().isPlaying);
        Game.Click("PauseBtn");
        Game.Click("CancelBtn");
        Assert.True(UIManager.HasPanel<GameoverPanel>());
    }

    [Fact]
    public void ShowAfterUnitsBringsBackWhatFollowsTheSavePointExceptTakenCoins()
    {
        Sandbox.Launch(6);
        Game.ToSongs();
        Game.Start();
        Map map = Object.FindObjectOfType<Map>();
        Unit[] part2 = map.units[1].GetComponentsInChildren<Unit>(true);
        Unit[] part3 = map.units[2].GetComponentsInChildren<Unit>(true);
        foreach (Unit u in part2.Concat(part3).Where(u => u.unitType == Unit.UnitType.coin || u.unitType == Unit.UnitType.score))
        {
            u.hasCollected = true;
            u.gameObject.SetActive(false);
        }
        Unit freeCoin = part2.First(u => u.unitType == Unit.UnitType.coin);
        freeCoin.hasCollected = false;
        map.units[0].gameObject.SetActive(false);
        map.units[2].gameObject.SetActive(true);

        map.ShowAfterUnits(1);
        Assert.False(map.units[0].gameObject.activeSelf);
        Assert.True(map.units[1].gameObject.activeSelf);
        Assert.True(freeCoin.gameObject.activeSelf);
        Assert.DoesNotContain(part2, u => u != freeCoin && u.hasCollected && u.gameObject.activeSelf);
        Assert.False(map.units[2].gameObject.activeSelf);
        Assert.All(part3.Where(u => u.hasCollected), u => Assert.Equal(u.unitType == Unit.UnitType.score, u.gameObject.activeSelf));
    }
}
