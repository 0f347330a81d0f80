// Stand-in for the Android plug-in class com.tj.sdk.TJShareSDK (outside code, not rebuilt): showShare opens the
// phone's share sheet; here it logs what would be shared.
using UnityEngine;

/// <summary>
/// com.tj.sdk.TJShareSDK: showShare(title, titleUrl, text, imagePath, url, filePath) logs its content.
/// </summary>
internal static class SharePlugin
{
    internal const string ClassName = "com.tj.sdk.TJShareSDK";

    internal static object Handle(string method, object[] args)
    {
        if (method == "showShare")
        {
            string[] names = { "title", "titleUrl", "text", "imagePath", "url", "filePath" };
            string line = "TJShareSDK.showShare would share:";
            for (int i = 0; i < names.Length && i < args.Length; i++)
            {
                line += " " + names[i] + "=" + args[i];
            }
            Debug.Log(line);
            return null;
        }
        return AndroidPlugins.UnknownMethod(ClassName, method);
    }
}
