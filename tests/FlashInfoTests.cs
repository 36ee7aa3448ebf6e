// Random events and flash infos: drawn and executed at a human
// turn start by the game scene, shown in the HUD's events strip and InfosEventWindow, ended when
// their turns are over, saved with a game and loaded back.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The game scene with the HUD's events strip and the event window (shared by the achievement tests).</summary>
public abstract class GameWithFlashInfosTest : GameTest
{
	/// <summary>
	/// Set by buildGameScene when the scene table loads the main game scene, and null until then;
	/// startGame waits for scene to be non-null before a test goes on.
	/// </summary>
	protected GameScene scene;
	protected HUDInfosEvents strip;
	protected InfosEventWindow window;

	protected static GameController gc
	{
		get { return GameController.Instance; }
	}

	/// <summary>
	/// The manager keeps each player's flash infos; every test reads and adds them through this one
	/// instance.
	/// </summary>
	protected static TallenorFlashInfoManager manager
	{
		get { return TallenorFlashInfoManager.Instance; }
	}

	/// <summary>
	/// Player at index 0; loadScenario makes it Human and the current player.
	/// </summary>
	protected static Player human
	{
		get { return gc.players.playerAtIndex(0); }
	}

	/// <summary>
	/// Seeding Unity's random state makes the number of draws in drawUntilKept and the turn at
	/// which an event shows up the same on every run.
	/// </summary>
	protected GameWithFlashInfosTest()
	{
		// the draws of a test repeat from run to run
		UnityEngine.Random.InitState(7);
		// The previous handler is kept so that every scene but the main game scene still loads the
		// usual way.
		Action<string> table = Engine.sceneTable;
		Engine.sceneTable = name =>
		{
			if (name == Preferences.sceneNameMainGameScene)
				buildGameScene();
			else
				table(name);
		};
		// the events strip's icon prefab holds its script
		((GameObject)Resources.Load(Preferences.prefabsInfoEventPath)).AddComponent<HUDInfosEvent>();
	}

	/// <summary>
	/// Creates a named child object under parent and returns the component added to it.
	/// </summary>
	static T widget<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>The game scene's root with the HUD's events strip and the event window, as its scene wires them.</summary>
	void buildGameScene()
	{
		GameObject root = new GameObject(Preferences.sceneNameMainGameScene);
		root.SetActive(false);
		scene = root.AddComponent<GameScene>();
		HUD hud = widget<HUD>(root, "HUD");
		GameObject events = new GameObject("InfosEvents");
		events.transform.parent = hud.transform;
		events.AddComponent<UIGrid>();
		strip = events.AddComponent<HUDInfosEvents>();
		window = widget<InfosEventWindow>(root, "InfosEventWindow");
		window.title = widget<UILabel>(window.gameObject, "Title");
		window.description = widget<UILabel>(window.gameObject, "Description");
		window.closeLabel = widget<UILabel>(window.gameObject, "Close");
		window.backgroundMainImage = widget<UITexture>(window.gameObject, "Background");
		window.foregroundMainImage = widget<UITexture>(window.gameObject, "Foreground");
		// An icon click opens this window, so the test in humanTurnStarts... can check its title
		// and description texts.
		strip.descriptionWindow = window;
		hud.infosEventWidget = strip;
		hud.nationsRoot = widget<HUDNations>(hud.gameObject, "Nations");
		scene.gameHUD = hud;
		scene.commands = widget<GamePhaseCommands>(root, "Commands");
		scene.map = widget<Map>(root, "Map");
		root.SetActive(true);
		root.AddComponent<SceneCommon>();
	}

