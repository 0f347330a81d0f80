// Stand-in for Unity's UnityEngine.Debug (outside code, not rebuilt): writes log lines to the console, warnings and errors marked.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's log. Each message is one console line: plain for Log, prefixed "[Warning] ", "[Error] " or
    /// "[Exception] " otherwise; Application.logMessageReceived hears every message.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        /// <summary>Logs the exception's type and message, then its stack trace.</summary>
        public static void LogException(Exception exception)
        {
            string text = exception == null ? "Null" : exception.GetType().FullName + ": " + exception.Message;
            string stack = exception == null ? string.Empty : exception.StackTrace ?? string.Empty;
            Emit(LogType.Exception, text, stack);
        }

        private static void Write(LogType type, object message)
        {
            // Unity shows a null message as "Null".
            string text = message == null ? "Null" : message.ToString();
            Emit(type, text, string.Empty);
        }

        private static void Emit(LogType type, string text, string stackTrace)
        {
            string prefix;
            switch (type)
            {
                case LogType.Warning: prefix = "[Warning] "; break;
                case LogType.Error: prefix = "[Error] "; break;
                case LogType.Assert: prefix = "[Assert] "; break;
                case LogType.Exception: prefix = "[Exception] "; break;
                default: prefix = string.Empty; break;
            }
            Console.WriteLine(stackTrace.Length > 0 ? prefix + text + Environment.NewLine + stackTrace : prefix + text);
            Application.RaiseLogMessage(text, stackTrace, type);
        }
    }
}
