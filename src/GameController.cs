using System;
using UnityEngine;

/// <summary>
/// The game's hub, kept across scenes: it holds the scenario being played (and, for short, its
/// players, nations, regions, units and orders), the user's profile and high scores, and the scene
/// loader. Screens call it to move from scene to scene, to open the command windows over the map,
/// to show a message box and to follow the turn (game started, next player, end of season, end of
/// game, save).
/// </summary>
public class GameController : MonoSingleton<GameController>
{
	#region members
	public ScenarioController scenario;
	public UserProfile userProfile;
	public UserScoreList userScoreList;
	public SceneLoaderController sceneLoader;

	/// <summary>
	/// False while the player may not act on the map (animations, other player, picking a destination).
	/// </summary>
	public bool allowUserInteraction;

	/// <summary>
	/// True while a screen in front of the game (options, save) holds the game.
	/// </summary>
	public bool pausedGame;

	/// <summary>
	/// True from the load of a saved game until the next player: the random events are not drawn again.
	/// </summary>
	public bool justLoadedGame;
	#endregion

	#region accessors
	public PlayerList players
	{
		get { return (scenario == null) ? null : scenario.players; }
	}

	public NationList nations
	{
		get { return (scenario == null) ? null : scenario.nations; }
	}

	public RegionList regions
	{
		get { return (scenario == null) ? null : scenario.regions; }
	}

	public UnitList units
	{
		get { return (scenario == null) ? null : scenario.units; }
	}

	public OrderList orders
	{
		get { return (scenario == null) ? null : scenario.orders; }
	}
	#endregion

	#region Mono
	private void Awake()
	{
		this.allowUserInteraction = false;
		this.pausedGame = false;
		this.justLoadedGame = false;

		this.scenario = new ScenarioController();

		// The profile first: its language is the one the loader reads its loading tips in.
		this.userProfile = new UserProfile();
		this.userProfile.load();
		this.sceneLoader = new SceneLoaderController();

		this.loadUserScoreList();
	}
	#endregion

	#region Scenes
	/// <summary>
	/// Called by SceneCommon when a scene has started: the loader takes the scene's root.
	/// </summary>
	public void sceneLoadedEvent()
	{
		if (this.sceneLoader != null)
		{
			this.sceneLoader.sceneLoadedEvent();
		}
	}

	public void showMainMenu()
	{
		this.pausedGame = false;
		this.allowUserInteraction = false;
		this.sceneLoader.pushScene(Preferences.sceneNameMainMenuScene, false);
	}

	/// <summary>
	/// Loads every file of the scenario chosen in the new game screen (its directory is
	/// scenario.scenarioBaseDirPath) and shows the game scene. The winning score and the economy
	/// choice made on the new game screen are kept; with the region values randomized, each region
	/// draws them from its ranks.
	/// </summary>
	public void launchNewGame()
	{
		int winningScore = Preferences.defaultWinningScore;
		bool randomizeEconomy = false;
		if (this.scenario.current != null)
		{
			winningScore = this.scenario.current.winningScore;
			randomizeEconomy = this.scenario.current.randomizeEconomy;
		}
		// The computer players' strength chosen on the new game screen, by nation.
		uint[] aiUnitFactors = new uint[this.scenario.nations.count];
		for (int i = 0; i < aiUnitFactors.Length; ++i)
		{
			aiUnitFactors[i] = this.scenario.nations.nationAtIndex(i).aiUnitFactor;
		}

		// A new game starts without the statistics of the game played before
		MonoSingleton<StatisticsManager>.Instance.fromDictionary(null);

		if (!this.scenario.load(true))
		{
			Debugger.LogError("[GameController] launchNewGame : can't load the scenario " + this.scenario.scenarioBaseDirPath);
			MonoSingleton<AlertManager>.Instance.alertScenarioFailedToLoad(null);
			return;
		}

		this.scenario.current.setWinningScore(winningScore);
		this.scenario.current.randomizeEconomy = randomizeEconomy;
		for (int i = 0; randomizeEconomy && i < this.scenario.regions.count; ++i)
		{
			this.scenario.regions.regionAtIndex(i).drawValuesFromRanks();
		}
		// The turn timer runs for the turn duration of the profile.
		Preferences.playingTurnDuration = this.userProfile.multiplayerPlayingTurnDuration;
		for (int i = 0; i < aiUnitFactors.Length && i < this.scenario.nations.count; ++i)
		{
			this.scenario.nations.nationAtIndex(i).aiUnitFactor = aiUnitFactors[i];
		}
		this.scenario.players.resetForNewGame();
		this.scenario.orders.reset();

		this.justLoadedGame = false;
		this.pausedGame = false;

		this.userProfile.lastScenario = this.scenario.current.name;
		this.userProfile.save(true);

		Debugger.Log("[GameController] launchNewGame : " + this.scenario.log());
		this.sceneLoader.pushScene(Preferences.sceneNameMainGameScene, false);
	}

