using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RecordTests
{
    [Fact]
    public void RecordButtonRecordsLocksTenSecondsThenSavesAVideo()
    {
        Sandbox.Launch();
        RecCon rec = RecCon.instance;
        MicroPhoneInput1 mic = Camera.main.GetComponent<MicroPhoneInput1>();
        long before = DateTime.Now.Ticks;
        UserInput.Click(UserInput.Target("RecordBtn"));
        Host.Run(0.5f);
        Assert.True(Player.main.isRecording);
        Assert.False(mic.IsRecording);
        Assert.Equal("recPlaying", rec.recordState.sprite.name);
        Assert.InRange(long.Parse(Player.main.lastMovieImage), before, DateTime.Now.Ticks);
        Assert.True(File.Exists(Application.persistentDataPath + "/" + Player.main.lastMovieImage + ".png"));
        UserInput.Click(UserInput.Target("CameraBtn"));
        Assert.False(rec.phoneCamera.activeSelf);

        UserInput.Click(UserInput.Target("RecordBtn"));
        Host.Run(9);
        Assert.True(Player.main.isRecording);
        Host.Run(1);
        UserInput.Click(UserInput.Target("RecordBtn"));
        Host.Run(1);
        Assert.False(Player.main.isRecording);
        Assert.Equal("recPausing", rec.recordState.sprite.name);
        Assert.Single(ScreenRec.instance.ListLocalVideos());
        Assert.True(mic.IsRecording);
        UserInput.Click(UserInput.Target("CameraBtn"));
        Assert.False(rec.phoneCamera.activeSelf);
    }

    [Fact]
    public void GameoverAfterARecordingShowsShareAndAsksToWaitFourSeconds()
    {
        Sandbox.Launch();
        Player.main.isRecording = true;
        UIManager.CreatePanel<GameoverPanel>(true, true);
        Host.Run(0.2f);
        UserInput.Click(UserInput.Target("ShareVedio"));
        Host.Run(0.2f);
        Assert.Equal("视频合成中请稍后", UserInput.Target("SystemPromopt").FindChild<Text>("Context").text);
        Assert.False(Player.main.isRecording);
        UIManager.HidePanel(UIManager.GetPanelScript<SystemPromopt>());
        Host.Run(4);
        UserInput.Click(UserInput.Target("ShareVedio"));
        Host.Run(0.2f);
        Assert.Null(UIManager.GetPanelScript<SystemPromopt>());
    }

    static string Tone(float amplitude)
    {
        byte[] bytes = new byte[1470];
        for (int i = 0; i < bytes.Length / 2; i++)
        {
            BitConverter.GetBytes((short)(amplitude * 32767 * Math.Sin(2 * Math.PI * 440 * i / 44100))).CopyTo(bytes, i * 2);
        }
        return Convert.ToHexString(bytes);
    }

    static ScreenRec NewScreenRec()
    {
        Sandbox.Enter();
        return new GameObject("ScreenRec").AddComponent<ScreenRec>();
    }

    /// <summary>The volume after ten buffers, the first the recorder measures.</summary>
    static float VolumeOf(string hex)
    {
        ScreenRec rec = NewScreenRec();
        for (int i = 0; i < 9; i++) rec.GetAudioBuffer(hex);
        Assert.Equal(0f, rec.volume);
        rec.GetAudioBuffer(hex);
        return rec.volume;
    }

    [Fact]
    public void VolumeIsZeroForSilenceAndRisesTenDbTimesThreePointThreePerDoubling()
    {
        Assert.Equal(0f, VolumeOf(Tone(0)));
        float quiet = VolumeOf(Tone(0.25f));
        Assert.True(quiet > 0);
        Assert.Equal(quiet + 33f * (float)Math.Log10(2), VolumeOf(Tone(0.5f)), 1);
        Assert.Equal(VolumeOf(Tone(0.5f)), VolumeOf(Tone(0.5f).ToLowerInvariant()));
    }

    [Theory]
    [InlineData("7F80", new sbyte[] { 127, -128 }, new byte[] { 127, 128 })]
    [InlineData("7f80", new sbyte[] { 127, -128 }, new byte[] { 127, 128 })]
    [InlineData("00FF0", new sbyte[] { 0, -1 }, new byte[] { 0, 255 })]
    public void HexTextGivesTwoDigitsPerByte(string hex, sbyte[] signed, byte[] unsigned)
    {
        Assert.Equal(signed, HexByteConvert.HexStringToByteArray(hex));
        Assert.Equal(unsigned, HexByteConvert.convert(signed));
    }

    [Fact]
    public void AudioBufferReachesTheRecordingAndBadHexThrows()
    {
        ScreenRec rec = NewScreenRec();
        rec.StartRecoder();
        rec.GetAudioBuffer(Tone(0.5f));
        rec.StopRecoder();
        Assert.Contains("audio bytes: 1470", File.ReadAllText(rec.GetLastLocalVideoPath()));
        Assert.Throws<FormatException>(() => rec.GetAudioBuffer("ZZ"));
    }
}
