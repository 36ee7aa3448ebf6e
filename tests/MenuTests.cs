// The screens a user moves through: the main menu and the screens its buttons open, the
// options of a game with its save, the load of a saved game on a new start, the language box, the
// end of a game. The saves screens get their widgets as their scenes hold them.
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameSceneTest
{
	public MenuTests()
	{
		// The current scene table is kept and called first. After it, any scene root that carries
		// a SaveGame component is handed to SaveLoadTests.giveWidgets before a test reads it.
		Action<string> table = Engine.sceneTable;
		Engine.sceneTable = name =>
		{
			table(name);
			GameObject root = GameObject.Find(name);
			if (root != null && root.GetComponent<SaveGame>() != null)
				SaveLoadTests.giveWidgets(root);
		};
	}

	static T shown<T>(string sceneName) where T : Component
	{
		// Waits up to the default frame count until a root of that name exists and the scene
		// loader has stopped loading, then returns its component.
		runUntil(() => GameObject.Find(sceneName) != null && !gc.sceneLoader.loading);
		return GameObject.Find(sceneName).GetComponent<T>();
	}

	static MainMenu openMainMenu()
	{
		gc.showMainMenu();
		return shown<MainMenu>(Preferences.sceneNameMainMenuScene);
	}

	/// <summary>The rows of the load screen opened from the main menu of a new start.</summary>
	SavedGameEntity[] loadScreenRows()
	{
		// Resetting the engine and clearing scene acts as a new start. The rows list the saves
		// that were written before the reset.
		Engine.Reset();
		scene = null;
		openMainMenu().onLoadGame();
		return shown<LoadGame>(Preferences.sceneNameLoadGameScene).savedEntityRoot.GetComponentsInChildren<SavedGameEntity>();
	}

	[Fact]
	public void mainMenuButtonsOpenTheirScreensWhoseCloseGoesBack()
	{
		MainMenu menu = openMainMenu();
		// Each button is paired with the scene it opens. That scene is closed through its onClose
		// message, and once it is gone the main menu must be active again.
		var buttons = new (Action, string)[] { (menu.onNewGame, Preferences.sceneNameNewGameScene), (menu.onLoadGame, Preferences.sceneNameLoadGameScene),
			(menu.onScores, Preferences.sceneNameScoresScene), (menu.onRules, Preferences.sceneNameRulesScene), (menu.onLanguage, "S_GUI_LanguageBox") };
		foreach ((Action onButton, string sceneName) in buttons)
		{
			onButton();
			shown<MonoBehaviour>(sceneName).SendMessage("onClose");
			runUntil(() => GameObject.Find(sceneName) == null);
			Assert.True(menu.gameObject.activeSelf, sceneName);
		}
	}

	[Fact]
	public void aGameSavedFromTheOptionsGoesOnAtItsSeasonAndPlayerWhenLoadedOnANewStart()
	{
		launch(PlayerType.Human, PlayerType.Human);
		playSeason();
		closeInfoBox();
		// Escape opens the in-game options and pauses the game. A save named "mine" is made after
		// one season has been played, so it holds Summer 1936.
		pressKey(KeyCode.Escape);
		OptionsInGame options = shown<OptionsInGame>(Preferences.sceneNameOptionsInGameScene);
		Assert.True(gc.pausedGame);
		options.onSave();
		SaveGame save = shown<SaveGame>(Preferences.sceneNameSaveGameScene);
		save.saveNameInput.value = "mine";
		save.createNewSaveGame();
		runUntil(() => GameObject.Find(Preferences.sceneNameSaveGameScene) == null);
		options.onResume();
		runUntil(() => !gc.pausedGame && scene.gameObject.activeSelf);

		// the autosave is listed too
		SavedGameEntity row = Array.Find(loadScreenRows(), r => r.SaveLabel.text.StartsWith("mine (Summer 1936, Europe1936, "));
		// Loading the save puts the game back at Summer with Germany as the current player.
		// Playing one more season moves it on to Autumn.
		row.onLoad();
		runUntil(() => scene != null && infoBox.isVisible);
		Assert.True(gc.justLoadedGame);
		Assert.Equal(SeasonType.Summer, gc.scenario.current.season);
		Assert.Equal("Germany", current.nationId.toNation().nameM);
		playSeason();
		Assert.Equal(SeasonType.Autumn, gc.scenario.current.season);
	}

	[Fact]
	public void aSaveThatFailsToLoadGivesAnAlertAndStaysOnTheList()
	{
		launch(PlayerType.Human, PlayerType.Human);
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToUserSaveDir, "broken");
		gc.save(true);
		// Deleting the units data file from the saved folder makes its load fail.
		System.IO.File.Delete(SystemUtil.combinePath(gc.scenario.scenarioBaseDirPath, Preferences.unitsDataFileName));

		loadScreenRows()[0].onLoad();
		runUntil(() => messageBoxShown && messageBox != null && messageBox.Message.text != "");
		Assert.Equal("This scenario could not be loaded.", messageBox.Message.text);
		// Once the alert is answered, the load screen is still open and the main game scene was
		// never loaded.
		answerMessageBox(true);
		Assert.NotNull(GameObject.Find(Preferences.sceneNameLoadGameScene));
		Assert.DoesNotContain(Preferences.sceneNameMainGameScene, Engine.loadedScenes);
	}

	[Fact]
	public void frenchChosenInTheLanguageBoxTurnsTextsAndTipsFrenchAndIsKeptAfterARestart()
	{
		openMainMenu().onLanguage();
		shown<GUILanguageBox>("S_GUI_LanguageBox").onFrench();
		Assert.Equal("Printemps", LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Season_Spring));
		Assert.Contains(gc.sceneLoader.getRandomLoadingTipText(), StartTests.tipsIn("French"));

		// After the reset, French is still the profile's language, and both the texts and the
		// loading tips are French.
		Engine.Reset();
		Assert.Equal(SystemLanguage.French, gc.userProfile.language);
		Assert.Equal("Printemps", LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Season_Spring));
		Assert.Contains(gc.sceneLoader.getRandomLoadingTipText(), StartTests.tipsIn("French"));
	}

	[Fact]
	public void theOptionsAndTheWinScreenGoBackToTheMainMenu()
	{
		launch(PlayerType.Human, PlayerType.Human);
		closeInfoBox();
		pressKey(KeyCode.Escape);
		// Leaving through the options removes the main game scene. The win screen's button also
		// returns to the main menu and removes itself.
		shown<OptionsInGame>(Preferences.sceneNameOptionsInGameScene).onMainMenu();
		shown<MainMenu>(Preferences.sceneNameMainMenuScene);
		Assert.Null(GameObject.Find(Preferences.sceneNameMainGameScene));

		gc.showWinGame();
		shown<EndGameScreen>(Preferences.sceneNameWinGameScene).onMainMenu();
		shown<MainMenu>(Preferences.sceneNameMainMenuScene);
		Assert.Null(GameObject.Find(Preferences.sceneNameWinGameScene));
	}
}
