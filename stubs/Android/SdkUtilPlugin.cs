// Stand-in for the Android plug-in class com.tj.sdk.Util (outside code, not rebuilt): openDirection opens the
// phone's file browser on a folder; here it logs the folder and the video files in it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

internal static class SdkUtilPlugin
{
    internal const string ClassName = "com.tj.sdk.Util";
    static readonly string[] VideoExtensions = { ".mp4", ".3gp", ".mov", ".mkv", ".webm", ".avi", ".m4v" };

    internal static object Handle(string method, object[] args)
    {
        if (method == "openDirection")
        {
            OpenDirection(args.Length > 0 ? args[0] as string : null);
            return null;
        }
        return AndroidPlugins.UnknownMethod(ClassName, method);
    }

    static void OpenDirection(string path)
    {
        // The phone folder where ShareREC keeps its videos is the recorder stand-in's folder here.
        if (path != null && path.StartsWith("/storage/emulated/0/Mob/") && path.TrimEnd('/').EndsWith("/cache/videoes"))
        {
            path = cn.sharerec.ShareREC.Folder();
        }
        if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
        {
            Debug.Log("Util.openDirection: folder " + path + " does not exist");
            return;
        }
        string[] videos = Directory.GetFiles(path)
            .Where(f => VideoExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
            .Select(Path.GetFileName)
            .OrderBy(f => f, StringComparer.Ordinal)
            .ToArray();
        Debug.Log("Util.openDirection: folder " + path + ", " + videos.Length + " video(s)" + (videos.Length > 0 ? ": " + string.Join(", ", videos) : ""));
    }
}
