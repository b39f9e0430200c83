// Stand-in for the Unity engine's Debug (host program, not rebuilt): each log is one line on Console.Out.
using System;
using System.Globalization;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + (message ?? "Null")); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + (message ?? "Null")); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(CultureInfo.InvariantCulture, format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(CultureInfo.InvariantCulture, format, args)); }

		/// <summary>
		/// Prints only type and message; Unity also logs the stack trace.
		/// </summary>
		public static void LogException(Exception exception)
		{
			Console.Out.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
		}
	}
}
