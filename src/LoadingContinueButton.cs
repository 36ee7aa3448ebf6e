/*
 * On click, asks the scene loader to show the last loaded scene.
 */
using UnityEngine;

public class LoadingContinueButton : MonoBehaviour
{
	private void OnClick()
	{
		MonoSingleton<GameController>.Instance.sceneLoader.showLastLoadedScene();
	}
}
