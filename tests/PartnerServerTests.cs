using System;
using LitJson;
using Xunit;

public class PartnerServerTests
{
    static JsonResult Post(string action, string openId, string token, string body = "{}")
    {
        string json = "{\"openId\":\"" + openId + "\",\"userToken\":\"" + token + "\",\"body\":" + body + "}";
        return JsonMapper.ToObject<JsonResult>(PartnerServer.Answer(action, json));
    }

    [Fact]
    public void EachPlayerHasTwoChancesACommitTakesOneAndThreeMayBeBought()
    {
        string me = Guid.NewGuid().ToString("N"), other = Guid.NewGuid().ToString("N");
        PartnerServer.Issue(me, "t");
        PartnerServer.Issue(other, "u");
        Assert.Equal(2, Post("queryRemainTimes", me, "t").data.remainTimes);
        Post("commitScore", me, "t", "{\"score\":7}");
        JsonTimes t = Post("commitScore", me, "t", "{\"score\":3}").data;
        Assert.Equal(new[] { 0, 2, 3 }, new[] { t.remainTimes, t.playedCount, t.canBuyCount });
        Assert.Equal(PartnerServer.NoChallengeLeft, Post("commitScore", me, "t", "{\"score\":1}").code);
        t = Post("buyCount", me, "t", "{\"count\":3}").data;
        Assert.Equal(new[] { 3, 3, 0 }, new[] { t.remainTimes, t.boughtCount, t.canBuyCount });
        Assert.Equal(PartnerServer.NoPurchaseLeft, Post("buyCount", me, "t", "{\"count\":1}").code);
        Assert.Equal(2, Post("queryRemainTimes", other, "u").data.remainTimes);
    }

    [Theory]
    [InlineData("queryRemainTimes", "old")]
    [InlineData("commitScore", "never issued")]
    [InlineData("getInfo", "old")]
    public void ASignInTheServerDidNotIssueAnswers100001(string action, string token)
    {
        string me = Guid.NewGuid().ToString("N");
        PartnerServer.Issue(me, "old");
        PartnerServer.Issue(me, "new");
        Assert.Equal(100001, Post(action, me, token).code);
        Assert.Equal(0, Post(action, me, "new").code);
    }
}
