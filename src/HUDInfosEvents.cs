using System;
using UnityEngine;

public class HUDInfosEvents : MonoBehaviour
{
	public bool visible;

	public InfosEventWindow descriptionWindow;

	public int maxEventVisible = 8;

	private BetterList<TallenorFlashInfo> pWaitingFlashInfo;

	public void setInfosEvents(TallenorFlashInfo[] fInfo)
	{
		if (fInfo == null)
		{
			return;
		}
		int num = fInfo.Length;
		for (int i = 0; i < num; i++)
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
		UIGrid component = GetComponent<UIGrid>();
		if (component == null)
		{
			return;
		}
		if (component.GetChildList().Count == maxEventVisible)
		{
			if (pWaitingFlashInfo == null)
			{
				pWaitingFlashInfo = new BetterList<TallenorFlashInfo>();
			}
			pWaitingFlashInfo.Add(fInfo);
			return;
		}
		UnityEngine.Object @object = Resources.Load(Preferences.prefabsInfoEventPath);
		if (@object == null)
		{
			MonoSingleton<GameController>.Instance.showAlert("ERREUR", string.Format("Prefab for infoEvent invalid : {0}", Preferences.prefabsInfoEventPath), MsBoxType.ERROR);
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(@object) as GameObject;
		if (gameObject == null)
		{
			@object = null;
			return;
		}
		gameObject.name = fInfo.title;
		HUDInfosEvent component2 = gameObject.GetComponent<HUDInfosEvent>();
		if (component2 == null)
		{
			@object = null;
			return;
		}
		component2.setInfosEvent(fInfo);
		component2.onCloseDelegate = onCloseEvent;
		component.AddChild(gameObject.transform);
		gameObject.transform.localPosition = new Vector3(50f, fromUnder ? (-10) : ((maxEventVisible - 1) * 100 + 10), 0f);
		gameObject.transform.localScale = Vector3.one;
		component.Reposition();
		@object = null;
	}

	public void clear()
	{
		UIGrid component = GetComponent<UIGrid>();
		if (component == null)
		{
			return;
		}
		int count = component.GetChildList().Count;
		for (int num = count - 1; num >= 0; num--)
		{
			NGUITools.Destroy(component.GetChild(num).gameObject);
		}
		component.Reposition();
	}

	public void onCloseEvent(HUDInfosEvent info)
	{
		if (info == null)
		{
			return;
		}
		UIGrid component = GetComponent<UIGrid>();
		if (component == null)
		{
			return;
		}
		NGUITools.Destroy(info.gameObject);
		component.Reposition();
		if (pWaitingFlashInfo != null && pWaitingFlashInfo.size != 0)
		{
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