	/// <summary>
	/// Loads the scenario without starting the game scene, so tests that call only this drive the
	/// manager and the events directly, without any HUD.
	/// </summary>
	protected static void loadScenario()
	{
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToGameMapsDir, "Europe1936", string.Empty);
		Assert.True(gc.scenario.load(true));
		human.playerType = PlayerType.Human;
		gc.players.current = human;
	}

	/// <summary>England (player 0) human, the others computers; the game scene is started.</summary>
	protected void startGame()
	{
		loadScenario();
		gc.launchNewGame();
		// The game is ready once the scene has been built and the human is playing; one more step
		// lets the scene finish its start-up before the test acts.
		runUntil(() => scene != null && human.playing);
		Engine.Step();
	}

	/// <summary>A new season at the human's turn start: the scene's own call.</summary>
	protected void nextTurnStart()
	{
		// Advancing the season moves turnCount on, so the manager's turn-begin and turn-end checks
		// see a new turn.
		gc.scenario.current.nextSeason();
		// The scene's private method is reached by reflection; if it is renamed, GetMethod returns
		// null and Invoke throws, which fails every test that uses it.
		typeof(GameScene).GetMethod("updateFlashInfosREvents", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(scene, null);
	}

	protected static List<TallenorFlashInfo> infos()
	{
		// The manager returns null rather than an empty array when the player has no infos (see
		// noEventIsListedForAPlayerBeforeAnyIsAdded).
		TallenorFlashInfo[] all = manager.infosEventsForPlayer(human.id);
		// Turning null into an empty list lets callers use Find and DoesNotContain without a null
		// check.
		return all == null ? new List<TallenorFlashInfo>() : new List<TallenorFlashInfo>(all);
	}

	protected HUDInfosEvent iconFor(TallenorFlashInfo info)
	{
		foreach (Transform child in strip.GetComponent<UIGrid>().GetChildList())
		{
			HUDInfosEvent icon = child.GetComponent<HUDInfosEvent>();
			// Icons are matched by reference, so only the very instance held by the manager
			// counts, not an equal copy.
			if (icon != null && object.ReferenceEquals(icon.infos, info))
				return icon;
		}
		return null;
	}

}

public class FlashInfoTests : GameWithFlashInfosTest
{
	/// <summary>Draws the event until its chance lets it happen (and it picks its target).</summary>
	protected static void drawUntilKept(TallenorFlashInfo info)
	{
		// The chance check fails on most calls, so the loop keeps drawing; after 100000 failures
		// the test stops and names the event type.
		int draws = 0;
		while (!info.randomDrawing(gc.scenario))
			Assert.True(++draws < 100000, info.type + " never drawn");
	}

	[Fact]
	public void humanTurnStartsDrawExecuteShowAndEndRandomEvents()
	{
		startGame();

		TallenorFlashInfo drawn = null;
		// Up to 100 turn starts are played until an event other than the scenario intro is listed;
		// the intro is left out explicitly by the filter below.
		for (int turn = 0; turn < 100 && drawn == null; turn++)
		{
			drawn = infos().Find(i => TallenorFlashInfoManager.isRandomEvent(i.type) && i.type != FlashInfoType.NationScenarioIntro);
			if (drawn == null)
				nextTurnStart();
		}
		Assert.NotNull(drawn);
		// turnBegin equal to the current turnCount shows the event was both drawn and executed at
		// this very turn start.
		Assert.True(drawn.executed);
		Assert.Equal(gc.scenario.turnCount, drawn.turnBegin);
		Assert.NotEqual(string.Empty, drawn.title);
		Assert.NotEqual(string.Empty, drawn.description);

		// the strip shows it; a click opens the window with its title and description
		Assert.True(strip.visible);
		HUDInfosEvent icon = iconFor(drawn);
		Assert.NotNull(icon);
		icon.OnClick();
		Assert.True(window.gameObject.activeSelf);
		Assert.Equal(drawn.title, window.title.text);
		Assert.Equal(drawn.description, window.description.text);

		// ended and dropped when its turns are over
		while (gc.scenario.turnCount < drawn.turnEnd)
		{
			// Until turnCount reaches turnEnd the event must still be live; the guard below stops
			// a run that never reaches its end.
			Assert.False(drawn.done);
			Assert.True(gc.scenario.turnCount < 200);
			nextTurnStart();
		}
		Assert.True(drawn.done);
		Assert.DoesNotContain(drawn, infos());
	}

	[Fact]
	public void gameStartShowsTheScenarioIntroOfTheHumansNation()
	{
		startGame();

		Nation england = human.nationId.toNation();
		TallenorFlashInfo intro = infos().Find(i => i.type == FlashInfoType.NationScenarioIntro);
		Assert.NotNull(intro);
		Assert.True(window.gameObject.activeSelf);
		Assert.Equal(england.nameF, window.title.text);
		Assert.Equal(TextParserUtil.parse(england.introDescription), window.description.text);
	}

