// Stand-in for the Unity engine: UnityEngine.Debug, writing to the console.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static bool developerConsoleVisible { get; set; }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        internal static void Write(LogType type, string text, Object context)
        {
            string trace = string.Empty;
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
            {
                Console.Error.WriteLine(Prefix(type) + text);
            }
            else
            {
                Console.WriteLine(Prefix(type) + text);
            }
            Application.RaiseLog(text, trace, type);
        }

        static string Prefix(LogType type)
        {
            switch (type)
            {
                case LogType.Warning: return "[Warning] ";
                case LogType.Error: return "[Error] ";
                case LogType.Exception: return "[Exception] ";
                case LogType.Assert: return "[Assert] ";
                default: return string.Empty;
            }
        }

        public static void Log(object message) { Write(LogType.Log, Text(message), null); }
        public static void Log(object message, Object context) { Write(LogType.Log, Text(message), context); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, SafeFormat(format, args), null); }
        public static void LogFormat(Object context, string format, params object[] args) { Write(LogType.Log, SafeFormat(format, args), context); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, Text(message), context); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, SafeFormat(format, args), null); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { Write(LogType.Warning, SafeFormat(format, args), context); }
        public static void LogError(object message) { Write(LogType.Error, Text(message), null); }
        public static void LogError(object message, Object context) { Write(LogType.Error, Text(message), context); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, SafeFormat(format, args), null); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, SafeFormat(format, args), context); }
        public static void LogException(Exception exception) { LogException(exception, null); }
        public static void LogException(Exception exception, Object context)
        {
            string text = exception == null ? "Null" : exception.GetType().FullName + ": " + exception.Message;
            if (exception != null) Console.Error.WriteLine("[Exception] " + exception);
            Application.RaiseLog(text, exception != null ? exception.StackTrace ?? string.Empty : string.Empty, LogType.Exception);
        }
        public static void LogAssertion(object message) { Write(LogType.Assert, Text(message), null); }
        public static void LogAssertion(object message, Object context) { Write(LogType.Assert, Text(message), context); }
        public static void LogAssertionFormat(string format, params object[] args) { Write(LogType.Assert, SafeFormat(format, args), null); }

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Text(message), null); }
        public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message, null); }
        public static void Assert(bool condition, object message, Object context) { if (!condition) Write(LogType.Assert, Text(message), context); }
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Write(LogType.Assert, SafeFormat(format, args), null); }

        public static void Break() { }
        public static void ClearDeveloperConsole() { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        static string SafeFormat(string format, object[] args)
        {
            if (format == null) return "Null";
            if (args == null || args.Length == 0) return format;
            try { return string.Format(format, args); }
            catch (FormatException) { return format; }
        }
    }
}
