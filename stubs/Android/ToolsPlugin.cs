// Stand-in for the Android plug-in class com.tjtools.Tools (outside code, not rebuilt): answers whether an app
// package is installed, from the PARTNER_APP_INSTALLED setting.
using System;

/// <summary>
/// com.tjtools.Tools: isPackageAvilible(package) is true when the environment variable
/// PARTNER_APP_INSTALLED is "1" (the partner app is installed), false otherwise.
/// </summary>
internal static class ToolsPlugin
{
    internal const string ClassName = "com.tjtools.Tools";

    internal static object Handle(string method, object[] args)
    {
        if (method == "isPackageAvilible")
        {
            return Environment.GetEnvironmentVariable("PARTNER_APP_INSTALLED") == "1";
        }
        return AndroidPlugins.UnknownMethod(ClassName, method);
    }
}
