// The game scene: start-up, region selection and the command bar, keyboard shortcuts,
// HUD and info box, help alerts. GameSceneTest builds the game scene as its scene would: the
// scene table's root (GameScene + SceneCommon) with the HUD, the command bar, the info box and the
// map on child objects, wired before the scene wakes up.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public abstract class GameSceneTest : GameTest
{
	protected GameScene scene;
	protected HUD hud;
	protected GamePhaseCommands commands;
	protected InfoBox infoBox;
	protected Map map;
	protected PlayerTimer timer;
	protected GUIMessageBox messageBox;

	protected static GameController gc
	{
		get { return GameController.Instance; }
	}

	protected GameSceneTest()
	{
		Action<string> table = Engine.sceneTable;
		Engine.sceneTable = name =>
		{
			if (name == Preferences.sceneNameMainGameScene)
				buildGameScene();
			else if (name == "S_GUI_MessageBox")
				buildMessageBox();
			else
				table(name);
		};
	}

	public override void Dispose()
	{
		Time.timeScale = 1f;
		base.Dispose();
	}

	#region scene
	static GameObject child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T widget<T>(GameObject parent, string name) where T : Component
	{
		return child(parent, name).AddComponent<T>();
	}

	static UISprite sprite(GameObject parent, string name, UIAtlas atlas)
	{
		UISprite s = widget<UISprite>(parent, name);
		s.atlas = atlas;
		s.spriteName = name;
		return s;
	}

	static HUDNation nationFlag(GameObject parent, string name, UIAtlas atlas)
	{
		HUDNation n = widget<HUDNation>(parent, name);
		n.selectedSprite = sprite(n.gameObject, "Selected", atlas);
		n.unselectedSprite = sprite(n.gameObject, "Unselected", atlas);
		n.disabledSprite = sprite(n.gameObject, "Disabled", atlas);
		n.selectedSprite.gameObject.AddComponent<SelectedHUDNationFlag>();
		n.unselectedSprite.gameObject.AddComponent<UnselectedHUDNationFlag>();
		return n;
	}

	void buildGameScene()
	{
		GameObject root = new GameObject(Preferences.sceneNameMainGameScene);
		root.SetActive(false);
		UIAtlas atlas = widget<UIAtlas>(root, "GameAtlas");

		// command bar
		commands = widget<GamePhaseCommands>(root, "Commands");
		GameObject bar = commands.gameObject;
		commands.infos = widget<UIButton>(bar, "Infos");
		commands.move = widget<UIButton>(bar, "Move");
		commands.build = widget<UIButton>(bar, "Build");
		commands.spy = widget<UIButton>(bar, "Spy");
		commands.ecoHelp = widget<UIButton>(bar, "EcoHelp");
		commands.fortify = widget<UIButton>(bar, "Fortify");
		commands.subversion = widget<UIButton>(bar, "Subversion");
		commands.positionGizmos = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			commands.positionGizmos[i] = child(bar, "Gizmos" + (i + 1));
			for (int j = 0; j <= i; j++)
				child(commands.positionGizmos[i], "P" + j).transform.localPosition = new Vector3(j * 50, 0, 0);
		}

		// HUD
		hud = widget<HUD>(root, "HUD");
		GameObject h = hud.gameObject;
		hud.autosave = child(h, "Autosave");
		hud.yearLabel = widget<UILabel>(h, "Year");
		hud.treasuryLabel = widget<UILabel>(h, "Treasury");
		hud.scoreLabel = widget<UILabel>(h, "Score");
		hud.movementLeftLabel = widget<UILabel>(h, "MovesLeft");
		hud.endTurnButton = widget<UIButton>(h, "EndTurn");
		HUDSeasons seasons = widget<HUDSeasons>(h, "Seasons");
		seasons.targets = new UISprite[] { sprite(seasons.gameObject, "Season", atlas) };
		seasons.spring = sprite(seasons.gameObject, "Spring", atlas);
		seasons.summer = sprite(seasons.gameObject, "Summer", atlas);
		seasons.autumn = sprite(seasons.gameObject, "Autumn", atlas);
		seasons.winter = sprite(seasons.gameObject, "Winter", atlas);
		hud.seasonsRoot = seasons;
		HUDNations nations = widget<HUDNations>(h, "Nations");
		nations.nationEn = nationFlag(nations.gameObject, "En", atlas);
		nations.nationDe = nationFlag(nations.gameObject, "De", atlas);
		nations.nationFr = nationFlag(nations.gameObject, "Fr", atlas);
		nations.nationUs = nationFlag(nations.gameObject, "Us", atlas);
		nations.nationJp = nationFlag(nations.gameObject, "Jp", atlas);
		nations.nationRu = nationFlag(nations.gameObject, "Ru", atlas);
		HUDCurrentNation current = widget<HUDCurrentNation>(nations.gameObject, "Current");
		current.En = sprite(current.gameObject, "En", atlas);
		current.De = sprite(current.gameObject, "De", atlas);
		current.Fr = sprite(current.gameObject, "Fr", atlas);
		current.Us = sprite(current.gameObject, "Us", atlas);
		current.Jp = sprite(current.gameObject, "Jp", atlas);
		current.Ru = sprite(current.gameObject, "Ru", atlas);
		current.Un = sprite(current.gameObject, "Un", atlas);
		nations.currentNation = current;
		hud.nationsRoot = nations;
		HUDRegionInfos regionInfos = widget<HUDRegionInfos>(h, "RegionInfos");
		regionInfos.regionName = widget<UILabel>(regionInfos.gameObject, "Name");
		regionInfos.regionPV = widget<UILabel>(regionInfos.gameObject, "PV");
		regionInfos.regionIncome = widget<UILabel>(regionInfos.gameObject, "Income");
		regionInfos.regionArmy = widget<UILabel>(regionInfos.gameObject, "Army");
		regionInfos.regionNavy = widget<UILabel>(regionInfos.gameObject, "Navy");
		regionInfos.regionLandTypeSprite = sprite(regionInfos.gameObject, "LandType", atlas);
		regionInfos.regionPVSprite = sprite(regionInfos.gameObject, "PVIcon", atlas);
		regionInfos.regionNationFlag = sprite(regionInfos.gameObject, "Flag", atlas);
		hud.regionInfos = regionInfos;
		GameObject infosEvents = child(h, "InfosEvents");
		infosEvents.AddComponent<UIGrid>();
		hud.infosEventWidget = infosEvents.AddComponent<HUDInfosEvents>();
		timer = widget<PlayerTimer>(h, "PlayerTimer");
		timer.GetComponent<TweenAlpha>().style = UITweener.Style.PingPong; // the alarm's blink
		timer.background = sprite(timer.gameObject, "TimerBackground", atlas);
		hud.playerTimer = timer;

		// info box
		GameObject box = child(root, "InfoBox");
		box.AddComponent<UIPanel>();
		box.AddComponent<TweenAlpha>().enabled = false;
		infoBox = box.AddComponent<InfoBox>();
		infoBox.nationFlag = sprite(box, "Flag", atlas);
		infoBox.message = widget<UILabel>(box, "Message");
		infoBox.commandsLabel = widget<UILabel>(box, "Commands");
		infoBox.closeLabel = widget<UILabel>(box, "Close");
		infoBox.spyCommand = sprite(box, "Spy", atlas);
		infoBox.buildCommand = sprite(box, "Build", atlas);
		infoBox.moveCommand = sprite(box, "Move", atlas);
		infoBox.fortifyCommand = sprite(box, "Fortify", atlas);
		infoBox.ecoHelpCommand = sprite(box, "EcoHelp", atlas);
		infoBox.subvertCommand = sprite(box, "Subvert", atlas);
		infoBox.infosCommand = sprite(box, "Infos", atlas);
		infoBox.rootCommand = widget<UIGrid>(box, "RootCommand");

		// map
		map = widget<Map>(root, "Map");
		GameObject camera = child(map.gameObject, "2D Camera");
		camera.transform.localPosition = new Vector3(0f, 0f, -10f);
		map.camera3D = camera.AddComponent<Camera>();
		map.camera3D.orthographicSize = Preferences.zoomMapMax;

		// the root script last: the widgets' Start (the info box hides itself) runs before its own
		scene = root.AddComponent<GameScene>();
		scene.commands = commands;
		scene.gameHUD = hud;
		scene.infoBox = infoBox;
		scene.map = map;
		root.SetActive(true);
		root.AddComponent<SceneCommon>();
	}
	/// <summary>The message box with its labels, buttons and fade.</summary>
	void buildMessageBox()
	{
		GameObject root = new GameObject("S_GUI_MessageBox");
		root.SetActive(false);
		root.AddComponent<UIPanel>();
		root.AddComponent<TweenAlpha>().enabled = false;
		messageBox = root.AddComponent<GUIMessageBox>();
		messageBox.Title = widget<UILabel>(root, "Title");
		messageBox.Message = widget<UILabel>(root, "Message");
		messageBox.DontShowLabel = widget<UILabel>(root, "DontShowLabel");
		messageBox.OkButton = child(root, "Ok");
		messageBox.CancelButton = child(root, "Cancel");
		messageBox.DontShowButton = child(root, "DontShow");
		root.SetActive(true);
		root.AddComponent<SceneCommon>();
	}

	protected static bool gameOver
	{
		get { return Engine.loadedScenes.Contains(Preferences.sceneNameRankScene); }
	}

	protected static bool messageBoxShown
	{
		get { return GameObject.Find("S_GUI_MessageBox") != null; }
	}

	/// <summary>Answers the message box shown (OK or Cancel) and waits for it to close.</summary>
	protected void answerMessageBox(bool ok)
	{
		runUntil(() => messageBoxShown && messageBox != null);
		if (ok)
			messageBox.onOkButton();
		else
			messageBox.onCancelButton();
		runUntil(() => !messageBoxShown);
	}

	/// <summary>The end-turn button, confirmed on the alert that moves are left.</summary>
	protected void endTurn()
	{
		scene.onNextPlayerButton();
		answerMessageBox(true);
	}

	/// <summary>Ends the current human's turn and, if the season ends, closes the pre-battle box.</summary>
	protected void playSeason()
	{
		int turn = gc.scenario.turnCount;
		while (gc.scenario.turnCount == turn && !gameOver)
		{
			closeInfoBox();
			if (!gameOver)
				endTurn();
		}
	}
	#endregion

	#region launch
	/// <summary>
	/// Opens the new game screen from the main menu, chooses the scenario and the players' types (the others are
	/// left out, Disabled) and launches the game; returns when the first human's turn is open.
	/// </summary>
	protected void launch(params PlayerType[] types)
	{
		launch(Preferences.defaultWinningScore, types);
	}

	protected void launch(int winningScore, params PlayerType[] types)
	{
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToGameMapsDir, "Europe1936", string.Empty);
		Assert.True(gc.scenario.loadBaseScenarioFiles());
		// from the main menu's new game button
		gc.showMainMenu();
		runUntil(() => !gc.sceneLoader.loading);
		GameObject.Find(Preferences.sceneNameMainMenuScene).GetComponent<MainMenu>().onNewGame();
		runUntil(() => !gc.sceneLoader.loading);
		gc.scenario.current.setWinningScore(winningScore);
		NewGame newGame = GameObject.Find(Preferences.sceneNameNewGameScene).GetComponent<NewGame>();
		for (int i = 0; i < gc.players.count; i++)
			gc.players.playerAtIndex(i).playerType = i < types.Length ? types[i] : PlayerType.Disabled;
		newGame.onLaunchNewGame();
		runUntil(() => scene != null && infoBox.isVisible);
	}

	/// <summary>Closes the info box (its close button, or Return) and waits for the player's turn to begin.</summary>
	protected void closeInfoBox()
	{
		Assert.True(infoBox.isVisible);
		string shown = infoBox.message.text;
		infoBox.show(false);
		// the box closes, or the callback has opened it again for the next player
		runUntil(() => !infoBox.isVisible || infoBox.message.text != shown);
		Engine.Step();
	}

	protected static void pressKey(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Step();
	}

	/// <summary>Clicks the map in the middle of a region, as the UI camera would.</summary>
	protected void click(int regionId)
	{
		pointAt(regionId);
		map.gameObject.SendMessage("OnClick");
	}

	/// <summary>Puts the pointer in the middle of a region.</summary>
	protected void pointAt(int regionId)
	{
		Region region = new RegionId(regionId).toRegion();
		Vector3 center = Vector3.zero;
		foreach (Vector3 p in region.zone)
			center += p;
		center /= region.zone.Length;
		Vector3 world = map.transform.TransformPoint(center);
		Camera cam = map.camera3D;
		float upp = 2f * cam.orthographicSize / Screen.height;
		UICamera.lastEventPosition = new Vector2((world.x - cam.transform.position.x) / upp + Screen.width * 0.5f,
			(world.y - cam.transform.position.y) / upp + Screen.height * 0.5f);
	}

	protected static Player current
	{
		get { return gc.players.current; }
	}
	#endregion
}

