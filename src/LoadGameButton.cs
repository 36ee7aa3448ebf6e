using System.IO;
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class LoadGameButton : MonoBehaviour
{
	private void Start()
	{
		DirectoryInfo[] allDirNameFromPath = SystemUtil.getAllDirNameFromPath(Preferences.pathToUserSaveDir);
		if (allDirNameFromPath == null || allDirNameFromPath.Length == 0)
		{
			UIButton component = GetComponent<UIButton>();
			if (component == null)
			{
				return;
			}
			component.isEnabled = false;
			UILabel[] componentsInChildren = component.GetComponentsInChildren<UILabel>();
			if (componentsInChildren == null || componentsInChildren.Length == 0)
			{
				return;
			}
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].color = new Color(0f, 0f, 0f, 0.5f);
			}
		}
	}
}
