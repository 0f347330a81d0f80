using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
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
    public void ShopOpenedByNameLeadsToSkinsAndAvatarsAreSaved()
    {
        Sandbox.Launch(6);
        UIManager.CreatePanel("ShopPanel");
        Click("SongBtn1");
        Host.Run(0.6f);
        Assert.Equal(UserInput.Target("SongRootOpen").transform.position, UserInput.Target("SongRoot").transform.position);
        Click("CoinFree");
        Assert.Equal("暂无广告", Text("Context"));
        Click("Image (6)");
        Player.main.Coin = 150;
        Assert.Equal("150", Text("ShopPanel/CoinText"));

        Click("SkinBtn1");
        Host.Run(0.5f);
        Assert.False(UIManager.HasPanel<ShopPanel>());
        Assert.Equal("经典皮肤", Text("SkinName"));
        UserInput.Drag(UserInput.Target("LoopScroll1"), new Vector2(-200, 0));
        Host.Run(0.5f);
        Assert.Equal("都市达人", Text("SkinName"));
        Assert.Equal("<color=red>200</color>", Text("UnlockCoin"));
        Player.main.Coin = 250;
        Click("UnLock");
        Click("CommitBtn");
        Assert.Equal(50, Player.main.Coin);
        Click("Use");
        Assert.Equal(2, Player.main.UsedSkin);
        Click("BackBtn");
        Host.Step();
        Assert.False(UIManager.HasPanel<SkinPanel>());

        PlayerPrefs.SetInt("Head2", 2);
        UIManager.CreatePanel("HeadPhotoPanel");
        Assert.Equal(3, UserInput.Target("HeadPhotoRoot").GetComponentsInChildren<HeadPhoto>().Length);
        Click("HeadPhotoPanel/BackBtn");
        Assert.False(UIManager.HasPanel("HeadPhotoPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("Head1", -1));
        Assert.Equal(2, PlayerPrefs.GetInt("Head2"));
    }

    [Fact]
    public void AFirstLaunchUsesTheFirstAvatarAndShowsItOnTheMainMenu()
    {
        Sandbox.Launch(6);
        UIManager.CreatePanel("HeadPhotoPanel");
        Assert.Equal("Head1", Player.main.UsedHeadPhoto.name);
        Assert.Equal("Head1", UserInput.Target("SkinBtn").GetComponent<Image>().sprite.name);
        Click("HeadPhotoPanel/BackBtn");
        Assert.Equal(new[] { 0, 2, 2 }, new[] { "Head1", "Head2", "Head3" }.Select(k => PlayerPrefs.GetInt(k, -1)));
    }

    [Theory]
    [InlineData("Tili1", false, 5, 0)]
    [InlineData("Tili1", true, 10, 0)]
    [InlineData("Tili3", true, 5, 0)]
    [InlineData("Coin1", false, 5, 0)]
    [InlineData("Coin1", true, 5, 350)]
    public void BuyingGivesOnlyWhatThePayServiceAnswersPaid(string button, bool paid, int tili, int coin)
    {
        Sandbox.Launch(6);
        UIManager.CreatePanel("ShopPanel");
        TJSDK.TestAnswerPaid = paid;
        try
        {
            Click(button);
        }
        finally
        {
            TJSDK.TestAnswerPaid = false;
        }
        Host.Step();
        GameObject shop = UIManager.GetPanelGameObject<ShopPanel>();
        Assert.Equal(tili, Player.main.TiliCount);
        Assert.Equal(coin, Player.main.Coin);
        Assert.Equal(button == "Tili3" && paid, Player.main.TiliFree());
        Assert.Equal(button == "Tili3" && paid, shop.FindChild("TiliCard").activeSelf);
        Assert.Equal(tili + "/5", shop.FindChild<Text>("TiliText").text);
        Assert.Equal(coin.ToString(), shop.FindChild<Text>("CoinText").text);
    }
}