public class GameSceneTests : GameSceneTest
{
	[Fact]
	public void launchStartsTheGameSceneWithTheFirstHumansTurn()
	{
		launch(PlayerType.Human, PlayerType.Human, PlayerType.None, PlayerType.None, PlayerType.None, PlayerType.None);

		Assert.Contains(Preferences.sceneNameMainGameScene, Engine.loadedScenes);
		Assert.Same(gc.players.playerAtIndex(0), current);
		Assert.True(current.playing);
		Assert.Equal("England, it is your turn!", infoBox.message.text);
		Assert.True(infoBox.moveCommand.gameObject.activeSelf);
		Assert.True(infoBox.buildCommand.gameObject.activeSelf);
		// nations without a player became minor ones, with no treasury
		Assert.True(new NationId(2).toNation().isMinor);
		Assert.Equal(0ul, new NationId(2).toNation().treasury);
		Assert.False(new NationId(1).toNation().isMinor);

		closeInfoBox();
		Assert.True(gc.allowUserInteraction);
	}

	static bool shown(UIButton button)
	{
		return button.gameObject.activeSelf;
	}

	/// <summary>The commands shown for the region clicked, in the order infos, move, build, spy, ecoHelp, fortify, subversion.</summary>
	string commandsFor(int regionId)
	{
		click(regionId);
		Assert.Equal(new RegionId(regionId), gc.regions.currentSelected.id);
		UIButton[] all = { commands.infos, commands.move, commands.build, commands.spy, commands.ecoHelp, commands.fortify, commands.subversion };
		string[] names = { "infos", "move", "build", "spy", "ecoHelp", "fortify", "subversion" };
		string result = "";
		for (int i = 0; i < all.Length; i++)
		{
			if (shown(all[i]))
				result += (result.Length == 0 ? "" : " ") + names[i] + (all[i].enabled ? "" : "(off)");
		}
		return result;
	}