	/// <summary>
	/// Loads the saved game of the given directory and shows the game scene, where the game goes on
	/// at the saved season and player. A save that fails to load gives an alert.
	/// </summary>
	public void loadGame(string savePath)
	{
		this.scenario.scenarioBaseDirPath = savePath;
		if (!this.scenario.load(false))
		{
			Debugger.LogError("[GameController] loadGame : can't load the saved game " + savePath);
			MonoSingleton<AlertManager>.Instance.alertScenarioFailedToLoad(null);
			return;
		}

		this.justLoadedGame = true;
		this.pausedGame = false;
		this.sceneLoader.pushScene(Preferences.sceneNameMainGameScene, false);
	}

	/// <summary>
	/// The user has chosen a language: the profile (and with it the texts), the loading tips and the
	/// scenario take it, and the profile is saved.
	/// </summary>
	public void onChangeLocalization(SystemLanguage locale)
	{
		this.userProfile.onChangeLocalization(locale);
		this.sceneLoader.onChangeLocalization(locale);
		this.scenario.onChangeLocalization(locale);
		this.userProfile.save(true);
	}

	/// <summary>
	/// Closes the screen in front (a command window, a menu screen) and goes back to the one behind.
	/// </summary>
	public void closeCurrentScene()
	{
		this.sceneLoader.popScene();
	}

	/// <summary>
	/// Closes every command window open over the map.
	/// </summary>
	public void hideVisibleGUI()
	{
		this.sceneLoader.closeGUIScenes();
	}

	/// <summary>
	/// Options of the game: the game is held until the options screen is closed (resume).
	/// </summary>
	public void showGameOptions()
	{
		this.pausedGame = true;
		this.sceneLoader.pushScene(Preferences.sceneNameOptionsInGameScene);
	}

	public void resume()
	{
		this.pausedGame = false;
	}

	public void showStatistics()
	{
		this.sceneLoader.pushScene(Preferences.sceneNameStatisticsScene);
	}

	public void showWinGame()
	{
		this.sceneLoader.pushScene(Preferences.sceneNameWinGameScene, false);
	}

	public void showLoseGame()
	{
		this.sceneLoader.pushScene(Preferences.sceneNameLoseGameScene, false);
	}
	#endregion

	#region Command windows
	/// <summary>
	/// Opens a window over the map: the map stays shown behind it.
	/// </summary>
	protected void showGUI(string sceneName)
	{
		this.sceneLoader.pushScene(sceneName, true, false);
	}

	public void showGUIMoveForces()
	{
		this.showGUI("S_GUI_MoveForces");
	}

	public void showGUIBuildForces()
	{
		this.showGUI("S_GUI_BuildForces");
	}

	public void showGUIFortify()
	{
		this.showGUI("S_GUI_Fortify");
	}

	public void showGUISpy()
	{
		this.showGUI("S_GUI_Spy");
	}

	public void showGUIEconomicHelp()
	{
		this.showGUI("S_GUI_EconomicHelp");
	}

	public void showGUISubversion()
	{
		this.showGUI("S_GUI_Subversion");
	}

	public void showGUICancelMoveForces()
	{
		this.showGUI("S_GUI_CancelMoveForces");
	}