	[Fact]
	public void aNationLeftWithoutRegionIsAnnouncedToTheHuman()
	{
		startGame();
		// Every region of nation 4 goes to the human's nation, so it holds none;
		// updateEliminatedPlayers marks it eliminated and the next turn start executes the
		// announcement.
		NationId japan = new NationId(4);
		foreach (RegionId id in gc.regions.regionsForNation(japan))
			id.toRegion().changeNationality(human.nationId, gc.scenario.year);

		scene.updateEliminatedPlayers();
		nextTurnStart();

		Assert.True(gc.players.playerForNation(japan).eliminated);
		TallenorFlashInfoNationEliminated info = (TallenorFlashInfoNationEliminated)infos().Find(i => i.type == FlashInfoType.NationEliminated);
		Assert.True(info.executed);
		Assert.Equal("Evt_Img_Jp_Eliminated.png", info.foreground);
		Assert.Contains(japan.toNation().nameAdjF, info.description);
		Assert.NotNull(iconFor(info));
	}

	[Fact]
	public void aTheaterConqueredInfoIsExecutedAndShownAtTheTurnStart()
	{
		startGame();
		// The info begins at the next turn, so it is not run when added; nextTurnStart executes it
		// and puts its icon in the strip.
		TallenorFlashInfoTheaterConquered info = new TallenorFlashInfoTheaterConquered(gc.scenario.turnCount + 1);
		info.setTheaterCompleted("Northern_Africa");
		manager.addFlashInfo(human.id, info);

		nextTurnStart();

		Assert.True(info.executed);
		Assert.Equal("Evt_Img_En_Theater_Conquered_Frame", info.foreground);
		Assert.Equal("Evt_Img_Theater_Conquered_Background_Northern_Africa", info.background);
		Assert.Contains("Northern_Africa", info.description);
		Assert.NotNull(iconFor(info));
	}

	[Fact]
	public void buyingPeaceFromAComputerAtWarSignsATreatyAnnouncedToTheHuman()
	{
		startGame();
		Nation england = human.nationId.toNation();
		Nation germany = new NationId(1).toNation();
		// Starting from war with Germany, the loan computed below is the amount that buys peace
		// from the computer player.
		gc.nations.setRelation(england.id, germany.id, NationRelationType.Enemy, 0);
		ulong loan = EconomicHelpOrder.loanAIEndWar(gc.nations.nationRelation(england.id, germany.id), human, gc.players.playerForNation(germany.id));
		// The treasury holds exactly the loan, so the order can be paid for.
		england.treasury = loan;

		new EconomicHelpOrder(human.id, new RegionId(9), loan).execute(human.id);

		Assert.Equal(NationRelationType.Neutral, gc.nations.nationRelation(england.id, germany.id).type);
		TallenorFlashInfoPeaceTreaty info = (TallenorFlashInfoPeaceTreaty)infos().Find(i => i.type == FlashInfoType.PeaceTreaty);
		Assert.Contains(england.nameAdjF, info.description);
		Assert.Contains(germany.nameAdjF, info.description);
		nextTurnStart();
		Assert.NotNull(iconFor(info));
	}

	static RegionId targetOf(TallenorFlashInfo info)
	{
		// An event's target region is read back through its dictionary form under the targetRegion
		// key.
		return (RegionId)info.toDictionary()["targetRegion"];
	}

	static uint armyIn(RegionId id)
	{
		// Life points of the region's army unit; navyIn below reads the navy the same way.
		return id.toRegion().unitIdForType(UnitType.Army).toUnit().lifePoints;
	}

	static uint navyIn(RegionId id)
	{
		return id.toRegion().unitIdForType(UnitType.Navy).toUnit().lifePoints;
	}

