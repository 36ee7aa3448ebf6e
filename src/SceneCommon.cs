/*
 * On start, tells the GameController that a scene has loaded and, when an NGUI main camera exists,
 * sets the tooltip delay on every UICamera.
 */
using UnityEngine;

public class SceneCommon : MonoBehaviour
{

	void Start()
	{
		GameController.Instance.sceneLoadedEvent();

		if(UICamera.mainCamera != null)
		{
			foreach(var uiCam in UICamera.list)
			{
				uiCam.tooltipDelay = Preferences.tooltipSimpleDisplayDelay;

			}
		}
	}

	void OnLevelWasLoaded(int level)
	{
	}
	
	void Update()
	{
	
	}
}
