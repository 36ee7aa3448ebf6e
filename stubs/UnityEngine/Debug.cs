// Stand-in for UnityEngine.Debug: every log call writes one line to the console
// ("Warning: " / "Error: " before the others).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Out.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			string at = "";
			if (exception.StackTrace != null)
			{
				string[] frames = exception.StackTrace.Split('\n');
				if (frames.Length > 0)
					at = " (" + frames[0].Trim() + ")";
			}
			LogError(exception.GetType().Name + ": " + exception.Message + at);
		}
	}
}
