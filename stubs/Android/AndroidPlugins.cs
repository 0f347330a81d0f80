// Stand-in for the Android Java plug-ins the game calls through AndroidJavaClass/AndroidJavaObject (outside
// code, not rebuilt): a table of class names and the C# stand-ins that answer for them.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Java plug-in stand-ins by class name. The ones the game names are registered before the first
/// call; the host (a test) may register others or replace them.
/// </summary>
public static class AndroidPlugins
{
    static readonly Dictionary<string, Func<string, object[], object>> handlers = new Dictionary<string, Func<string, object[], object>>();

    static AndroidPlugins()
    {
        Register(ToolsPlugin.ClassName, ToolsPlugin.Handle);
        Register(SdkUtilPlugin.ClassName, SdkUtilPlugin.Handle);
        Register(SharePlugin.ClassName, SharePlugin.Handle);
        Register(PartnerLoginPlugin.ClassName, PartnerLoginPlugin.Handle);
    }

    /// <summary>
    /// Makes handler answer every call on the Java class className: it gets the method name and
    /// arguments and returns the answer (null for none).
    /// </summary>
    public static void Register(string className, Func<string, object[], object> handler)
    {
        lock (handlers)
        {
            handlers[className] = handler;
        }
    }

    /// <summary>
    /// Calls a method of a Java class; a class without a stand-in logs a warning and answers null.
    /// </summary>
    internal static object Invoke(string className, string method, object[] args)
    {
        Func<string, object[], object> handler;
        lock (handlers)
        {
            handlers.TryGetValue(className ?? "", out handler);
        }
        if (handler == null)
        {
            Debug.LogWarning("AndroidJavaClass: no plug-in for Java class " + className + " (call " + method + ")");
            return null;
        }
        return handler(method, args ?? new object[0]);
    }

    /// <summary>
    /// The warning a stand-in gives for a method its class does not have.
    /// </summary>
    internal static object UnknownMethod(string className, string method)
    {
        Debug.LogWarning("AndroidJavaClass: " + className + " has no method " + method);
        return null;
    }
}
