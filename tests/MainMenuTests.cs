using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    static void Click(string name)
    {
        UserInput.Click(UserInput.Target(name));
    }

    static string Text(string name)
    {
        return UserInput.Target(name).GetComponent<Text>().text;
    }

    [Fact]
    public void DrawerSoundRecordMicSupportShopAndBackWork()
    {
        Sandbox.Launch(6);
        Transform setting = UserInput.Target("Setting").transform;
        Click("SettingBtn");
        Host.Run(0.5f);
        Assert.Equal(UserInput.Target("SettingOpen").transform.position, setting.position);
        Click("SoundOn");
        Host.Step();
        Assert.Equal(1, Player.main.SoundOpen);
        Assert.True(SoundControl.Instance.GetMainClip() == null);
        Click("SoundOff");
        Assert.True(SoundControl.Instance.GetMainClip().isPlaying);
        Click("RecOff");
        Assert.True(Player.main.defaultRecord);
        Click("RecOn");
        Assert.False(Player.main.defaultRecord);
        UserInput.Target("MicSlider").GetComponent<Slider>().value = 0.8f;
        Assert.Equal(0.8, Player.main.inputOffset, 3);
        Click("CloseSetting");
        Host.Run(0.5f);
        Assert.Equal(UserInput.Target("SettingClose").transform.position, setting.position);

        Click("SupportBtn");
        GameObject support = UserInput.Target("Support");
        Click("CloseSupport");
        Assert.False(support.activeSelf);

        foreach (string shop in new[] { "AddTili", "AddCoin", "Shop" })
        {
            Click(shop);
            Assert.Equal("商城暂未开放", Text("Context"));
            Click("Image (6)");
            Host.Step();
            Assert.False(UIManager.HasPanel<SystemPromopt>());
        }

        Click("BackBtn");
        Assert.False(UIManager.HasPanel<MainPanel>());
        Assert.True(UIManager.HasPanel<StartPanel>());
        Host.Run(5.5f);
        Assert.True(UIManager.HasPanel<MainPanel>());
    }

    [Fact]
    public void StaminaIconsTextCountdownAndCoinsFollowThePlayer()
    {
        Sandbox.Launch(6);
        Player.main.CostTili();
        Player.main.CostTili();
        Assert.Equal("3/5", Text("TiliText"));
        Assert.Equal(3, UserInput.Target("TiliOwned").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Host.Run(1.1f);
        Assert.Matches("^(10:00|09:5.)后恢复$", Text("TiliRestoreCount"));
        Player.main.Coin = 120;
        Assert.Equal("120", Text("CoinText"));
    }

    [Fact]
    public void AReusedDialogShowsEachLayoutWholeAndRunsOnlyTheLastAction()
    {
        Sandbox.Launch(6);
        int first = 0, last = 0;
        SystemPromopt.ShowTip("提示", "a", () => first++);
        SystemPromopt dialog = UIManager.GetPanelScript<SystemPromopt>();
        dialog.Close();
        dialog.Open("提示", "b", null, null, "", "");
        Assert.True(dialog.gameObject.FindChild("Image (3)").activeSelf && dialog.gameObject.FindChild("Image (4)").activeSelf);
        dialog.Close();
        dialog.Open("提示", "c", (System.Action)(() => last++));
        UserInput.Click(dialog.gameObject.FindChild("Image (6)"));
        Assert.Equal((0, 1), (first, last));
        Assert.False(UIManager.HasPanel<SystemPromopt>());
    }
}
