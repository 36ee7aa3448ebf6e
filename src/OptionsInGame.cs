using UnityEngine;

/// <summary>
/// The options of a game (root of S_OptionsInGame), shown over the held game: resume, save, or
/// leave for the main menu.
/// </summary>
public class OptionsInGame : MonoBehaviour
{
	/// <summary>
	/// Back to the game: GameScene.onInFrontEvent resumes it.
	/// </summary>
	public void onResume()
	{
		MonoSingleton<GameController>.Instance.closeCurrentScene();
	}

	public void onSave()
	{
		MonoSingleton<GameController>.Instance.sceneLoader.pushScene(Preferences.sceneNameSaveGameScene);
	}

	public void onMainMenu()
	{
		MonoSingleton<GameController>.Instance.showMainMenu();
	}
}
