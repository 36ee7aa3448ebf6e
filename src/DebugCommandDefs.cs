/*
 * What the debug console commands share: the texts of their help and format errors, and the
 * result a command gives back (a message, its log level and, for long answers, details).
 */
using UnityEngine;

public static class DebugCommandDefs
{
	public static string helpMessage = "Usage : ";
	public static string wrongFormatError = "Wrong format, type '<command> ?' for help";

	public class CommandResult
	{
		public string message;
		public LogType logType;
		public string details;

		public CommandResult(string message, LogType logType) : this(message, logType, string.Empty)
		{
		}

		public CommandResult(string message, LogType logType, string details)
		{
			this.message = message;
			this.logType = logType;
			this.details = details;
		}

		public override string ToString()
		{
			return message + details;
		}
	}
}
