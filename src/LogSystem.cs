using UnityEngine;

/// <summary>
/// The game's log calls, passed on to UnityEngine.Debug; the Format ones format with
/// string.Format first.
/// </summary>
public static class LogSystem
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    public static void LogFormat(string format, params object[] args)
    {
        Debug.Log(string.Format(format, args));
    }

    public static void LogWarningFormat(string format, params object[] args)
    {
        Debug.LogWarning(string.Format(format, args));
    }

    public static void LogErrorFormat(string format, params object[] args)
    {
        Debug.LogError(string.Format(format, args));
    }
}