	[Fact]
	public void clickingARegionSelectsItAndShowsTheCommandsItsRulesAllow()
	{
		launch(PlayerType.Human, PlayerType.Human);
		closeInfoBox();

		// own supply center, unfortified, in spring
		Assert.Equal("infos move build fortify", commandsFor(1));
		Assert.True(commands.move.enabled);
		Assert.Equal("England", hud.regionInfos.regionName.text);
		// foreign region of a major nation, not a supply center
		Assert.Equal("infos spy", commandsFor(8));
		// minor nation's region
		Assert.Equal("infos spy ecoHelp subversion", commandsFor(7));
		// a sea is not selected: the click clears the selection and hides the bar
		click(25);
		Assert.Null(gc.regions.currentSelected);
		Assert.False(shown(commands.infos));
		Assert.True(commands.hidden);
	}

	[Fact]
	public void keyboardShortcutsOpenTheCommandsOfTheSelectedRegion()
	{
		launch(PlayerType.Human, PlayerType.Human);
		gc.userProfile.showTutorial = false;
		closeInfoBox();
		click(1);

		pressKey(Preferences.keyShortcutInfoRegion);
		Engine.Step();
		Assert.Contains("S_GUI_RegionInfos", Engine.loadedScenes);
		gc.closeCurrentScene();
		Engine.Step();

		pressKey(Preferences.keyShortcutBuild);
		Engine.Step();
		Assert.Contains("S_GUI_BuildForces", Engine.loadedScenes);
		gc.closeCurrentScene();
		Engine.Step();

		// spy is not offered on an own region: S does nothing
		pressKey(Preferences.keyShortcutSpy);
		Engine.Step();
		Assert.DoesNotContain("S_GUI_Spy", Engine.loadedScenes);

		// M starts picking a destination: the adjacent ground regions are highlighted
		pressKey(Preferences.keyShortcutMove);
		Assert.True(new RegionId(2).toRegion().highlighted);
		Assert.False(gc.allowUserInteraction);
		// Escape cancels it
		pressKey(KeyCode.Escape);
		Assert.True(gc.allowUserInteraction);
		Assert.False(new RegionId(2).toRegion().highlighted);
	}

