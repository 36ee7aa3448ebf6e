/*
 * Keeps a grid of flash info events on the HUD, capped at maxEventVisible entries. addInfoEvent
 * sends auto-executing infos straight to descriptionWindow and queues infos that arrive while the
 * grid is full. Otherwise it instantiates the event prefab as a grid child wired to onCloseEvent.
 * Closing an event destroys it, brings the most recently queued info into the grid, and opens the
 * description window with the closed event's info.
 */
using System;
using UnityEngine;

public class HUDInfosEvents : MonoBehaviour
{
	public bool visible;

	public InfosEventWindow descriptionWindow;

	public int maxEventVisible = 8;

	/// <summary>
	/// Holds infos while the grid is full; onCloseEvent takes them from the end, so the latest
	/// queued info is shown first.
	/// </summary>
	private BetterList<TallenorFlashInfo> pWaitingFlashInfo;

	public void setInfosEvents(TallenorFlashInfo[] fInfo)
	{
		if (fInfo == null)
		{
			return;
		}
		int count = fInfo.Length;
		for (int i = 0; i < count; i++)
		{
			addInfoEvent(fInfo[i]);
		}
	}

	public void addInfoEvent(TallenorFlashInfo fInfo, bool fromUnder = true)
	{
		if (fInfo == null)
		{
			return;
		}
		if (fInfo.autoExecute)
		{
			if (descriptionWindow == null)
			{
				return;
			}
			descriptionWindow.setInfosEvents(fInfo);
			descriptionWindow.show();
			return;
		}
		UIGrid grid = GetComponent<UIGrid>();
		if (grid == null)
		{
			return;
		}
		// The grid counts as full exactly when its child count equals maxEventVisible.
		if (grid.GetChildList().Count == maxEventVisible)
		{
			if (pWaitingFlashInfo == null)
			{
				pWaitingFlashInfo = new BetterList<TallenorFlashInfo>();
			}
			pWaitingFlashInfo.Add(fInfo);
			return;
		}
		UnityEngine.Object prefab = Resources.Load(Preferences.prefabsInfoEventPath);
		if (prefab == null)
		{
			// A missing prefab raises an error alert and adds nothing, and the info is not queued.
			MonoSingleton<GameController>.Instance.showAlert("ERREUR", string.Format("Prefab for infoEvent invalid : {0}", Preferences.prefabsInfoEventPath), MsBoxType.ERROR);
			return;
		}
		GameObject eventObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (eventObject == null)
		{
			prefab = null;
			return;
		}
		eventObject.name = fInfo.title;
		HUDInfosEvent infosEvent = eventObject.GetComponent<HUDInfosEvent>();
		if (infosEvent == null)
		{
			prefab = null;
			return;
		}
		infosEvent.setInfosEvent(fInfo);
		infosEvent.onCloseDelegate = onCloseEvent;
		grid.AddChild(eventObject.transform);
		// New entries start just below the grid at y -10, or, when refilled from the queue, above
		// the top slot: with the default 8 that is y 710. Reposition then lays them out.
		eventObject.transform.localPosition = new Vector3(50f, fromUnder ? (-10) : ((maxEventVisible - 1) * 100 + 10), 0f);
		eventObject.transform.localScale = Vector3.one;
		grid.Reposition();
		prefab = null;
	}

	/// <summary>
	/// Removes every grid child, leaving any queued infos in pWaitingFlashInfo.
	/// </summary>
	public void clear()
	{
		UIGrid grid = GetComponent<UIGrid>();
		if (grid == null)
		{
			return;
		}
		int count = grid.GetChildList().Count;
		for (int i = count - 1; i >= 0; i--)
		{
			NGUITools.Destroy(grid.GetChild(i).gameObject);
		}
		grid.Reposition();
	}

	public void onCloseEvent(HUDInfosEvent info)
	{
		if (info == null)
		{
			return;
		}
		UIGrid grid = GetComponent<UIGrid>();
		if (grid == null)
		{
			return;
		}
		NGUITools.Destroy(info.gameObject);
		grid.Reposition();
		if (pWaitingFlashInfo != null && pWaitingFlashInfo.size != 0)
		{
			// fromUnder false makes the refilled entry enter from the top.
			addInfoEvent(pWaitingFlashInfo[pWaitingFlashInfo.size - 1], false);
			pWaitingFlashInfo.RemoveAt(pWaitingFlashInfo.size - 1);
		}
		if (!(descriptionWindow == null))
		{
			descriptionWindow.setInfosEvents(info.infos);
			descriptionWindow.show();
		}
	}

	public bool windowVisible()
	{
		if (descriptionWindow == null)
		{
			return false;
		}
		return descriptionWindow.gameObject.activeSelf;
	}

	/// <summary>
	/// Hiding also hides the description window, while showing leaves that window as it is.
	/// </summary>
	public void show(bool show = true)
	{
		base.gameObject.SetActive(show);
		visible = show;
		if (!(descriptionWindow == null) && !show)
		{
			descriptionWindow.show(show);
		}
	}
}
