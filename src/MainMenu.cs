using UnityEngine;

/// <summary>
/// The main menu (root of S_MainMenu): it plays the main menu's music, and its buttons open the new
/// game, load game, scores, rules and language screens over it.
/// </summary>
public class MainMenu : MonoBehaviour
{
	void Start()
	{
		MonoSingleton<SoundManager>.Instance.loadAndPlayMainMenuMusics();
	}

	public void onNewGame()
	{
		this.showScene(Preferences.sceneNameNewGameScene);
	}

	public void onLoadGame()
	{
		this.showScene(Preferences.sceneNameLoadGameScene);
	}

	public void onScores()
	{
		this.showScene(Preferences.sceneNameScoresScene);
	}

	public void onRules()
	{
		this.showScene(Preferences.sceneNameRulesScene);
	}

	public void onLanguage()
	{
		this.showScene("S_GUI_LanguageBox");
	}

	protected void showScene(string sceneName)
	{
		MonoSingleton<GameController>.Instance.sceneLoader.pushScene(sceneName);
	}
}
