// New game screen: the scenario list and summary, the player slots, the launch and its alerts
// through AlertManager and GUIMessageBox.
using UnityEngine;
using Xunit;

public class NewGameTests : GameTest
{
	static readonly string scenarioDir = SystemUtil.combinePath(Preferences.pathToGameMapsDir, "Europe1936");

	static GameController gc
	{
		get { return GameController.Instance; }
	}

	/// <summary>Opens the new game scene as the main menu does and runs its Start.</summary>
	static NewGame openNewGame()
	{
		// The false second argument and the single Engine.Step that follows let the pushed scene's
		// objects start before the lookup, so NewGame has already run its Start when it is
		// returned.
		gc.sceneLoader.pushScene(Preferences.sceneNameNewGameScene, false);
		Engine.Step();
		// The scene's root object carries the scene's own name, which is how Find reaches the
		// NewGame component on it.
		return GameObject.Find(Preferences.sceneNameNewGameScene).GetComponent<NewGame>();
	}

	/// <summary>
	/// Creates an object with the given name, parents it under parent, adds one T to it and returns
	/// that component; the tests build every screen's widgets this way.
	/// </summary>
	static T addWidget<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>Chooses the scenario as ScreenplayEntity.select does, then gives the players their types.</summary>
	static void choosePlayers(params PlayerType[] types)
	{
		// The base directory has to be set before loadBaseScenarioFiles, because it decides which
		// scenario's files are read; the assert stops the test at once if they cannot be loaded.
		gc.scenario.scenarioBaseDirPath = scenarioDir;
		Assert.True(gc.scenario.loadBaseScenarioFiles());
		// Players past the end of types become Disabled: choosePlayers() disables everyone, and
		// choosePlayers(Human, Human, Computer) leaves players 0 and 1 human, player 2 computer
		// and every other player disabled.
		for (int i = 0; i < gc.players.count; ++i)
		{
			gc.players.playerAtIndex(i).playerType = i < types.Length ? types[i] : PlayerType.Disabled;
		}
	}

	/// <summary>A player slot of the screen with its widgets, as its scene holds it; it starts at the next frame.</summary>
	static PlayerSelectionWidget addSlot(NewGame screen, int index)
	{
		PlayerSelectionWidget slot = addWidget<PlayerSelectionWidget>(screen.gameObject, "Player" + index);
		// playerIndex ties the slot to gc.players.playerAtIndex(index), the player whose type and
		// nation the tests check after each click.
		slot.playerIndex = index;
		slot.playerTypeSprite = addWidget<UISprite>(slot.gameObject, "Type");
		slot.playerTypeSprite.atlas = new GameObject("Atlas_NewGame").AddComponent<UIAtlas>();
		slot.playerTypeButton = addWidget<UIButton>(slot.gameObject, "TypeButton");
		slot.aiRankPreviousButton = addWidget<UIButton>(slot.gameObject, "Previous");
		slot.aiRankNextButton = addWidget<UIButton>(slot.gameObject, "Next");
		slot.aiRankSprite = addWidget<UISprite>(slot.gameObject, "Rank");
		return slot;
	}

	/// <summary>The message box opened by the last alert, given its widgets as its scene would, then started.</summary>
	static GUIMessageBox openedMessageBox()
	{
		// Raising the alert creates the box's root under this name; the assert fails the test
		// early when no alert was raised.
		GameObject root = GameObject.Find("S_GUI_MessageBox");
		Assert.NotNull(root);
		GUIMessageBox box = root.GetComponent<GUIMessageBox>();
		// The panel, tween, labels and buttons are attached before the step, so they are in place
		// when the box starts and its texts can be read afterwards.
		root.AddComponent<UIPanel>();
		root.AddComponent<TweenAlpha>();
		box.Title = addWidget<UILabel>(root, "Title");
		box.Message = addWidget<UILabel>(root, "Message");
		box.OkButton = new GameObject("Ok");
		box.CancelButton = new GameObject("Cancel");
		box.DontShowButton = new GameObject("DontShow");
		Engine.Step();
		return box;
	}