	[Fact]
	public void commandBarRulesFollowSeasonOwnerSupplyCenterNavyTreasuryAndSpying()
	{
		launch(PlayerType.Disabled, PlayerType.Disabled, PlayerType.Disabled, PlayerType.Disabled, PlayerType.Human, PlayerType.Human);
		closeInfoBox();
		Nation japan = new NationId(4).toNation();

		// own region that is no supply center: no build; an island reaches the others by its navy only
		Assert.Equal("infos move fortify", commandsFor(21));
		Assert.Equal("infos move build fortify", commandsFor(20));
		new RegionId(20).toRegion().unitIdForType(UnitType.Navy).toUnit().setLifePoints(0);
		Assert.Equal("infos build fortify", commandsFor(20));

		// a foreign supply center can be helped; spied on this year, it is spied no more
		Assert.Equal("infos spy ecoHelp", commandsFor(13));
		current.addSpyDatas(new RegionId(13), new SpyData(0, 0, 0, 0f, 0f, 0f, gc.scenario.year));
		Assert.Equal("infos ecoHelp", commandsFor(13));

		// no treasury: the commands that cost are shown but disabled
		ulong treasury = japan.treasury;
		japan.treasury = 0;
		Assert.Equal("infos move fortify(off)", commandsFor(21));
		Assert.Equal("infos spy(off) ecoHelp(off) subversion(off)", commandsFor(16));
		japan.treasury = treasury;

		// out of spring only moves are given
		gc.scenario.current.nextSeason();
		Assert.Equal("infos move", commandsFor(21));
		Assert.Equal("infos", commandsFor(16));
	}

