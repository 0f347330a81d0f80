using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreModeTests
{
    static TJShareSDK Sdk
    {
        get { return GameObject.Find("TJShareSDK").GetComponent<TJShareSDK>(); }
    }

    static string Text(string name)
    {
        return UserInput.Target(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Runs frames until done holds; the server answers in real time.
    /// </summary>
    static void Until(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done())
        {
            Assert.True(DateTime.Now < end);
            Host.Step();
            Thread.Sleep(1);
        }
    }

    /// <summary>
    /// A new run whose player the server knows under a new openId, with ScoreModePanel open.
    /// </summary>
    static ScoreModePanel SignedIn()
    {
        Sandbox.Launch(6);
        Player.main.openId = Guid.NewGuid().ToString("N");
        Player.main.userToken = "t";
        PartnerServer.Issue(Player.main.openId, "t");
        Sdk.RequestChance();
        Until(() => UIManager.HasPanel<ScoreModePanel>());
        return ScoreModePanel.instance;
    }

    [Fact]
    public void ShopOneSignsInPlaysAScoreModeSongAndUploadsTheResult()
    {
        Environment.SetEnvironmentVariable("PARTNER_APP_INSTALLED", "1");
        try
        {
            Sandbox.Launch(6);
            UserInput.Click(UserInput.Target("Shop (1)"));
            Until(() => UIManager.HasPanel<ScoreModePanel>() && Player.main.ChallengeTimes != null);
        }
        finally
        {
            Environment.SetEnvironmentVariable("PARTNER_APP_INSTALLED", null);
        }
        int played = Player.main.ChallengeTimes.playedCount;
        Assert.StartsWith("剩余挑战次数：" + Player.main.ChallengeTimes.remainTimes, Text("TimesText"));
        int[] songs = ScoreModePanel.instance.songs;
        Assert.Equal(Player.main.freesong, songs[3]);
        Assert.Equal(TemplateManager.GetTemplateData<SongInfoData>().GetTemplate(songs[1]).Name, Text("SongName1"));
        UserInput.Click(UserInput.Target("Song1"));
        Assert.Equal(songs[1], Player.main.ScoreSong);
        Assert.False(UIManager.HasPanel<MainPanel>());
        Until(() => UIManager.HasPanel<RevivePanel>());
        Assert.True(UserInput.Target("ScoreText").activeInHierarchy);
        Assert.Throws<InvalidOperationException>(() => UserInput.Target("CoinText"));
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<Unit>(), u => u.unitType == Unit.UnitType.score && u.gameObject.activeInHierarchy);
        UserInput.Click(UserInput.Target("Revive"));
        Until(() => UIManager.HasPanel<GameoverPanel>() && Text("Context").Contains("已经上传") && Player.main.ChallengeTimes.playedCount == played + 1);
        UserInput.Click(UserInput.Target("Menu"));
        Host.Step();
        Assert.True(UIManager.HasPanel<ScoreModePanel>() && UIManager.HasPanel<MainPanel>());
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(4)]
    public void RoundsKeepTheFreeSongAtThreeAndKeptSongsInPlaceWithoutRepeats(int count)
    {
        ScoreModePanel panel = SignedIn();
        int[] kept = Enumerable.Range(1, 9).Where(id => id != Player.main.freesong).Take(count).ToArray();
        panel.freeSongs.AddRange(kept);
        int[] places = { 0, 1, 2, 4 };
        for (int i = 0; i < 30; i++)
        {
            int[] round = Player.main.GetRandomScoreSong();
            Assert.Equal(Player.main.freesong, round[3]);
            Assert.Equal(5, round.Distinct().Count());
            Assert.All(round, id => Assert.InRange(id, 1, 10));
            for (int k = 0; k < kept.Length; k++) Assert.Equal(kept[k], round[places[k]]);
            panel.songs = round;
            int[] again = Player.main.GetRandomScoreSongExceptFree();
            Assert.Equal(5, again.Distinct().Count());
            Assert.Equal(round[3], again[3]);
            for (int k = 0; k < kept.Length; k++) Assert.Equal(kept[k], again[places[k]]);
        }
    }

    [Theory]
    [InlineData(false, 0)]
    [InlineData(true, 1)]
    public void BuyPaysFirstAndOnlyAPaidChanceReachesTheServer(bool paid, int bought)
    {
        SignedIn();
        TJSDK.TestAnswerPaid = paid;
        try
        {
            UserInput.Click(UserInput.Target("Buy"));
            Host.Step();
            Until(() => Player.main.ChallengeTimes.boughtCount == bought);
        }
        finally
        {
            TJSDK.TestAnswerPaid = false;
        }
        Assert.Equal(2 + bought, Player.main.ChallengeTimes.remainTimes);
        Assert.Equal(paid, Text("TimesText").Contains("已购买：1"));
        Assert.Equal(!paid, UIManager.HasPanel<SystemPromopt>());
    }

    [Fact]
    public void AnUnknownSignInGetsTheExpiredTipAndOkReturnsToMainPanel()
    {
        SignedIn();
        Player.main.userToken = "never issued";
        Sdk.RequestChance();
        Until(() => UIManager.HasPanel<SystemPromopt>());
        Assert.StartsWith("授权已过期", Text("Context"));
        UserInput.Click(UserInput.Target("Image (6)"));
        Assert.Null(Player.main.openId);
        Assert.False(UIManager.HasPanel<ScoreModePanel>());
        Host.Step();
        Assert.True(UIManager.HasPanel<MainPanel>());
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    public void GameoverShowsTheScoreModeNumbersAndTheFreeSongLosesItsBonus(int index)
    {
        SignedIn();
        int[] songs = ScoreModePanel.instance.songs;
        UserInput.Click(UserInput.Target("Song" + index));
        Until(() => UIManager.HasPanel<GamePanel>() && !UIManager.HasPanel<LoadingPanel>());
        Player.main.isPausing = true;
        UIManager.GetPanelGameObject<GamePanel>().FindChild<Slider>("ProgressSlider").value = 1;
        Player.main.isWin = true;
        UIManager.CreatePanel<GameoverPanel>(true, true);
        Until(() => UIManager.HasPanel<GameoverPanel>());
        int star = TemplateManager.GetTemplateData<SongInfoData>().GetTemplate(songs[index]).Star;
        int total = (int)((1 + 0.5f * star) * 100) + 40 + 20 * star;
        Assert.Equal(new[] { total - 40 - 20 * star, 0, 40 + 20 * star, total }, new[] { "DisScore", "ColScore", "PassScore", "TotleScore" }.Select(n => int.Parse(Text(n))));
        Assert.Equal((total - 200) / 10 + (index == 3 ? 0 : 2), int.Parse(Text("GetScore")));
        Assert.Equal(index == 3, Player.main.freesong == 0);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ANetworkFailureOfTheChanceQueryOrTheScoreUploadIsShown(bool upload)
    {
        SignedIn();
        string map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", PartnerServer.HostName + "=127.0.0.1:9");
        try
        {
            if (upload) Sdk.SendScore(); else Sdk.RequestChance();
            Until(() => UIManager.HasPanel<SystemPromopt>());
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", map);
        }
        Assert.Equal("网络连接失败", Text("Context"));
    }

    [Fact]
    public void CreatePostHttpResponse2ReachesTheServer()
    {
        Sandbox.Launch();
        string url = "http://" + PartnerServer.Start() + "/v3/games/user/queryRemainTimes.action";
        var parameters = new System.Collections.Generic.SortedDictionary<string, string> { { "body", "{}" } };
        System.Net.WebException e = Assert.Throws<System.Net.WebException>(() => Player.CreatePostHttpResponse2(url, parameters, "s"));
        Assert.Equal(System.Net.HttpStatusCode.NotFound, ((System.Net.HttpWebResponse)e.Response).StatusCode);
    }

    [Fact]
    public void CreateSignSignsTheSortedNonEmptyParametersWithTheKey()
    {
        Sandbox.Launch();
        var parameters = new System.Collections.Generic.SortedDictionary<string, string> { { "b", "2" }, { "a", "1" }, { "c", "" } };
        Assert.Equal(TJShareSDK.Md5("a=1&b=2&key=YOUR_SIGN_KEY", ""), Sdk.createSign(parameters));
        Environment.SetEnvironmentVariable("PARTNER_SIGN_KEY", "k");
        try
        {
            Assert.Equal(TJShareSDK.Md5("a=1&b=2&key=k", ""), Sdk.createSign(parameters));
        }
        finally
        {
            Environment.SetEnvironmentVariable("PARTNER_SIGN_KEY", null);
        }
    }

    [Fact]
    public void APaymentSlowerThanTheCountdownKeepsTheRevivePanelAndRevives()
    {
        SignedIn();
        UserInput.Click(UserInput.Target("Song1"));
        Until(() => UIManager.HasPanel<RevivePanel>());
        TJSDK pay = TJSdk.Tools.TJSingleton<TJSDK>.Instance;
        pay.enabled = false;
        TJSDK.TestAnswerPaid = true;
        try
        {
            UserInput.Click(UserInput.Target("Revive"));
        }
        finally
        {
            TJSDK.TestAnswerPaid = false;
        }
        Host.Run(6);
        Assert.True(UIManager.HasPanel<RevivePanel>() && !UIManager.HasPanel<GameoverPanel>());
        pay.enabled = true;
        Host.Run(0.2f);
        Assert.False(UIManager.HasPanel<RevivePanel>() || UIManager.HasPanel<GameoverPanel>());
        Assert.False(Player.main.isPausing);
    }
}
