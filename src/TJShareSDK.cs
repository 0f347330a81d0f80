/*
 * Calls a game service with the logged-in user's credentials. OnLoginResult stores openId and
 * userToken, then fetches remaining play counts and VIP status; SendScore and BuyChance post a
 * score or a purchase. Each request builds a SortedDictionary of common fields, signs it with
 * createSign and starts a coroutine that posts them as a JSON "params" form field, with the
 * signature also in an Encrypt-Sign header. Replies are parsed with LitJson: code 0 updates
 * Player.main, other codes go through Checkshouquan, and network errors show a tip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cn.sharerec;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using LitJson;
using UnityEngine.UI;

/// <summary>
/// Reply shape for the remaining-times, score and purchase requests; callers read data only when
/// code is 0.
/// </summary>
public class JsonResult
{
    public int code;
    public string msg;
    public JsonTimes data;
}
/// <summary>
/// Copied whole into Player.main.ChallengeTimes on a successful remaining-times or purchase reply.
/// </summary>
public class JsonTimes
{
    public int remainTimes;
    public int canBuyCount;
    public int boughtCount;
    public int playedCount;
}
/// <summary>
/// Reply for the user-info request; data.isVIP becomes Player.main.IsVip.
/// </summary>
public class JsonVip
{
    public int code;
    public string msg;
    public JsonBoolean data;
}

public class JsonBoolean{
    public bool isVIP;
}



public class TJShareSDK : MonoBehaviour
{


    /// <summary>
    /// Works only in an Android player, because it goes through AndroidJavaClass; all six strings
    /// are passed in order to the Java showShare method.
    /// </summary>
    public static void Share(string title, string titleUrl, string text, string imagePath, string url, string filePath)
    {

        AndroidJavaClass sdk = new AndroidJavaClass("com.tj.sdk.TJShareSDK");
        sdk.CallStatic("showShare", title, titleUrl, text, imagePath, url, filePath);

    }

    /// <summary>
    /// Only logs the result, like shareComplete and shareCancel.
    /// </summary>
    public void shareError(string result)
    {
        Debug.Log(result);
    }

    public void shareComplete(string result)
    {
        Debug.Log(result);
    }
    public void shareCancel(string result)
    {
        Debug.Log(result);
    }



    /// <summary>
    /// args must be "openId;userToken". Fewer than two parts throws on datas[1], and extra parts
    /// are ignored. Both values are stored first because the two requests read them from
    /// Player.main.
    /// </summary>
    public void OnLoginResult(string args){
        print("login result received");
        string[] datas = args.Split (';');

        Player.main.openId = datas [0];
        Player.main.userToken = datas [1];
        LogHelper.instance.ShowLog(UtilTools.StringBuilder("openId:", datas [0]));
        RequestChance();
        GetUserInfo();

    }

    public void RequestChance()
    {

       
        SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();

        string requstid = Guid.NewGuid().ToString();
        TimeSpan timestanp = new TimeSpan(DateTime.Now.Ticks);
        parameters.Add("clientType", "4");
        parameters.Add("apiVer", "1.0");
        // The timestamp is whole seconds since the Unix epoch as seen in local time, truncated by
        // the long cast. It is kept as a string so the signed and sent values match.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        parameters.Add("timestamp", ((long)(System.DateTime.Now - startTime).TotalSeconds).ToString());
        parameters.Add("appId", Player.main.appId);
        parameters.Add("openId", Player.main.openId);
        parameters.Add("userToken", Player.main.userToken);

        // An empty body is signed as the text {}, and the coroutine sends it as an empty JSON
        // object.
        parameters.Add("body", "{}");

        // The signature covers every field added so far; sign is added afterwards so the coroutine
        // can copy it into the JSON.
        string sign = createSign(parameters);

        parameters.Add("sign", sign);

        StartCoroutine(CreatePostHttpRequestChance(parameters, sign));

    }

    public void GetUserInfo()
    {
        SortedDictionary<string, string> parameters = new SortedDictionary<string, string>();



        parameters.Add("clientType", "4");
        parameters.Add("apiVer", "1.0");
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        parameters.Add("timestamp", ((long)(System.DateTime.Now - startTime).TotalSeconds).ToString());
        parameters.Add("appId", Player.main.appId);
        parameters.Add("openId", Player.main.openId);
        parameters.Add("userToken", Player.main.userToken);
        parameters.Add("body", "{}");

        string sign = createSign(parameters);

        parameters.Add("sign", sign);

        StartCoroutine(CreatePostHttpGetUserInfo(parameters, sign));
    }

    IEnumerator CreatePostHttpGetUserInfo(SortedDictionary<string, string> parameters, string sign)
    {
        WWWForm form = new WWWForm();
        JsonData _data = new JsonData();

        _data["clientType"] = 4;
        _data["apiVer"] = parameters["apiVer"];
        _data["timestamp"] = parameters["timestamp"];
        _data["appId"] = parameters["appId"];
        _data["openId"] = parameters["openId"];
        _data["userToken"] = parameters["userToken"];
        _data["sign"] = parameters["sign"];
        // body is set to null, and every null in the serialized text is replaced with {}, so the
        // server receives an empty object matching the signed value. clientType is sent as the
        // number 4 although it was signed as the text "4".
        _data["body"] = null;

        form.AddField("params", _data.ToJson().Replace("null", "{}"));

        Dictionary<string, string> _header = new Dictionary<string, string>();
        // A form-encoded post carries the JSON in one field, with the signature repeated in the
        // Encrypt-Sign header.
        _header["Content-Type"] = "application/x-www-form-urlencoded";
        _header["Encrypt-Sign"] = sign;
        byte[] rawData = System.Text.Encoding.Default.GetBytes(_data.ToJson().Replace("null", "{}"));
        string _url = UtilTools.StringBuilder("https://beta.game-service.example:443/v3/games/user/getInfo.action");
        WWW _www = new WWW(_url, form.data, _header);

        yield return _www;
        print("www.bytes:" + _www.bytes);
        print("www.url:" + _www.url);
        print("www.error:" + _www.error);
        print("www.text:" + _www.text);
        // Any transport error shows a network-failure tip and ends the request without touching
        // Player.main.
        if (!string.IsNullOrEmpty(_www.error))
        {
            SystemPromopt.ShowTip("提示", "网络连接失败", null);
            yield break;
        }

        JsonVip resultData = JsonMapper.ToObject<JsonVip>(_www.text);
        // On code 0 only the VIP flag changes. Otherwise Checkshouquan may show its own prompt and
        // return false, in which case the server message is not shown.
        if (resultData.code == 0) {
            print("resultData.code" + resultData.code);
            print("resultData.msg" + resultData.msg);
            print("resultData.data" + resultData.data);
            JsonBoolean jb = resultData.data;
            Player.main.IsVip = jb.isVIP;
        }else
        {
            if (!Checkshouquan(resultData.code))
            {
                yield break;
            }
            SystemPromopt.ShowTip("提示", resultData.msg, null);
        }

      

    }

    /// <summary>
    /// Same envelope as the user-info request; on success the remaining counts replace
    /// Player.main.ChallengeTimes.
    /// </summary>
    IEnumerator CreatePostHttpRequestChance(SortedDictionary<string, string> parameters, string sign)
    {

        String url = "https://beta.game-service.example:443/v3/games/user/queryRemainTimes.action";

        WWWForm form = new WWWForm();

        JsonData _data = new JsonData();

        _data["clientType"] = 4;
        _data["apiVer"] = parameters["apiVer"];
        _data["timestamp"] = parameters["timestamp"];
        _data["appId"] = parameters["appId"];
        _data["openId"] = parameters["openId"];
        _data["userToken"] = parameters["userToken"];
        _data["sign"] = parameters["sign"];
        _data["body"] = null;

        form.AddField("params", _data.ToJson().Replace("null", "{}"));

        Dictionary<string, string> _header = new Dictionary<string, string>();
        _header["Content-Type"] = "application/x-www-form-urlencoded";
        _header["Encrypt-Sign"] = sign;
        byte[] rawData = System.Text.Encoding.Default.GetBytes(_data.ToJson().Replace("null"
                , "{}"));

        string _url = UtilTools.StringBuilder(url);
       
        WWW _www = new WWW(_url, form.data, _header);

        yield return _www;
        if (!string.IsNullOrEmpty(_www.error))
        {
            SystemPromopt.ShowTip("提示", "网络连接失败", null);
            yield break;
        }

        JsonResult resultData = JsonMapper.ToObject<JsonResult>(_www.text);
        if (resultData.code == 0)
        {
            JsonTimes jt = resultData.data;
            Player.main.ChallengeTimes = jt;



            // Opens the score-mode screen only when neither it nor the game screen exists, so a
            // refresh during play or on that screen does not stack panels.
            if (!UIManager.HasPanel<ScoreModePanel>()&&!UIManager.HasPanel<GamePanel>())
            {
                print("返回积分模式主界面tjsharesdk");
                UIManager.CreatePanel<ScoreModePanel>();
            }

        }
        else
        {
            if (!Checkshouquan(resultData.code))
            {
                yield break;
            }
            SystemPromopt.ShowTip("提示", resultData.msg, null);
        }

        
    }
    /// <summary>
    /// Lower-case hex digits indexed 0 to 15, used by byteToHexString.
    /// </summary>
    static string[] hexDigits = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "a",
			"b", "c", "d", "e", "f" };

    private static string byteArrayToHexString(byte[] b)
    {
        StringBuilder resultSb = new StringBuilder();
        for (int i = 0; i < b.Length; i++)
        {
            resultSb.Append(byteToHexString(b[i]));
        }
        return resultSb.ToString();
    }
    private static string byteToHexString(byte b)
    {
        int n = b;
        if (n < 0)
            n += 256;
        // Splits a byte into high and low nibbles: 175 gives 10 and 15, so "af".
        int d1 = n / 16;
        int d2 = n % 16;
        return hexDigits[d1] + hexDigits[d2];
    }
    /// <summary>
    /// Hashes the UTF-8 bytes of txt and returns 32 upper-case hex characters. BitConverter writes
    /// dash-separated pairs such as "AB-CD", and the dashes are removed.
    /// </summary>
    public static string Md5(string txt,string charsetname)
    {
        byte[] byteArray = Encoding.UTF8.GetBytes(txt);
        MD5 md5 = new MD5CryptoServiceProvider();
         byte [] md5Data = md5.ComputeHash(byteArray);
        return BitConverter.ToString(md5Data).Replace("-",string.Empty);
    }

    /// <summary>
    /// Joins non-empty fields as key=value&amp; in the dictionary's sorted key order, skipping sign
    /// and key. It then appends key= with the PARTNER_SIGN_KEY environment variable or a fixed
    /// fallback and returns the upper-cased MD5. For example, apiVer=1.0 and appId=A give
    /// "apiVer=1.0&amp;appId=A&amp;key=…" before hashing.
    /// </summary>
    public string createSign(SortedDictionary<string, string> dict)
    {
        StringBuilder sb = new StringBuilder();

        foreach (KeyValuePair<string, string> entry in dict)
        {
            if (string.IsNullOrEmpty(entry.Value))
            {
                continue;
            }
            if (entry.Key == "sign" || entry.Key == "key")
            {
                continue;
            }
            sb.Append(entry.Key + "=" + entry.Value + "&");
        }

        sb.Append("key=" + (Environment.GetEnvironmentVariable("PARTNER_SIGN_KEY") ?? "YOUR_SIGN_KEY"));
        string signString = Md5(sb.ToString(), string.Empty).ToUpperInvariant();

      

        return signString;

    }

    public void SendScore()
    {
        SortedDictionary<string, string> parameters =
            new SortedDictionary<string, string>();



        parameters.Add("clientType", "4");
        parameters.Add("apiVer", "1.0");
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        parameters.Add("timestamp", ((long)(System.DateTime.Now - startTime).TotalSeconds).ToString());
        parameters.Add("appId", Player.main.appId);
        parameters.Add("openId", Player.main.openId);
        parameters.Add("userToken", Player.main.userToken);
        // The score body is serialized here for the signature and rebuilt from
        // Player.main.gameScore in the coroutine. StartCoroutine runs that coroutine up to its
        // first yield right away, so both read the same score.
        JsonData body =new  JsonData();
        body["score"] = Player.main.gameScore;
        parameters.Add("body",body.ToJson());

        string sign = createSign(parameters);

        parameters.Add("sign", sign);

        StartCoroutine(CreatePostHttpSendScore(parameters, sign));
    }

    private IEnumerator CreatePostHttpSendScore(SortedDictionary<string, string> parameters,string sign)
    {
        WWWForm form = new WWWForm();
        JsonData _data = new JsonData();

        _data["clientType"] = 4;
        _data["apiVer"] = parameters["apiVer"];
        _data["timestamp"] = parameters["timestamp"];
        _data["appId"] = parameters["appId"];
        _data["openId"] = parameters["openId"];
        _data["userToken"] = parameters["userToken"];
        _data["sign"] = parameters["sign"];

        JsonData body = new JsonData();
        body["score"] = Player.main.gameScore;

        _data["body"] = body;
  
        form.AddField("params", _data.ToJson());

        Dictionary<string, string> _header = new Dictionary<string, string>();
        _header["Content-Type"] = "application/x-www-form-urlencoded";
        _header["Encrypt-Sign"] = sign;
        string _url = UtilTools.StringBuilder("https://beta.game-service.example:443/v3/games/user/commitScore.action");
        WWW _www = new WWW(_url, form.data, _header);

        yield return _www;
        if (!string.IsNullOrEmpty(_www.error))
        {
            SystemPromopt.ShowTip("提示", "网络连接失败", null);
            yield break;
        }

        string result = _www.text;


        JsonResult resultData = JsonMapper.ToObject<JsonResult>(result);
        if (resultData.code == 0)
        {
            // A committed score refreshes the remaining counts. Then either the game-over panel
            // handles success or a tip shows the score.
            RequestChance();

            GameoverPanel aa=  UIManager.GetPanelScript<GameoverPanel>();
            if (aa != null)
            {
                aa.OnUploadScoreSucceed();
            }
            else
            {

                SystemPromopt.ShowTip("提示", UtilTools.StringBuilder("恭喜你获得", Player.main.gameScore, "地表积分，已经上传地表最强APP")
                    , null
                    );
            }

            
        }
        else
        {
            if (!Checkshouquan(resultData.code))
            {
                yield break;
            }
            SystemPromopt.ShowTip("提示", resultData.msg, null);
        }
        
    }

    public void BuyChance(bool result)
    {
        print("购买次数是否成功  " + result);
        // Nothing is sent when the purchase failed.
        if (result)
        {
            //--------购买成功 上传服务器

            SortedDictionary<string, string> parameters =
         new SortedDictionary<string, string>();




            string requstid = Guid.NewGuid().ToString();
            TimeSpan timestanp = new TimeSpan(DateTime.Now.Ticks);
            parameters.Add("clientType", "4");
            parameters.Add("apiVer", "1.0");
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            parameters.Add("timestamp", ((long)(System.DateTime.Now - startTime).TotalSeconds).ToString());
            parameters.Add("appId", Player.main.appId);
            parameters.Add("openId", Player.main.openId);
            parameters.Add("userToken", Player.main.userToken);
            JsonData body = new JsonData();
            body["count"] =  1;
            // orderNumber is the upper-case MD5 of the timestamp followed by appId. The coroutine
            // recomputes it from the same timestamp, so the sent body matches the signed one.
            body["orderNumber"] = Md5(UtilTools.StringBuilder(parameters["timestamp"], Player.main.appId), string.Empty).ToUpperInvariant();
            parameters.Add("body", body.ToJson());

            string sign = createSign(parameters);

            parameters.Add("sign", sign);

            StartCoroutine(CreatePostHttpBuyChance(parameters, sign));
        }
    }

    IEnumerator CreatePostHttpBuyChance(SortedDictionary<string, string> parameters, string sign)
    {

        WWWForm form = new WWWForm();

        JsonData _data = new JsonData();

        _data["clientType"] = 4;
        _data["apiVer"] = parameters["apiVer"];
        _data["timestamp"] = parameters["timestamp"];
        _data["appId"] = parameters["appId"];
        _data["openId"] = parameters["openId"];
        _data["userToken"] = parameters["userToken"];
        _data["sign"] = parameters["sign"];

      

        JsonData body = new JsonData();
        body["count"] = 1;
        body["orderNumber"] = Md5(UtilTools.StringBuilder(parameters["timestamp"], Player.main.appId), string.Empty).ToUpperInvariant();

        _data["body"] = body;

        Debug.Log(_data.ToJson());

        form.AddField("params", _data.ToJson());

        Dictionary<string, string> _header = new Dictionary<string, string>();
        _header["Content-Type"] = "application/x-www-form-urlencoded";
        _header["Encrypt-Sign"] = sign;
        string _url = UtilTools.StringBuilder("https://beta.game-service.example:443/v3/games/user/buyCount.action");
        WWW _www = new WWW(_url, form.data, _header);

        yield return _www;
        if (!string.IsNullOrEmpty(_www.error))
        {
            SystemPromopt.ShowTip("提示", "网络连接失败", null);
            yield break;
        }


        JsonResult resultData = JsonMapper.ToObject<JsonResult>(_www.text);
        // A successful purchase reply carries the updated counts directly, so no separate refresh
        // is made.
        if (resultData.code == 0)
        {
            JsonTimes jt = resultData.data;
            Player.main.ChallengeTimes = jt;
        }
        else
        {
            if (!Checkshouquan(resultData.code))
            {
                yield break;
            }
            SystemPromopt.ShowTip("提示", resultData.msg, null);
        }
        
    }

    /// <summary>
    /// Returns false only for code 100001, after showing a prompt. The prompt's confirm action
    /// clears openId, hides the score-mode, game-over and game panels if present, and opens the
    /// main panel. Callers then stop without showing the server message; any other code returns
    /// true.
    /// </summary>
    public static bool Checkshouquan(int code)
    {
        if (code == 100001)
        {
            SystemPromopt.ShowTip("提示", "授权已过期，请重新授权。点击确定返回主页。", delegate () {
                Player.main.openId = null;


                ScoreModePanel aaa = UIManager.GetPanelScript<ScoreModePanel>();
                if (aaa != null)
                {
                    aaa.HideSelf();
                }

                GameoverPanel aaaa = UIManager.GetPanelScript<GameoverPanel>();
                if (aaaa != null)
                {
                    aaaa.HideSelf();
                }

                GamePanel aaaaa = UIManager.GetPanelScript<GamePanel>();
                if (aaaaa != null)
                {
                    aaaaa.HideSelf();
                }
             
                UIManager.CreatePanel<MainPanel>();

            });
            return false;
        }
        return true;
    }

    static Action ga;




}
