using UnityEngine;

/// <summary>
/// Shows diagnostic lines from the partner sign-in; here a line goes to the log.
/// </summary>
public class LogHelper
{
    public static readonly LogHelper instance = new LogHelper();

    public void ShowLog(string message)
    {
        Debug.Log(message);
    }
}
