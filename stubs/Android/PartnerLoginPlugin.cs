// Stand-in for the partner app's sign-in activity (an Android plug-in class, outside code, not rebuilt): Init
// signs this device in and answers "openId;token" to the object "TJShareSDK" by SendMessage, as the real
// plug-in answers through UnitySendMessage.
using System;
using UnityEngine;

/// <summary>
/// The partner sign-in: Init gives this device an openId and a token (random, the same for the
/// whole process) and sends "openId;token" to OnLoginResult of the object named "TJShareSDK".
/// </summary>
internal static class PartnerLoginPlugin
{
    internal const string ClassName = "com.ralteza.fsdafpplication.MainActivity";
    static readonly string openId = Guid.NewGuid().ToString("N");
    static readonly string token = Guid.NewGuid().ToString("N");

    internal static object Handle(string method, object[] args)
    {
        if (method == "Init")
        {
            GameObject receiver = GameObject.Find("TJShareSDK");
            if (receiver == null)
            {
                Debug.LogWarning("Partner sign-in: object TJShareSDK not found, the result is lost");
                return null;
            }
            PartnerServer.Issue(openId, token);
            receiver.SendMessage("OnLoginResult", openId + ";" + token);
            return null;
        }
        return AndroidPlugins.UnknownMethod(ClassName, method);
    }
}
