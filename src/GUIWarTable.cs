using UnityEngine;

/*
 * The war table, opened by a click on another nation's flag: a WarTableEntry row for each major
 * nation of the game (those no one plays have become minor ones), with its score and the majors it
 * is at war with; the nations ahead in score have the lead.
 */
public class GUIWarTable : MonoBehaviour
{
	public UIGrid warTableEntryRoot;

	void Awake()
	{
		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = 0.0f;
		}
	}

	void Start()
	{
		this.fadeIn();

		NationList nations = GameController.Instance.nations;
		if (nations == null || this.warTableEntryRoot == null)
		{
			return;
		}

		int bestScore = 0;
		for (int i = 0; i < nations.count; i++)
		{
			bestScore = Mathf.Max(bestScore, nations.nationAtIndex(i).pvScore);
		}

		GameObject prefab = Resources.Load(Preferences.prefabsWarTableEntryPath) as GameObject;
		for (int i = 0; i < nations.count; i++)
		{
			Nation nation = nations.nationAtIndex(i);
			if (!nation.isMajor)
			{
				continue;
			}
			WarTableEntry entry = NGUITools.AddChild(this.warTableEntryRoot.gameObject, prefab).GetComponent<WarTableEntry>();
			if (entry != null)
			{
				entry.setNation(nation, bestScore > 0 && nation.pvScore == bestScore);
			}
		}
		this.warTableEntryRoot.Reposition();
	}

	public void fadeIn()
	{
		TweenAlpha tweenAlpha = this.gameObject.GetComponent<TweenAlpha>();
		if (tweenAlpha != null)
		{
			tweenAlpha.duration = Preferences.guiAppearFadeInDurationTime;
			tweenAlpha.PlayForward();
		}
	}

	public void onClose()
	{
		GameController.Instance.closeCurrentScene();
	}
}