	public void showGUIRegionInfos()
	{
		this.showGUI("S_GUI_RegionInfos");
	}

	public void showGUINationsInfos()
	{
		this.showGUI("S_GUI_NationInfos");
	}

	public void showGUIWarTable()
	{
		this.showGUI("S_GUI_WarTable");
	}

	public void showGUIWarReport()
	{
		this.showGUI("S_GUI_WarReport");
	}
	#endregion

	#region Message box
	/// <summary>
	/// Shows a message box over the current screen. GUIMessageBox reads what to show from the
	/// AlertManager; Cancel is shown for a question or when a cancel callback is given, and the
	/// "don't show next time" toggle when onDontShow is given.
	/// </summary>
	public void showAlert(string title, string message, MsBoxType msBoxType = MsBoxType.INFO, simpleMsBoxEvent onOk = null, simpleMsBoxEvent onCancel = null, booleanMsBoxEvent onDontShow = null)
	{
		AlertManager alertManager = MonoSingleton<AlertManager>.Instance;
		alertManager.title = (title == null) ? string.Empty : title;
		alertManager.message = (message == null) ? string.Empty : message;
		alertManager.msType = msBoxType;
		alertManager.buttonType = (msBoxType == MsBoxType.QUESTION || onCancel != null) ? MsBoxButtonsType.OK_CANCEL : MsBoxButtonsType.OK;
		alertManager.onOk = onOk;
		alertManager.onCancel = onCancel;
		alertManager.onDontShow = onDontShow;

		Debugger.Log("[GameController] showAlert : " + alertManager.title + " - " + alertManager.message);
		this.showGUI("S_GUI_MessageBox");
	}
	#endregion

	#region Turn flow
	/// <summary>
	/// The game scene starts: the first player in the game plays.
	/// </summary>
	public void gameStartedEvent()
	{
		if (this.scenario != null)
		{
			this.scenario.gameStartedEvent();
		}
	}

	public void onNextPlayerEvent()
	{
		this.scenario.onNextPlayerEvent();
		this.justLoadedGame = false;
	}

	/// <summary>
	/// End of a season: orders are executed and the season moves on; at each new year the players
	/// add the victory points of the regions they hold.
	/// </summary>
	public void turnEndedEvent()
	{
		this.scenario.turnEndedEvent();

		if (this.scenario.current != null && this.scenario.current.isNewTurnSeason())
		{
			this.scenario.computeVictoryPoints();
		}
	}

	/// <summary>
	/// A player has won: the score of the humans is kept in the high scores and the ranking shown.
	/// </summary>
	public void endGame()
	{
		this.scenario.gameEndedEvent();

		this.userScoreList.addCurrentScore();
		this.userScoreList.save(true);

		this.pausedGame = false;
		this.sceneLoader.pushScene(Preferences.sceneNameRankScene, false);
	}
	#endregion

	#region Save
	/// <summary>
	/// Saves the game in scenario.scenarioBaseDirPath, and the user's profile.
	/// </summary>
	public void save(bool force)
	{
		this.scenario.save(force);
		this.userProfile.save(true);
		Debugger.Log("[GameController] game saved in " + this.scenario.scenarioBaseDirPath);
	}

	/// <summary>
	/// Saves the game in the save directory Preferences.autoSaveDirName.
	/// </summary>
	public void autoSave()
	{
		if (this.scenario == null || this.scenario.current == null)
		{
			return;
		}

		this.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToUserSaveDir, Preferences.autoSaveDirName);
		this.scenario.current.lastDatePlayed = DateTime.Now;
		this.save(true);
	}
	#endregion

	#region Scores
	public UserScoreList loadUserScoreList()
	{
		this.userScoreList = new UserScoreList();
		this.userScoreList.load();
		return this.userScoreList;
	}

	/// <summary>
	/// Adds a score to the high scores, written to the scores file at once when save is true.
	/// </summary>
	public void addScore(Score score, bool save)
	{
		this.userScoreList.addScore(score);

		if (save)
		{
			this.userScoreList.save(true);
		}
	}
	#endregion
}
