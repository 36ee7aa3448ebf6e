/*
 * Represents one saved game in a list. It shows a label and turns delete and load clicks into
 * delegate calls that carry SavePath, and the delete call also passes its own GameObject. If a
 * delegate is unset, its click does nothing.
 */
using UnityEngine;

public class SavedGameEntity : MonoBehaviour
{
	public UILabel SaveLabel;

	public delegate void deleteEvent(GameObject obj, string savePath);
	public SavedGameEntity.deleteEvent DeleteNotify;

	public delegate void loadEvent(string savePath);
	public SavedGameEntity.loadEvent LoadNotify;

	public string SavePath { get; set; }

	public void setLabel(string label)
	{
		if (SaveLabel != null)
		{
			SaveLabel.text = label;
		}
	}

	public void onDelete()
	{
		if (DeleteNotify != null)
		{
			DeleteNotify.Invoke(base.gameObject, SavePath);
		}
	}

	public void onLoad()
	{
		if (LoadNotify != null)
		{
			LoadNotify.Invoke(SavePath);
		}
	}
}
