// Saving a game through the save screen, and loading it back through ScenarioController.load.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveLoadTests : GameTest
{
	static GameController gc
	{
		get { return GameController.Instance; }
	}

	static string saveDir(string name)
	{
		// The folder of a named save inside the user save directory.
		return SystemUtil.combinePath(Preferences.pathToUserSaveDir, name);
	}

	/// <summary>A new game of the data's scenario: England and Germany human, France computer.</summary>
	static void startGame()
	{
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToGameMapsDir, "Europe1936");
		Assert.True(gc.scenario.loadBaseScenarioFiles());
		for (int i = 0; i < gc.players.count; ++i)
		{
			gc.players.playerAtIndex(i).playerType = i < 2 ? PlayerType.Human : (i == 2 ? PlayerType.Computer : PlayerType.Disabled);
		}
		// The single step after launchNewGame lets the main game scene load before the test goes
		// on.
		gc.launchNewGame();
		Engine.Step();
	}

	/// <summary>The save screen opened over the game, given its widgets as its scene would.</summary>
	static SaveGame openSaveScreen(string typedName)
	{
		gc.sceneLoader.pushScene(Preferences.sceneNameSaveGameScene);
		// The widgets are attached before the step, so the screen finds them when it starts and
		// lists the existing saves.
		SaveGame screen = giveWidgets(GameObject.Find(Preferences.sceneNameSaveGameScene));
		Engine.Step();
		// The typed name is set after the start, as a player would type it.
		screen.saveNameInput.value = typedName;
		return screen;
	}

	/// <summary>The widgets of a saves screen (save, or load with no name input) as its scene holds them.</summary>
	internal static SaveGame giveWidgets(GameObject root)
	{
		SaveGame screen = root.GetComponent<SaveGame>();
		screen.savedEntityRoot = new GameObject("Saves").AddComponent<UIGrid>();
		screen.savedEntityRoot.transform.parent = root.transform;
		// LoadGame is a SaveGame that takes no name input, so only the save screen gets a UIInput.
		if (!(screen is LoadGame))
			screen.saveNameInput = root.AddComponent<UIInput>();
		GameObject prefab = new GameObject("SavedGameEntityPrefab");
		screen.savedEntityPrefab = prefab.AddComponent<SavedGameEntity>();
		screen.savedEntityPrefab.SaveLabel = prefab.AddComponent<UILabel>();
		return screen;
	}

	internal static string[] entryLabels(SaveGame screen)
	{
		// Labels are returned in the order of the entries under the grid.
		SavedGameEntity[] entries = screen.savedEntityRoot.GetComponentsInChildren<SavedGameEntity>();
		string[] labels = new string[entries.Length];
		for (int i = 0; i < entries.Length; ++i)
		{
			labels[i] = entries[i].SaveLabel.text;
		}
		return labels;
	}

	/// <summary>The message box opened by the last alert, given its widgets, started; answers it.</summary>
	static string answerMessageBox(bool ok)
	{
		GameObject root = GameObject.Find("S_GUI_MessageBox");
		Assert.NotNull(root);
		GUIMessageBox box = root.GetComponent<GUIMessageBox>();
		root.AddComponent<UIPanel>();
		root.AddComponent<TweenAlpha>();
		box.Title = root.AddComponent<UILabel>();
		box.Message = new GameObject("Message").AddComponent<UILabel>();
		box.OkButton = new GameObject("Ok");
		box.CancelButton = new GameObject("Cancel");
		box.DontShowButton = new GameObject("DontShow");
		Engine.Step();
		if (ok)
			box.onOkButton();
		else
			box.onCancelButton();
		// Waits until the box has closed, then returns its message so the caller can compare the
		// alert's text.
		runUntil(() => GameObject.Find("S_GUI_MessageBox") == null);
		return box.Message.text;
	}

	[Fact]
	public void saveScreenWritesTheSaveAsksForNameAndOverwriteAndDeletes()
	{
		startGame();
		SaveGame screen = openSaveScreen("");
		// An empty name raises an alert and writes nothing, not even the save directory.
		screen.createNewSaveGame();
		Assert.Equal("Please give a name to your saved game.", answerMessageBox(true));
		Assert.False(Directory.Exists(Preferences.pathToUserSaveDir));

		screen.saveNameInput.value = "first";
		screen.createNewSaveGame();
		// After a successful save the screen closes and the profile remembers the save's name.
		Engine.Step();
		Assert.Null(GameObject.Find("S_SaveGame"));
		Assert.Equal("first", gc.userProfile.lastSave);
		// The save folder must hold all eight files.
		foreach (string file in new[] { "scenario.json", "regions.json", "nations.json", "players.json", "units.json", "orders.json", "stats.json", "localization.json" })
			Assert.True(File.Exists(Path.Combine(saveDir("first"), file)), file);

		screen = openSaveScreen("first");
		string[] labels = entryLabels(screen);
		Assert.Single(labels);
		Assert.StartsWith("first (Spring 1936, Europe1936, ", labels[0]);
		// The label gives the name, then the season, year and scenario, and ends with the
		// placeholders kept after the closing parenthesis.
		Assert.EndsWith(") {n0} {n1}", labels[0]);
		screen.createNewSaveGame();
		// Cancel on the overwrite question keeps the save screen open.
		Assert.Equal("A saved game with this name already exists. Overwrite it?", answerMessageBox(false));
		Assert.NotNull(GameObject.Find("S_SaveGame"));

		SavedGameEntity entry = screen.savedEntityRoot.GetComponentInChildren<SavedGameEntity>();
		// Delete asks for confirmation; OK removes the whole save folder.
		entry.onDelete();
		answerMessageBox(true);
		Assert.False(Directory.Exists(saveDir("first")));
	}

	/// <summary>The game as a fresh start of the program finds it: a new GameController.</summary>
	static ScenarioController loadSave(string name)
	{
		// After Reset the scenes are registered again, and gc then reaches the new GameController,
		// whose scenario is pointed at the save folder.
		Engine.Reset();
		SceneTable.register();
		gc.scenario.scenarioBaseDirPath = saveDir(name);
		return gc.scenario;
	}

	[Fact]
	public void loadGivesBackTheSavedGame()
	{
		startGame();
		NationId en = new NationId(0), de = new NationId(1);
		en.toNation().treasury = 1234567;
		gc.nations.setRelation(en, de, NationRelationType.Enemy, gc.scenario.turnCount);
		Region scotland = new RegionId(2).toRegion();
		scotland.changeNationality(de, gc.scenario.year);
		scotland.fortified = true;
		gc.orders.addOrderForPlayer(new MoveOrder(new PlayerId(0), new RegionId(1), new RegionId(3), 5, 0), new PlayerId(0));
		gc.players.playerAtIndex(0).score = 42;
		// Two seasons on from Spring reach Autumn with turnCount 2, still in 1936.
		gc.scenario.current.nextSeason();
		gc.scenario.current.nextSeason();
		// These values are read before saving so they can be compared after loading.
		int englandArmy = new RegionId(1).toRegion().unitLifePointsForType(UnitType.Army);
		uint ordersLeft = gc.players.playerAtIndex(0).orderCountLeft(UnitType.Army);
		RegionRankType ruhrRank = new RegionId(8).toRegion().economicRank;
		// Saving writes into the scenario's base directory, so that directory is redirected to the
		// save folder first.
		gc.scenario.scenarioBaseDirPath = saveDir("game");
		gc.save(true);

		Assert.True(loadSave("game").load(false));

		Assert.Equal(SeasonType.Autumn, gc.scenario.current.season);
		Assert.Equal(2, gc.scenario.turnCount);
		Assert.Equal(1936, gc.scenario.year);
		Assert.Equal(1234567ul, en.toNation().treasury);
		Assert.Equal(NationRelationType.Enemy, gc.nations.nationsRelation(en.toNation(), de.toNation()));
		Assert.Equal("Germany", de.toNation().nameM);
		scotland = new RegionId(2).toRegion();
		Assert.True(scotland.nationId == de);
		Assert.True(scotland.fortified);
		Assert.Equal(ruhrRank, new RegionId(8).toRegion().economicRank);
		Assert.Equal(englandArmy, new RegionId(1).toRegion().unitLifePointsForType(UnitType.Army));
		Player first = gc.players.playerAtIndex(0);
		Assert.Equal(PlayerType.Human, first.playerType);
		Assert.Equal(PlayerType.Computer, gc.players.playerAtIndex(2).playerType);
		Assert.Equal(42, first.score);
		Assert.Equal(ordersLeft, first.orderCountLeft(UnitType.Army));
		Assert.Equal(1, gc.orders.orderCountForPlayer(first.id));
	}

	[Fact]
	public void saveWithoutForceKeepsTheFilesOfAnExistingSave()
	{
		startGame();
		NationId en = new NationId(0);
		en.toNation().treasury = 1111;
		gc.scenario.scenarioBaseDirPath = saveDir("game");
		gc.scenario.save(true);
		en.toNation().treasury = 2222;
		gc.scenario.current.nextSeason();
		// save(false) leaves the existing files in place, so loading gives back the treasury of
		// 1111 and Spring.
		gc.scenario.save(false);

		Assert.True(loadSave("game").load(false));
		Assert.Equal(1111ul, en.toNation().treasury);
		Assert.Equal(SeasonType.Spring, gc.scenario.current.season);
	}

	[Theory]
	[InlineData("scenario.json")]
	[InlineData("nations.json")]
	[InlineData("units.json")]
	[InlineData("regions.json")]
	[InlineData("orders.json")]
	[InlineData("players.json")]
	public void loadOfASaveMissingAFileFails(string missing)
	{
		startGame();
		gc.scenario.scenarioBaseDirPath = saveDir("game");
		gc.save(true);
		// Deleting any one of these six files must make the load fail.
		File.Delete(Path.Combine(saveDir("game"), missing));

		Assert.False(loadSave("game").load(false));
	}

	[Fact]
	public void unknownIdsResolveToNothing()
	{
		startGame();
		Assert.Equal("England", new NationId(0).toNation().nameM);
		Assert.Null(new NationId(99).toNation());
		Assert.Null(new RegionId(999).toRegion());
		Assert.Null(new PlayerId(42).toPlayer());
		Assert.Null(new UnitId(9999).toUnit());
		Assert.False(new NationId(TallenorId.noID).valid());
		Assert.Null(new RegionId(TallenorId.noID).toRegion());
		// A string that is not a number parses to an id that resolves to no nation.
		Assert.Null(NationId.parse("not a number").toNation());
	}

	[Fact]
	public void seasonsCountFromTheStartSeasonAndAnEraLastsUntilTheNextOne()
	{
		ScenarioModel model = new ScenarioModel("autumn start");
		// With an Autumn start, turn 0 is Autumn, turn 1 is Winter and turn 2 is Spring.
		model.setSeasonBegin(SeasonType.Autumn);
		Assert.Equal(SeasonType.Autumn, model.turn2Season(0));
		Assert.Equal(SeasonType.Spring, model.turn2Season(2));
		// The eras are set out of order; each year maps to the era with the latest start at or
		// before it, so 1750 gives None, 1850 Imperialism and 1900 Colonialism.
		model.setEraYear(ScenarioEraType.Colonialism, 1900);
		model.setEraYear(ScenarioEraType.Imperialism, 1800);
		Assert.Equal(ScenarioEraType.None, model.eraForYear(1750));
		Assert.Equal(ScenarioEraType.Imperialism, model.eraForYear(1850));
		Assert.Equal(ScenarioEraType.Colonialism, model.eraForYear(1900));
	}

	[Fact]
	public void addedUnitsTakeTheirNationAndAFreeIdAndAVehicleKeepsItsLoadThroughASave()
	{
		UnitList units = new UnitList();
		NationId de = new NationId(1);
		units.addUnit<Army>(3, de);
		units.addUnit<Army>(4, de);
		// Removing the first army (3 points) and adding one of 5 leaves 4 + 5 = 9 army points for
		// the nation.
		Assert.True(units.removeUnit(new UnitId(0)));
		Army added = units.addUnit<Army>(5, de);
		Assert.Same(added, units.unitWithId(added.id));
		Assert.Equal(9u, units.unitCountForNation(de, UnitType.Army));

		Vehicle vehicle = new Vehicle(new UnitId(7), 1, de);
		vehicle.addUnit(1);
		vehicle.addUnit(2);
		units.addUnit(vehicle);
		UnitList loaded = new UnitList();
		// A round trip through JSON text, as a save and load would do.
		Assert.True(loaded.fromDictionary(MiniJSON.Json.Deserialize(MiniJSON.Json.Serialize(units.toDictionary())) as Dictionary<string, object>));
		// The ids of the transported units come back as a list holding 1 and 2.
		Assert.Equal(new List<object> { 1, 2 }, loaded.unitWithId(new UnitId(7)).toDictionary()["transportedUnits"] as List<object>);
	}
}
