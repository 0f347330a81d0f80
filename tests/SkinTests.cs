using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkinTests
{
    static Transform OpenSkins(int used)
    {
        Sandbox.Launch(6);
        Player.main.UsedSkin = used;
        UIManager.CreatePanel("SkinPanel");
        Host.Run(0.5f);
        return UserInput.Target("LoopScroll1/Content").transform;
    }

    [Fact]
    public void UnLockSkinSpendsThePriceAndOwnsTheSkin()
    {
        Sandbox.Launch();
        Player.main.Coin = 500;
        Assert.True(Player.main.UnLockSkin(TemplateManager.GetTemplateData<SkinInfoData>().GetTemplate(3)));
        Assert.Equal(200, Player.main.Coin);
        Assert.Equal(new[] { 1, 3 }, Player.main.ownedSkin);
    }

    [Theory]
    [InlineData(0, null)]
    [InlineData(1, null)]
    [InlineData(2, "0")]
    [InlineData(18, "16")]
    [InlineData(19, null)]
    [InlineData(20, null)]
    public void TheTwentyOneCellsAreTwoEmptyAtEachEndAndTheSeventeenSkinsBetween(int index, string skin)
    {
        OpenSkins(1);
        GameObject cell = PoolManagerUtils.PopPrefab(PoolManagerUtils.PoolKey.SkinRoot);
        cell.name = "empty";
        UserInput.Target("LoopScroll1").GetComponent<LoopHorizontalScrollRect>().dataSource.ProvideData(cell.transform, index);
        Assert.Equal(skin ?? "empty", cell.name);
        Assert.Equal(skin != null, cell.FindChild("ScaleRoot").activeSelf);
        Assert.Equal(skin == "0", cell.FindChild("Sides").activeSelf);
        Assert.Equal(skin == "16", cell.FindChild("Lock").activeSelf);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(9)]
    [InlineData(17)]
    public void TheCarouselStartsCentredOnTheUsedSkin(int used)
    {
        Transform content = OpenSkins(used);
        Assert.Equal(5, content.childCount);
        Assert.Equal((used - 1).ToString(), content.GetChild(2).name);
        Assert.True(content.GetChild(2).gameObject.FindChild("Sides").activeSelf);
        Assert.Equal(UIManager.GetPanelScript<SkinPanel>().GetSkinName(used), UserInput.Target("SkinName").GetComponent<Text>().text);
    }
}