	[Fact]
	public void scenarioListShowsTheScenarioAndItsSummary()
	{
		NewGame screen = openNewGame();
		GameObject prefabObject = new GameObject("ScreenplayEntityPrefab");
		ScreenplayEntity prefab = prefabObject.AddComponent<ScreenplayEntity>();
		// The prefab, the navigation buttons and the summary panel are wired before Engine.Step,
		// since the list builds its entries when it starts.
		NewGameScreenplayList list = addWidget<NewGameScreenplayList>(screen.gameObject, "Screenplays");
		list.screenPlayEntityPrefab = prefab;
		list.navScrButtonUp = addWidget<NewGameScreenplayNavButton>(screen.gameObject, "Up");
		list.navScrButtonDown = addWidget<NewGameScreenplayNavButton>(screen.gameObject, "Down");
		ScreenplayInfos infos = addWidget<ScreenplayInfos>(screen.gameObject, "Infos");
		infos.yearLabel = addWidget<UILabel>(infos.gameObject, "Year");
		infos.seasonLabel = addWidget<UILabel>(infos.gameObject, "Season");
		infos.titleLabel = addWidget<UILabel>(infos.gameObject, "Title");
		infos.descLabel = addWidget<UILabel>(infos.gameObject, "Desc");
		list.screenPlayInfos = infos;
		Engine.Step();

		// One child per scenario found in the maps folder; only Europe1936 is expected.
		Assert.Equal(1, list.transform.childCount);
		ScreenplayEntity entity = list.transform.GetChild(0).GetComponent<ScreenplayEntity>();
		Assert.Equal("[i]EUROPE1936[-]", entity.GetComponent<UILabel>().text);
		// The first entry starts selected, and by then the scenario is loaded, which is why its
		// name and a nation's name can already be read.
		Assert.True(entity.GetComponent<UIToggle>().value);
		Assert.Equal("Europe1936", gc.scenario.current.name);
		Assert.Equal("Germany", new NationId(1).toNation().nameM);
		// With the first entry at the top of the list, the up button stays hidden.
		Assert.False(list.navScrButtonUp.gameObject.activeSelf);

		// onSelectInfos fills the summary labels from the loaded scenario and shows the panel.
		entity.onSelectInfos();
		Assert.True(infos.gameObject.activeSelf);
		Assert.Equal("Year : 1936", infos.yearLabel.text);
		Assert.Equal("Spring", infos.seasonLabel.text);
		Assert.Equal("Europe1936", infos.titleLabel.text);
		Assert.StartsWith("Europe, spring 1936", infos.descLabel.text);
	}

	[Fact]
	public void playerSlotCyclesTypesAndStepsTheAIFactorAndTheScoreIsChosen()
	{
		NewGame screen = openNewGame();
		choosePlayers();
		PlayerSelectionWidget slot = addSlot(screen, 0);
		Engine.Step();
		Player player = gc.players.playerAtIndex(0);
		Nation nation = player.nationId.toNation();
		Assert.Equal(PlayerType.Human, player.playerType); // Data/Config/cfg.json playersType

		// Each shift moves one step through Human, Disabled, Computer and back to Human, as the
		// asserts that follow show.
		slot.onShiftPlayerType();
		Assert.Equal(PlayerType.Disabled, player.playerType);
		Assert.Equal("NewGame_Player_Selection_Button_Minor_ON", slot.playerTypeSprite.spriteName);
		slot.onShiftPlayerType();
		Assert.Equal(PlayerType.Computer, player.playerType);
		Assert.True(slot.aiRankSprite.gameObject.activeSelf);
		// At the lowest AI factor the previous button is hidden.
		Assert.False(slot.aiRankPreviousButton.gameObject.activeSelf);
		// Two presses of next from the lowest factor reach CAPTAIN, whose sprite name ends in 2.
		slot.onNationAIUnitFactorNextButton();
		slot.onNationAIUnitFactorNextButton();
		Assert.Equal((uint)NationAIUnitFactor.CAPTAIN, nation.aiUnitFactor);
		Assert.Equal("NewGame_Nation_AI_Unit_Factor_2", slot.aiRankSprite.spriteName);
		// Going back to Human resets the nation's factor to 1 and hides the rank sprite.
		slot.onShiftPlayerType();
		Assert.Equal(PlayerType.Human, player.playerType);
		Assert.Equal(1u, nation.aiUnitFactor);
		Assert.False(slot.aiRankSprite.gameObject.activeSelf);

		ChangeGameScore score = addWidget<ChangeGameScore>(screen.gameObject, "Score1000");
		score.score = 1000;
		// The OnClick message reaches ChangeGameScore as a UI click would, and its score is
		// written both to the current scenario and to the profile.
		score.SendMessage("OnClick");
		Assert.Equal(1000, gc.scenario.current.winningScore);
		Assert.Equal(1000, gc.userProfile.lastWinningScore);
	}

