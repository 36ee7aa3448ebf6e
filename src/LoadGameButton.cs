/*
 * At start, disables the button when the user save directory lookup returns null or no
 * subdirectories. It also dims every child label to black at half alpha.
 */
using System.IO;
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class LoadGameButton : MonoBehaviour
{
	private void Start()
	{
		DirectoryInfo[] saveDirs = SystemUtil.getAllDirNameFromPath(Preferences.pathToUserSaveDir);
		if (saveDirs == null || saveDirs.Length == 0)
		{
			UIButton button = GetComponent<UIButton>();
			if (button == null)
			{
				return;
			}
			button.isEnabled = false;
			UILabel[] labels = button.GetComponentsInChildren<UILabel>();
			if (labels == null || labels.Length == 0)
			{
				return;
			}
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].color = new Color(0f, 0f, 0f, 0.5f);
			}
		}
	}
}