	[Fact]
	public void hudShowsTheDateThePlayersFiguresTheFlagsAndTheSelectedRegion()
	{
		launch(PlayerType.Human, PlayerType.Human);
		closeInfoBox();

		Assert.Equal("1936", hud.yearLabel.text);
		Assert.Equal("Spring", hud.seasonsRoot.targets[0].spriteName);
		Assert.Equal(LocalizeManager.formatLocalDevise(9000000), hud.treasuryLabel.text);
		Assert.Equal("0", hud.scoreLabel.text);
		Assert.Equal("20", hud.movementLeftLabel.text);
		// England plays, Germany waits, the nations no one plays are greyed
		Assert.True(hud.nationsRoot.nationEn.selected);
		Assert.True(hud.nationsRoot.currentNation.En.enabled);
		Assert.False(hud.nationsRoot.nationDe.selected);
		Assert.False(hud.nationsRoot.nationDe.disabled);
		Assert.True(hud.nationsRoot.nationFr.disabled);

		// region panel: an own region shows its figures, a foreign one hides them
		click(1);
		Assert.True(hud.regionInfos.gameObject.activeSelf);
		Assert.Equal("40", hud.regionInfos.regionPV.text);
		Assert.Equal("Plain", hud.regionInfos.regionLandTypeSprite.spriteName);
		Assert.Equal("Flag_En_Floating", hud.regionInfos.regionNationFlag.spriteName);
		click(8);
		Assert.Equal("Rhineland", hud.regionInfos.regionName.text);
		Assert.Equal(Preferences.stringHiddenRegionInformation, hud.regionInfos.regionPV.text);
		Assert.Equal(Preferences.stringHiddenRegionInformation, hud.regionInfos.regionArmy.text);
		Assert.Equal("Flag_De_Floating", hud.regionInfos.regionNationFlag.spriteName);
	}