	[Fact]
	public void aComputersSlotShowsAndKeepsItsNationsStoredAIFactor()
	{
		NewGame screen = openNewGame();
		choosePlayers();
		Player player = gc.players.playerAtIndex(1);
		// The Computer type is stored in the profile before the slot starts, so the slot takes it
		// from there; the CAPTAIN factor set on the nation must survive that start rather than
		// being reset.
		gc.userProfile.setTypeForPlayer(player.id, PlayerType.Computer);
		player.nationId.toNation().aiUnitFactor = (uint)NationAIUnitFactor.CAPTAIN;
		PlayerSelectionWidget slot = addSlot(screen, 1);
		Engine.Step();

		Assert.Equal((uint)NationAIUnitFactor.CAPTAIN, player.nationId.toNation().aiUnitFactor);
		Assert.Equal("NewGame_Nation_AI_Unit_Factor_2", slot.aiRankSprite.spriteName);
	}

	[Fact]
	public void anAlertCancelledWhileReturnIsStillHeldStaysClosed()
	{
		openNewGame();
		choosePlayers(PlayerType.Computer, PlayerType.Computer);
		// PressKey gives the key-down frame that launches the game, and two computers with no
		// human raise the question alert; SetKey then keeps Return held through the later frames.
		Input.PressKey(KeyCode.Return);
		Input.SetKey(KeyCode.Return, true);
		try
		{
			Engine.Step();
			openedMessageBox().onCancelButton();
			runUntil(() => GameObject.Find("S_GUI_MessageBox") == null);
			// Five more frames with Return still held check that the held key does not open the
			// alert again.
			Engine.Run(5);
		}
		finally
		{
			// The key is released in finally so that, even on failure, the next test starts with
			// no key held.
			Input.SetKey(KeyCode.Return, false);
		}
		Assert.Null(GameObject.Find("S_GUI_MessageBox"));
	}

	[Fact]
	public void launchWithTwoHumansLoadsTheScenarioKeepsTheChoicesAndShowsTheGameScene()
	{
		NewGame screen = openNewGame();
		choosePlayers(PlayerType.Human, PlayerType.Human, PlayerType.Computer);
		gc.nations.nationAtIndex(2).aiUnitFactor = (uint)NationAIUnitFactor.GENERAL; // as the slot's next button sets it
		// One step after the launch is enough for the main game scene to be loaded and found.
		screen.onLaunchNewGame();
		Engine.Step();

		Assert.Equal((uint)NationAIUnitFactor.GENERAL, gc.nations.nationAtIndex(2).aiUnitFactor);
		Assert.Contains(Preferences.sceneNameMainGameScene, Engine.loadedScenes);
		Assert.NotNull(GameObject.Find(Preferences.sceneNameMainGameScene));
		Assert.True(gc.regions.count > 0);
		Assert.True(gc.units.count() > 0);
		Assert.Equal(2, gc.players.nbHumanPlayers);
		// After the launch the first player is the current one.
		Assert.Same(gc.players.playerAtIndex(0), gc.players.current);
		Assert.Equal("Europe1936", gc.userProfile.lastScenario);
	}

