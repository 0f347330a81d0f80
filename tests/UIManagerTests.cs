using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UIManagerTests
{
    static string Context()
    {
        return UIManager.GetPanelScript<SystemPromopt>().gameObject.FindChild<Text>("Context").text;
    }

    [Fact]
    public void ASecondCreateOfAPanelStillLoadingIsSwallowed()
    {
        Sandbox.Launch();
        var loading = (Dictionary<string, bool>)typeof(UIManager).GetField("loadingPanels", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        loading["SystemPromopt"] = true;
        SystemPromopt.ShowTip("提示", "second");
        Assert.False(UIManager.HasPanel<SystemPromopt>());
        loading.Remove("SystemPromopt");
        SystemPromopt.ShowTip("提示", "after the load");
        Assert.Equal("after the load", Context());
    }

    [Fact]
    public void CreatePanelOfTheShopShowsTheClosedShopTipInstead()
    {
        Sandbox.Launch();
        UIManager.CreatePanel<ShopPanel>(true, 1);
        Assert.Equal("商城暂未开放", Context());
        Assert.False(UIManager.HasPanel<ShopPanel>());
        Assert.Null(Object.FindObjectOfType<ShopPanel>());
    }

    static int Order<T>() where T : PanelLogic
    {
        Canvas canvas = UIManager.GetPanelScript<T>().GetComponent<Canvas>();
        Assert.True(canvas.overrideSorting);
        return canvas.sortingOrder;
    }

    [Fact]
    public void LayersGiveTheCanvasSortingOrder()
    {
        Sandbox.Launch();
        UIManager.CreatePanel<MainPanel>();
        SystemPromopt.ShowTip("提示", "tip");
        Assert.Equal((int)UILayer.None, Order<StartPanel>());
        Assert.Equal((int)UILayer.Bottom, Order<MainPanel>());
        Assert.Equal((int)UILayer.System, Order<SystemPromopt>());
        Assert.Equal("Image (6)", UserInput.Target("Image (6)").name);
    }

    [Fact]
    public void ACreatedPanelIsNeverLoadedTwice()
    {
        Sandbox.Launch();
        SystemPromopt.ShowTip("提示", "first");
        SystemPromopt tip = UIManager.GetPanelScript<SystemPromopt>();
        UIManager.CreatePanel<SystemPromopt>(false);
        Assert.Same(tip, UIManager.GetPanelScript<SystemPromopt>());
        tip.bDestoryOnHide = false;
        tip.HideSelf();
        Assert.False(tip.gameObject.activeSelf);
        SystemPromopt.ShowTip("提示", "again");
        Assert.Same(tip, UIManager.GetPanelScript<SystemPromopt>());
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal("again", Context());
    }

    [Fact]
    public void ThePresentLayerIsTheHighestShowingPanelsLayer()
    {
        Sandbox.Launch();
        SystemPromopt.ShowTip("提示", "tip");
        UIManager.CreatePanel<MainPanel>();
        Assert.Equal(UILayer.System, UIManager.GetPresentLayer());
        UIManager.ClearAllPanel();
        Assert.Equal(UILayer.None, UIManager.GetPresentLayer());
    }
}
