/*
 * The game's log: every trace goes through here to the engine console. A colour (and bold or
 * italic) wraps the message in the console's rich-text tags.
 */
using System;
using UnityEngine;

public static class Debugger
{
	public enum ColorLogType
	{
		cyan,
		lime,
		olive,
		yellow
	}

	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void Log(string message, ColorLogType colorLogType, bool bold = false, bool italic = false)
	{
		Debug.Log(decorate(message, colorLogType, bold, italic));
	}

	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}

	public static void LogWarning(string message, object context)
	{
		if (context == null)
		{
			Debug.LogWarning(message);
			return;
		}
		Debug.LogWarning(message + " (" + context.ToString() + ")");
	}

	public static void LogError(string errorMsg)
	{
		Debug.LogError(errorMsg);
	}

	public static void LogException(Exception e)
	{
		if (e == null)
		{
			return;
		}
		Debug.LogException(e);
	}

	private static string decorate(string message, ColorLogType colorLogType, bool bold, bool italic)
	{
		string text = message;
		if (bold)
		{
			text = "<b>" + text + "</b>";
		}
		if (italic)
		{
			text = "<i>" + text + "</i>";
		}
		return "<color=" + colorLogType.ToString() + ">" + text + "</color>";
	}
}