	[Fact]
	public void randomizeRegionValuesDrawsTheIncomesAndArmiesFromTheRanksAtLaunch()
	{
		NewGame screen = openNewGame();
		choosePlayers(PlayerType.Human, PlayerType.Human);
		UIToggle toggle = addWidget<UIToggle>(screen.gameObject, "RandomizeRegionValues");
		// Wiring onChange to the screen's handler makes setting value behave like a click; this
		// has to happen before the launch for the draw to be applied.
		toggle.onChange.Add(new EventDelegate(screen.onRandomizeRegionValues));
		toggle.value = true;
		screen.onLaunchNewGame();
		Engine.Step();

		Assert.True(gc.scenario.current.randomizeEconomy);
		Region england = gc.regions.regionWithId(new RegionId(1)), libya = gc.regions.regionWithId(new RegionId(16));
		Assert.InRange(england.baseIncome, 1500000u, 1900000u); // rank A: 100000 * (14 + 1D5)
		Assert.InRange(england.unitLifePointsForType(UnitType.Army), 80, 150); // rank A: 10 * (7 + 1D8), 30 in the data
		Assert.InRange(libya.unitLifePointsForType(UnitType.Army), 6, 25); // rank D: 1 * (5 + 1D20), 4 in the data
	}

	[Theory]
	[InlineData(new PlayerType[0])]
	[InlineData(new[] { PlayerType.Human })]
	[InlineData(new[] { PlayerType.Computer })]
	public void launchWithFewerThanTwoPlayersShowsTheOnlyMinorAlert(PlayerType[] types)
	{
		NewGame screen = openNewGame();
		choosePlayers(types);
		screen.onLaunchNewGame();
		GUIMessageBox box = openedMessageBox();

		Assert.Equal("At least two nations must be played, by a human or the computer.", box.Message.text);
		Assert.Equal("NEW GAME", box.Title.text);
		// Only OK is offered; once the box has closed, no game scene may be loaded.
		Assert.False(box.CancelButton.activeSelf);
		box.onOkButton();
		runUntil(() => GameObject.Find("S_GUI_MessageBox") == null);
		Assert.DoesNotContain(Preferences.sceneNameMainGameScene, Engine.loadedScenes);
	}

	[Fact]
	public void launchWithoutHumanAsksFirstCancelStaysOkLaunches()
	{
		NewGame screen = openNewGame();
		choosePlayers(PlayerType.Computer, PlayerType.Computer, PlayerType.Computer);
		screen.onLaunchNewGame();
		GUIMessageBox box = openedMessageBox();
		// Without a human player the alert is a question: Cancel leaves the new game screen in
		// place, and OK launches anyway.
		Assert.Equal(MsBoxType.QUESTION, box.MsBoxType);
		Assert.StartsWith("No nation is played by a human", box.Message.text);
		Assert.True(box.CancelButton.activeSelf);
		box.onCancelButton();
		runUntil(() => GameObject.Find("S_GUI_MessageBox") == null);
		Assert.DoesNotContain(Preferences.sceneNameMainGameScene, Engine.loadedScenes);

		screen.onLaunchNewGame();
		box = openedMessageBox();
		box.onOkButton();
		// The launch is waited on over frames here, rather than checked after a single step.
		runUntil(() => Engine.loadedScenes.Contains(Preferences.sceneNameMainGameScene));
		Assert.Equal(3, gc.players.nbComputerPlayers);
	}

	[Fact]
	public void secondGameStartsWithoutTheFirstGamesPlayerState()
	{
		NewGame screen = openNewGame();
		choosePlayers(PlayerType.Human, PlayerType.Human);
		screen.onLaunchNewGame();
		Engine.Step();
		// The first game is left with a score, an eliminated player and a pending order; the
		// asserts after the second launch expect each of them to be reset.
		gc.players.playerAtIndex(0).score = 120;
		gc.players.playerAtIndex(1).eliminate();
		gc.orders.addOrderForPlayer(new MoveOrder(gc.players.playerAtIndex(0).id, new RegionId(1), new RegionId(2), 1, 0), gc.players.playerAtIndex(0).id);

		gc.showMainMenu();
		Engine.Step();
		screen = openNewGame();
		choosePlayers(PlayerType.Human, PlayerType.Human);
		screen.onLaunchNewGame();
		Engine.Step();

		Assert.Equal(0, gc.players.playerAtIndex(0).score);
		Assert.False(gc.players.playerAtIndex(1).eliminated);
		Assert.Equal(2, gc.players.playersAlive.Length);
		Assert.Equal(0, gc.orders.orderCountForPlayer(gc.players.playerAtIndex(0).id));
	}
}
