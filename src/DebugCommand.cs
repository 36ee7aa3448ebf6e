/*
 * The debug console of the game scene (Preferences.debugMode and debugConsoleAllowed, key F1).
 * A typed line is "<command> [value]": the command is the DebugCommandPreferences method of that
 * name, given the words of the line. "<command> ?" gives its help, "?" alone lists the commands.
 * The result is written to the console label and to the log.
 */
using System;
using System.Reflection;
using System.Text;
using UnityEngine;

public class DebugCommand : MonoBehaviour
{
	public UIInput input;
	public UILabel output;

	protected bool pIsVisible;

	public bool isVisible
	{
		get { return pIsVisible; }
	}

	private void Awake()
	{
		setVisible(false);
	}

	private void Update()
	{
		if (!pIsVisible)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			setVisible(false);
			return;
		}
		if (Input.GetKeyDown(KeyCode.Return))
		{
			onSubmit();
		}
	}

	/// <summary>
	/// Opens the console, or closes it when it is open.
	/// </summary>
	public void show()
	{
		setVisible(!pIsVisible);
	}

	public void onSubmit()
	{
		if (input == null)
		{
			return;
		}
		string line = input.value;
		input.value = string.Empty;
		execute(line);
		input.isSelected = true;
	}

	/// <summary>
	/// Runs one typed line and shows its result; an empty line does nothing and gives null.
	/// </summary>
	public DebugCommandDefs.CommandResult execute(string line)
	{
		if (string.IsNullOrWhiteSpace(line))
		{
			return null;
		}

		string[] parameters = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		DebugCommandDefs.CommandResult result;

		if (parameters[0].Equals("?"))
		{
			result = new DebugCommandDefs.CommandResult(DebugCommandDefs.helpMessage + "<command> (<value>) ; <command> ? ; commands :", LogType.Warning, commandList());
		}
		else
		{
			MethodInfo command = findCommand(parameters[0]);
			if (command == null)
			{
				result = new DebugCommandDefs.CommandResult("Unknown command : " + parameters[0] + " (type ? for the list)", LogType.Error);
			}
			else
			{
				result = command.Invoke(null, new object[] { parameters }) as DebugCommandDefs.CommandResult;
			}
		}

		showResult(line, result);
		return result;
	}

	protected static MethodInfo findCommand(string name)
	{
		MethodInfo method = typeof(DebugCommandPreferences).GetMethod(name, BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(string[]) }, null);
		if (method == null || method.ReturnType != typeof(DebugCommandDefs.CommandResult))
		{
			return null;
		}
		return method;
	}

	protected static string commandList()
	{
		StringBuilder list = new StringBuilder();
		foreach (MethodInfo method in typeof(DebugCommandPreferences).GetMethods(BindingFlags.Public | BindingFlags.Static))
		{
			if (findCommand(method.Name) != null)
			{
				list.Append("\n");
				list.Append(method.Name);
			}
		}
		return list.ToString();
	}

	protected void showResult(string line, DebugCommandDefs.CommandResult result)
	{
		if (result == null)
		{
			return;
		}
		string text = "> " + line + "\n" + result.ToString();

		if (output != null)
		{
			output.text = text;
		}

		if (result.logType == LogType.Error)
		{
			Debugger.LogError(text);
		}
		else if (result.logType == LogType.Warning)
		{
			Debugger.LogWarning(text);
		}
		else
		{
			Debugger.Log(text);
		}
	}

	protected void setVisible(bool visible)
	{
		pIsVisible = visible;
		if (input != null)
		{
			input.gameObject.SetActive(visible);
			if (visible)
			{
				input.isSelected = true;
			}
		}
		if (output != null)
		{
			output.gameObject.SetActive(visible);
		}
	}
}