	[Fact]
	public void eachEventOfThePoolChangesWhatItsClassSaysAndItsEndUndoesIt()
	{
		loadScenario();
		ScenarioController sc = gc.scenario;
		Nation england = human.nationId.toNation();
		RegionId london = new RegionId(1), scotland = new RegionId(2), libya = new RegionId(16);
		// Several events of the pool are drawn only in spring (see the next test), so the scenario
		// must open in spring.
		Assert.Equal(SeasonType.Spring, sc.current.season);

		// income bonus / malus on an own region, undone at the end
		EconomicBoomRandomEvent boom = new EconomicBoomRandomEvent(0);
		drawUntilKept(boom);
		Region region = targetOf(boom).toRegion();
		Assert.True(region.nationId == england.id && !region.supplyCenter);
		uint income = region.income;
		boom.execute(sc);
		// The boom adds a tenth of base income with a floor of 500: base 3000 gives +500, base
		// 8000 gives +800.
		Assert.Equal(income + Math.Max(region.baseIncome / 10, 500u), region.income);
		boom.endExecute(sc);
		Assert.Equal(income, region.income);

		EconomicCrisisRandomEvent crisis = new EconomicCrisisRandomEvent(0);
		drawUntilKept(crisis);
		region = targetOf(crisis).toRegion();
		income = region.income;
		crisis.execute(sc);
		// The crisis takes a tenth of base income with no floor: base 8000 gives −800.
		Assert.Equal(income - region.baseIncome / 10, region.income);
		crisis.endExecute(sc);
		Assert.Equal(income, region.income);

		// income bonus of the nation, for good
		NewSourceIronRandomEvent iron = new NewSourceIronRandomEvent(0);
		drawUntilKept(iron);
		iron.execute(sc);
		Assert.True(iron.isPermanent);
		Assert.Equal(500000d, england.bonuses.addBonusValues(BonusType.Income));
		iron.endExecute(sc);
		Assert.Equal(0d, england.bonuses.addBonusValues(BonusType.Income));

		// unit costs down / up by 10 % (at least 1000), back at the end
		ulong armyCost = england.costForUnitType(UnitType.Army, 1), navyCost = england.costForUnitType(UnitType.Navy, 1);
		// The step is a tenth of the unit cost with a floor of 1000: a cost of 8000 moves by 1000,
		// a cost of 25000 by 2500.
		ulong armyStep = Math.Max(armyCost / 10, 1000), navyStep = Math.Max(navyCost / 10, 1000);
		NationalPrideRandomEvent pride = new NationalPrideRandomEvent(0);
		pride.execute(sc);
		Assert.Equal(armyCost - armyStep, england.costForUnitType(UnitType.Army, 1));
		Assert.Equal(navyCost - navyStep, england.costForUnitType(UnitType.Navy, 1));
		pride.endExecute(sc);
		Assert.Equal(armyCost, england.costForUnitType(UnitType.Army, 1));
		LowNatalityRandomEvent natality = new LowNatalityRandomEvent(0);
		natality.execute(sc);
		Assert.Equal(armyCost + armyStep, england.costForUnitType(UnitType.Army, 1));
		Assert.Equal(navyCost + navyStep, england.costForUnitType(UnitType.Navy, 1));
		natality.endExecute(sc);
		Assert.Equal(armyCost, england.costForUnitType(UnitType.Army, 1));
		Assert.Equal(navyCost, england.costForUnitType(UnitType.Navy, 1));

		// units gained / lost in the supply center (a port: London)
		uint army = armyIn(london), navy = navyIn(london);
		// These four events need no draw and act on London cumulatively: navy +5 then −1 gives +4,
		// army +15 then −1 gives +14.
		new EnthousiasmNavyRandomEvent(0).execute(sc);
		Assert.Equal(navy + 5, navyIn(london));
		new EnthousiasmArmyRandomEvent(0).execute(sc);
		Assert.Equal(army + 15, armyIn(london));
		new DesertionRandomEvent(0).execute(sc);
		Assert.Equal(army + 14, armyIn(london));
		new MagazineExplosionRandomEvent(0).execute(sc);
		Assert.Equal(navy + 4, navyIn(london));

		// a fort built, a fort ruined (the only fortified own region out of supply centers)
		CivilDefenseRandomEvent civil = new CivilDefenseRandomEvent(0);
		drawUntilKept(civil);
		Assert.False(targetOf(civil).toRegion().fortified);
		civil.execute(sc);
		Assert.True(targetOf(civil).toRegion().fortified);
		// Leaving Scotland as England's only fortified region forces the fort-ruin draw to pick
		// it.
		foreach (RegionId id in gc.regions.regionsForNation(england.id))
			id.toRegion().fortified = id == scotland;
		FortRuinedRandomEvent ruin = new FortRuinedRandomEvent(0);
		drawUntilKept(ruin);
		Assert.Equal(scotland, targetOf(ruin));
		ruin.execute(sc);
		Assert.False(scotland.toRegion().fortified);

		// army losses in an own region
		LocalUnrestRandomEvent unrest = new LocalUnrestRandomEvent(0);
		drawUntilKept(unrest);
		army = armyIn(targetOf(unrest));
		unrest.execute(sc);
		Assert.Equal(army - 1, armyIn(targetOf(unrest)));
		LocalRevoltRandomEvent revolt = new LocalRevoltRandomEvent(0);
		drawUntilKept(revolt);
		Assert.False(targetOf(revolt).toRegion().supplyCenter);
		army = armyIn(targetOf(revolt));
		revolt.execute(sc);
		// The revolt halves the army with integer division: 5 life points become 2.
		Assert.Equal(army / 2, armyIn(targetOf(revolt)));

		// the adjacent minor region (Libya, by Egypt) joins, then rises as a conquered region
		ExpansionProtectoratRandomEvent expansion = new ExpansionProtectoratRandomEvent(0);
		drawUntilKept(expansion);
		Assert.Equal(libya, targetOf(expansion));
		expansion.execute(sc);
		Assert.Equal(england.id, libya.toRegion().nationId);
		GeneralUprisingRandomEvent uprising = new GeneralUprisingRandomEvent(0);
		drawUntilKept(uprising);
		Assert.Equal(libya, targetOf(uprising));
		uprising.execute(sc);
		// After the uprising, Libya is left with an army of 1 life point.
		Assert.Equal(1u, armyIn(libya));

		// exact spy data on a minor region
		SuperSpyRandomEvent spy = new SuperSpyRandomEvent(0);
		drawUntilKept(spy);
		spy.execute(sc);
		region = targetOf(spy).toRegion();
		Assert.True(region.nationId.toNation().isMinor);
		Assert.True(region.spied);
		// The spy data stores the exact army count, not an estimate.
		Assert.Equal(armyIn(region.id), human.spyDataForRegionId(region.id).armyCount);
	}

