// Stand-in for Unity's engine (UnityEngine.Debug): the log goes to stdout (warnings and errors prefixed) and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Log and LogWarning give logMessageReceived an empty stack trace, unlike Unity, which by
		/// default passes one.
		/// </summary>
		public static void Log(object message) { Write(LogType.Log, "", Text(message), ""); }
		public static void LogWarning(object message) { Write(LogType.Warning, "[Warning] ", Text(message), ""); }
		public static void LogError(object message) { Write(LogType.Error, "[Error] ", Text(message), Environment.StackTrace); }

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, "[Exception] ", exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		static void Write(LogType type, string prefix, string text, string stackTrace)
		{
			Console.WriteLine(prefix + text);
			Application.RaiseLog(text, stackTrace, type);
		}
	}
}
