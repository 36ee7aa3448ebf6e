// Stand-in for NGUI's EventDelegate: a callback held in the widgets' event lists (onClick,
// onChange, onFinished ...), with the static helpers that fill and run such lists.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback pCallback;

	/// <summary>
	/// A one-shot delegate is removed from its list once it has run.
	/// </summary>
	public bool oneShot = false;

	public EventDelegate(Callback call)
	{
		pCallback = call;
	}

	public void Execute()
	{
		pCallback();
	}

	/// <summary>
	/// Runs the delegates of the list in order, dropping the one-shot ones after they ran. The
	/// delegates run are those in the list when it starts; one that an earlier callback removed
	/// is skipped, one that a callback added waits for the next run.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		EventDelegate[] snapshot = list.ToArray();
		for (int i = 0; i < snapshot.Length; ++i)
		{
			EventDelegate del = snapshot[i];
			if (!list.Contains(del))
			{
				continue;
			}
			del.Execute();
			if (del.oneShot)
			{
				list.Remove(del);
			}
		}
	}

	/// <summary>
	/// Replaces the content of the list with the callback.
	/// </summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	/// <summary>
	/// Adds the callback to the list, unless the same callback is there already.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate existing = list[i];
			if (existing.pCallback == callback)
			{
				return existing;
			}
		}
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}
}