	[Fact]
	public void anEventOutOfItsSeasonIsNotDrawnNorExecuted()
	{
		loadScenario();
		// Spring offers 16 events and summer 12; the four spring-only types below must be missing
		// from the summer list.
		List<FlashInfoType> spring = new List<TallenorFlashInfo>(TallenorFlashInfoManager.updateRandomEventList(SeasonType.Spring)).ConvertAll(i => i.type);
		List<FlashInfoType> summer = new List<TallenorFlashInfo>(TallenorFlashInfoManager.updateRandomEventList(SeasonType.Summer)).ConvertAll(i => i.type);
		Assert.Equal(16, spring.Count);
		Assert.Equal(12, summer.Count);
		foreach (FlashInfoType springOnly in new[] { FlashInfoType.EconomicBoom, FlashInfoType.LocalUnrest, FlashInfoType.LocalRevolt, FlashInfoType.GeneralUprising })
			Assert.DoesNotContain(springOnly, summer);

		// kept in spring, the boom does nothing when it runs in summer
		EconomicBoomRandomEvent boom = new EconomicBoomRandomEvent(0);
		drawUntilKept(boom);
		uint income = targetOf(boom).toRegion().income;
		// The season changes after the draw, so execute checks the season again: the event is not
		// marked executed and the income stays as it was.
		gc.scenario.current.setSeason(SeasonType.Summer);
		boom.execute(gc.scenario);
		Assert.False(boom.executed);
		Assert.Equal(income, targetOf(boom).toRegion().income);
	}

	[Theory]
	[InlineData(typeof(NationalPrideRandomEvent))]
	[InlineData(typeof(LowNatalityRandomEvent))]
	public void theManagerEndsAnEventWhenItsTurnsAreOverAndItsBonusGoes(Type eventType)
	{
		loadScenario();
		// Both cost events are built by reflection with begin turn 0; the variable name pride is
		// used for either type.
		TallenorFlashInfo pride = (TallenorFlashInfo)Activator.CreateInstance(eventType, 0);
		manager.addFlashInfo(human.id, pride);
		Nation england = human.nationId.toNation();
		ulong cost = england.costForUnitType(UnitType.Army, 1);

		// The first update executes the event at once, which changes the army cost.
		manager.updateFlashInfos(gc.scenario);
		Assert.True(pride.executed);
		Assert.NotEqual(cost, england.costForUnitType(UnitType.Army, 1));
		// For the turns before turnEnd the event stays listed: with a turnEnd of 4 it is kept
		// through updates 1 to 3 and ended on the next one.
		for (int turn = 1; turn < pride.turnEnd; turn++)
		{
			gc.scenario.current.nextSeason();
			manager.updateFlashInfos(gc.scenario);
			Assert.Contains(pride, infos());
		}
		gc.scenario.current.nextSeason();
		manager.updateFlashInfos(gc.scenario);

		Assert.True(pride.done);
		Assert.DoesNotContain(pride, infos());
		// Ending the event removes its bonus, so none is left and the army cost is back to its
		// first value.
		Assert.Equal(0, england.bonuses.count);
		Assert.Equal(cost, england.costForUnitType(UnitType.Army, 1));
	}

