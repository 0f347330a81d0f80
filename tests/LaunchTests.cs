using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void StartPanelFillsItsBarInFiveSecondsThenMainPanelOpensWithBgm1()
    {
        Sandbox.Launch(4.8f);
        Slider bar = UserInput.Target("ProgressSlider").GetComponent<Slider>();
        Assert.InRange(bar.value, 0.5f, 0.9999f);
        Host.Run(0.25f);
        Assert.Equal(1f, bar.value);
        Assert.False(UIManager.HasPanel<MainPanel>());
        Host.Run(0.5f);
        Assert.False(UIManager.HasPanel<StartPanel>());
        Assert.Equal("5/5", UserInput.Target("TiliText").GetComponent<Text>().text);
        Assert.Equal("0", UserInput.Target("CoinText").GetComponent<Text>().text);
        AudioSource bgm = SoundControl.Instance.GetMainClip();
        Assert.Equal("BGM1", bgm.clip.name);
        Assert.True(bgm.isPlaying);
    }
}