	[Fact]
	public void aCommandWindowShowsItsHelpAlertOnceWithTheTutorialOn()
	{
		launch(PlayerType.Human, PlayerType.Human);
		Assert.True(gc.userProfile.showTutorial);
		closeInfoBox();
		click(1);

		pressKey(Preferences.keyShortcutInfoRegion);
		runUntil(() => messageBoxShown);
		Engine.Step();
		Assert.Equal(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_HelpAlert), messageBox.Message.text);
		Assert.False(gc.userProfile.showRegionInfosHelpAlert);
		answerMessageBox(true);
		gc.closeCurrentScene();
		Engine.Step();
		Assert.Null(GameObject.Find("S_GUI_RegionInfos"));

		pressKey(Preferences.keyShortcutInfoRegion);
		Engine.Run(10);
		Assert.NotNull(GameObject.Find("S_GUI_RegionInfos"));
		Assert.False(messageBoxShown);
	}

	[Fact]
	public void aHudWithoutNationFlagsStillTurnsTheEndTurnButtonOnAndOff()
	{
		HUD bare = new GameObject("HUD").AddComponent<HUD>();
		bare.endTurnButton = new GameObject("EndTurn").AddComponent<UIButton>();
		bare.setUserInteractions(false);
		Assert.False(bare.endTurnButton.enabled);
		bare.setUserInteractions(true);
		Assert.True(bare.endTurnButton.enabled);
	}

	[Fact]
	public void closingTheWindowsWhileOneLoadsThenWithNoSceneLeftGoesOn()
	{
		gc.sceneLoader.pushScene("S_GUI_LanguageBox", true, false);
		gc.hideVisibleGUI();
		runUntil(() => !gc.sceneLoader.loading);
		Assert.NotNull(GameObject.Find("S_GUI_LanguageBox"));

		gc.hideVisibleGUI();
		gc.closeCurrentScene();
		Engine.Step();
		Assert.Null(GameObject.Find("S_GUI_LanguageBox"));
		Assert.False(gc.sceneLoader.visibleSceneIsGUI());
	}

	[Fact]
	public void scenarioEraFollowsTheShareOfRegionsTheMinorsHold()
	{
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToGameMapsDir, "Europe1936", string.Empty);
		Assert.True(gc.scenario.load(true));
		// 6 of the 31 regions
		Assert.Equal(ScenarioEraType.EmpireExtension, gc.scenario.scenarioEraByMinorPercent());
		foreach (uint nation in new uint[] { 6, 0 })
		{
			for (int i = 0; i < gc.regions.count; i++)
				if (gc.regions.regionAtIndex(i).nationId.valid())
					gc.regions.regionAtIndex(i).changeNationality(new NationId(nation), gc.scenario.year);
			// 24 of 31, then none
			Assert.Equal(nation == 6 ? ScenarioEraType.Colonialism : ScenarioEraType.EmpireExtension, gc.scenario.scenarioEraByMinorPercent());
		}
	}
}