	[Fact]
	public void aPermanentEventDrawnAtATurnStartStaysAndKeepsItsBonus()
	{
		loadScenario();
		TallenorFlashInfo iron = null;
		while (iron == null)
		{
			// Drawing is random per turn start; after 20000 turns without a NewSourceIron draw the
			// test fails.
			Assert.True(gc.scenario.turnCount < 20000);
			gc.scenario.current.nextSeason();
			manager.updateFlashInfos(gc.scenario);
			iron = infos().Find(i => i.type == FlashInfoType.NewSourceIron);
		}
		for (int turn = 0; turn < 8; turn++)
		{
			gc.scenario.current.nextSeason();
			manager.updateFlashInfos(gc.scenario);
		}
		Assert.Contains(iron, infos());
		// The bonus is keyed by the event type's name and is still there eight turns later.
		Assert.True(human.nationId.toNation().bonuses.contains(FlashInfoType.NewSourceIron.ToString()));
	}

	[Fact]
	public void noEventIsListedForAPlayerBeforeAnyIsAdded()
	{
		loadScenario();
		// All three queries return null, not empty arrays, before any info has been added.
		Assert.Null(manager.infosEventsForPlayer(human.id));
		Assert.Null(manager.infosEventsNotShownForPlayer(human.id));
		Assert.Null(manager.infosEventsNewForPlayer(human.id, gc.scenario));
	}

	[Fact]
	public void aTreasuryLossBeyondTheTreasuryEmptiesIt()
	{
		loadScenario();
		Nation england = human.nationId.toNation();
		england.treasury = 4000;
		TreasuryChangeRandomEvent loss = new TreasuryChangeRandomEvent(0);
		// Min and max are both −10, so the drawn change has only one possible value.
		loss.fromDictionary(new Dictionary<string, object> { { "treasuryKValueMin", -10L }, { "treasuryKValueMax", -10L } });

		loss.execute(gc.scenario);

		// A loss larger than the 4000 held empties the treasury instead of leaving an underflowed
		// unsigned value.
		Assert.Equal(0ul, england.treasury);
	}

	[Fact]
	public void flashInfosAreSavedWithAGameAndLoadedBack()
	{
		loadScenario();
		EconomicBoomRandomEvent boom = new EconomicBoomRandomEvent(0);
		drawUntilKept(boom);
		// The boom runs from turn 0 to turn 4; the load must bring back its turnEnd of 4 and its
		// executed state.
		boom.setTurnBeginEnd(0, 4);
		boom.execute(gc.scenario);
		TallenorFlashInfoNationEliminated eliminated = new TallenorFlashInfoNationEliminated(0);
		eliminated.nationEliminated = new NationId(4);
		eliminated.execute(gc.scenario);
		manager.addFlashInfo(human.id, boom);
		manager.addFlashInfo(human.id, eliminated);
		// The intro is added too, yet only two infos come back from the load, so the intro is not
		// restored and the other two keep their order.
		manager.addFlashInfo(human.id, new TallenorFlashInfoNationScenarioIntro(0));

		// The save goes to a folder under the test's temporary directory, and the later load reads
		// it back from there.
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(tempDir, "save", string.Empty);
		gc.scenario.save(true);
		// Resetting the manager empties it, so whatever is listed afterwards came from the saved
		// game alone.
		manager.reset();
		Assert.True(gc.scenario.load(false));

		List<TallenorFlashInfo> loaded = infos();
		Assert.Equal(2, loaded.Count);
		Assert.Equal(FlashInfoType.EconomicBoom, loaded[0].type);
		Assert.Equal(4, loaded[0].turnEnd);
		Assert.True(loaded[0].executed);
		Assert.Equal(boom.description, loaded[0].description);
		TallenorFlashInfoNationEliminated back = (TallenorFlashInfoNationEliminated)loaded[1];
		Assert.Equal(new NationId(4), back.nationEliminated);
		Assert.Equal(eliminated.description, back.description);
	}
}
