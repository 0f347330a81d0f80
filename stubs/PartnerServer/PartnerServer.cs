// Stand-in for the partner app's game server (outside code, a web service): the user actions the game posts,
// on a small HTTP server on loopback, with each player's challenge counts kept in memory.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

/// <summary>
/// The partner game server. It answers POSTs to .../queryRemainTimes.action, commitScore.action,
/// buyCount.action and getInfo.action whose form field "params" is the request JSON (openId,
/// userToken, body), with {"code", "msg", "data"}. It knows only the sign-ins its sign-in service
/// issued since it started (Issue); any other answers code 100001. Each player gets 2 challenges
/// and may buy 3 more; a committed score takes one.
/// </summary>
public static class PartnerServer
{
    public const string HostName = "beta.game-service.example";
    public const int UnknownSignIn = 100001;
    public const int NoChallengeLeft = 100002;
    public const int NoPurchaseLeft = 100003;
    const int DailyTimes = 2;
    const int BuyLimit = 3;

    class Account
    {
        public string token;
        public int remain = DailyTimes, bought, played, score;
    }

    static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    static HttpListener listener;
    static string address;

    /// <summary>
    /// Starts the server on a free loopback port (once per process) and, unless UNITY_HOST_MAP
    /// already maps HostName, adds HostName=address to it. Returns the address (127.0.0.1:port).
    /// </summary>
    public static string Start()
    {
        lock (accounts)
        {
            if (listener != null) return address;
            while (listener == null)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                HttpListener l = new HttpListener();
                l.Prefixes.Add("http://" + address + "/");
                try { l.Start(); listener = l; }
                catch (HttpListenerException) { l.Close(); }
            }
            new Thread(Serve) { IsBackground = true }.Start();
        }
        string map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
        if (string.IsNullOrEmpty(map) || !map.Contains(HostName + "="))
        {
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", (string.IsNullOrEmpty(map) ? "" : map + ",") + HostName + "=" + address);
        }
        Console.WriteLine("Partner game server: listening on " + address);
        return address;
    }

    /// <summary>
    /// The sign-in service's side: openId has signed in and holds token (a new token replaces the old).
    /// </summary>
    public static void Issue(string openId, string token)
    {
        lock (accounts)
        {
            Account a;
            if (!accounts.TryGetValue(openId, out a)) accounts[openId] = a = new Account();
            a.token = token;
        }
    }

    static void Serve()
    {
        while (true)
        {
            HttpListenerContext c = listener.GetContext();
            try { Reply(c); }
            catch (Exception e) when (e is HttpListenerException || e is System.IO.IOException) { }
        }
    }

    static void Reply(HttpListenerContext c)
    {
        string action = c.Request.Url.AbsolutePath;
        action = action.Substring(action.LastIndexOf('/') + 1).Replace(".action", "");
        string body = new System.IO.StreamReader(c.Request.InputStream).ReadToEnd();
        string answer = null;
        foreach (string pair in body.Split('&'))
        {
            if (pair.StartsWith("params="))
            {
                answer = Answer(action, WebUtility.UrlDecode(pair.Substring(7)));
            }
        }
        c.Response.StatusCode = answer == null ? 404 : 200;
        byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
        c.Response.ContentType = "application/json; charset=utf-8";
        c.Response.OutputStream.Write(bytes, 0, bytes.Length);
        c.Response.Close();
    }

    /// <summary>
    /// The JSON answer to one action with this params JSON; null for an action the server lacks.
    /// </summary>
    public static string Answer(string action, string json)
    {
        if (action != "queryRemainTimes" && action != "commitScore" && action != "buyCount" && action != "getInfo") return null;
        JsonElement p, body;
        try { p = JsonDocument.Parse(json).RootElement; }
        catch (JsonException) { return Result(400, "参数错误", null); }
        string openId = Text(p, "openId");
        p.TryGetProperty("body", out body);
        lock (accounts)
        {
            Account a;
            if (openId == null || !accounts.TryGetValue(openId, out a) || a.token != Text(p, "userToken"))
            {
                Console.WriteLine("Partner game server: " + action + " from an unknown sign-in: " + UnknownSignIn);
                return Result(UnknownSignIn, "用户未授权或授权已过期", null);
            }
            int n = -1;
            if (action == "commitScore")
            {
                if (a.remain <= 0) return Result(NoChallengeLeft, "挑战次数已用完", null);
                n = Number(body, "score");
                a.remain--;
                a.played++;
                a.score += n;
            }
            if (action == "buyCount")
            {
                n = Number(body, "count");
                if (n < 1 || a.bought + n > BuyLimit) return Result(NoPurchaseLeft, "今日购买次数已达上限", null);
                a.remain += n;
                a.bought += n;
            }
            Console.WriteLine("Partner game server: " + action + (n >= 0 ? " " + n : "") + " for " + openId + ": remain " + a.remain + ", bought " + a.bought + ", played " + a.played + ", points " + a.score);
            if (action == "getInfo") return Result(0, "ok", "{\"isVIP\":false}");
            return Result(0, "ok", "{\"remainTimes\":" + a.remain + ",\"canBuyCount\":" + (BuyLimit - a.bought) + ",\"boughtCount\":" + a.bought + ",\"playedCount\":" + a.played + "}");
        }
    }

    static string Result(int code, string msg, string data)
    {
        return "{\"code\":" + code + ",\"msg\":\"" + msg + "\"" + (data == null ? "" : ",\"data\":" + data) + "}";
    }

    static string Text(JsonElement e, string name)
    {
        JsonElement v;
        return e.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
    }

    static int Number(JsonElement e, string name)
    {
        JsonElement v;
        return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0;
    }
}
