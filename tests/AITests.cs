// Computer players. AIRuleTests: the shipped scenario loaded as a new game (England
// human, the others computer); TallenorIA's rules with Germany (player 1) playing, and peace bought
// from a computer at war. AITurnTests: whole turns and seasons through the game scene's turn flow.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test has the computer's rules play once, and then checks the orders that were left and the
/// money spent, through the order lists and the statistics.
/// </summary>
public class AIRuleTests : OrderGameTest
{
	Player germany
	{
		get { return gc.players.playerAtIndex(1); }
	}

	/// <summary>
	/// The player is made current before it gets a fresh TallenorIA. The assert requires that
	/// playIA has finished when it returns, so a test can read the orders at once without stepping
	/// the engine.
	/// </summary>
	void play(Player player)
	{
		gc.players.current = player;
		player.setIA(new TallenorIA());
		player.playIA(gc.scenario);
		Assert.False(player.isIAWorking());
	}

	/// <summary>
	/// The cast expects every order of the player to be a move; any other kind throws
	/// InvalidCastException. A null array from ordersForPlayer gives an empty list.
	/// </summary>
	List<MoveOrder> moves(Player player)
	{
		List<MoveOrder> list = new List<MoveOrder>();
		Order[] orders = gc.orders.ordersForPlayer(player.id);
		if (orders != null)
			foreach (Order o in orders)
				list.Add((MoveOrder)o);
		return list;
	}

	[Fact]
	public void aHumanBuysPeaceFromAComputerAtWarThroughTheEconomicHelpWindow()
	{
		Nation en = nation(0), fr = nation(2);
		gc.nations.setRelation(en.id, fr.id, NationRelationType.Enemy, 0);
		// The expected cost comes from loanAIEndWar on the same relation and players before the
		// window opens, so the last assert compares against that figure rather than a fixed
		// number.
		ulong treasury = en.treasury, loan = EconomicHelpOrder.loanAIEndWar(gc.nations.nationRelation(en.id, fr.id), gc.players.current, gc.players.playerAtIndex(2));
		select(4);
		// The callback hands the window every widget it reads: the slider wired to
		// onHelpSliderValueChange, the two labels, the peace button, the sprite and the root for
		// the impossible-peace case.
		GUIEconomicHelp gui = open<GUIEconomicHelp>(gc.showGUIEconomicHelp, "S_GUI_EconomicHelp", g =>
		{
			g.ecoHelpSlider = slider(g.onHelpSliderValueChange);
			g.helpValue = widget<UILabel>();
			g.playerTreasuryValue = widget<UILabel>();
			g.peaceButton = widget<UIButton>();
			g.economicHelp = widget<UISprite>();
			g.impossiblePeaceRoot = new GameObject("ImpossiblePeace");
		});
		Assert.True(gui.peaceButton.gameObject.activeSelf);

		// The loan is computed before the help is applied. Afterwards the relation must be Neutral
		// and England's treasury must be lower by exactly the loan, no more.
		gui.computeLoanAIEndWar();
		gui.onApplyEconomicHelp();

		Assert.Equal(NationRelationType.Neutral, gc.nations.nationsRelation(en, fr));
		Assert.Equal(treasury - loan, en.treasury);
	}

	[Fact]
	public void thePredilectionTheaterDebugCommandReadsAndSetsThePeaceValue()
	{
		// Both values are saved: the war value must come out untouched, and the peace value is put
		// back at the end because Preferences is static and a 7 would carry into later tests.
		int war = Preferences.aiPresenceCountPredilectionTheaterWar, peace = Preferences.aiPresenceCountPredilectionTheaterPeace;
		// With only a name, the command reads the value: its message ends with " : " and the
		// current peace value.
		Assert.EndsWith(" : " + peace, DebugCommandPreferences.aiPresenceCountPredilectionTheater(new[] { "cmd", "Peace" }).message);
		DebugCommandPreferences.aiPresenceCountPredilectionTheater(new[] { "cmd", "Peace", "7" });
		Assert.Equal(7, Preferences.aiPresenceCountPredilectionTheaterPeace);
		Assert.Equal(war, Preferences.aiPresenceCountPredilectionTheaterWar);
		Preferences.aiPresenceCountPredilectionTheaterPeace = peace;
	}

	[Fact]
	public void itSpendsItsSharesOfTheTreasuryAndNoMore()
	{
		Nation de = nation(1);
		de.treasury = 2500000;

		play(germany);

		// the army's share (50 %) would buy 69 life points at 18,000: armyMaxGenerated keeps 50;
		// fortification and eco help are under their thresholds, Berlin has no port for a navy;
		// spying (10 %, threshold 2M) pays one unfortified region
		Assert.Equal(1, stats.nbOrdersForType(0, germany.id, OrderType.Build));
		// The one build order costs 50 × 18,000 = 900,000.
		Assert.Equal(50 * 18000, stats.orderTreasurySpent(0, germany.id, OrderType.Build));
		Assert.Equal(0, stats.nbOrdersForType(0, germany.id, OrderType.Fortify));
		Assert.Equal(1, stats.nbOrdersForType(0, germany.id, OrderType.Spy));
		// 2,500,000 − 900,000 − 200,000 = 1,400,000. The 200,000 is the single spy order: the 10 %
		// share is 250,000, which pays for one region at that price but not two.
		Assert.Equal(2500000ul - 50 * 18000 - 200000, de.treasury);
	}

	[Fact]
	public void itKeepsTheGarrisonOfEveryRegionItMovesFrom()
	{
		// Every player except id 0 (the human) gets its turn before any move is checked.
		foreach (Player player in gc.players.list)
			if (player.id.value.Value != 0)
				play(player);

		int count = 0;
		foreach (Player player in gc.players.list)
			foreach (MoveOrder move in moves(player))
			{
				Region origin = move.regionOriginId.toRegion();
				// A supply centre must keep at least 6 army life points and any other region 2.
				// These are read once all computers have played.
				uint garrison = origin.supplyCenter ? 6u : 2u;
				Assert.True(lp(origin, UnitType.Army) >= garrison, origin.name + " left with " + lp(origin, UnitType.Army));
				count++;
			}
		// This keeps the test from passing when no computer ordered any move at all.
		Assert.True(count > 0);
	}

	[Fact]
	public void itAttacksAWeakerNeighbourAndLeavesAStrongerOne()
	{
		// at war with France and Poland; spies tell Paris holds 60, Poland 3
		gc.nations.setRelation(nation(1).id, nation(2).id, NationRelationType.Enemy, 0);
		gc.nations.setRelation(nation(1).id, nation(8).id, NationRelationType.Enemy, 0);
		germany.addSpyDatas(region(4).id, new SpyData(0, 60, 0, 0f, 0f, 0f, gc.scenario.year));
		germany.addSpyDatas(region(11).id, new SpyData(0, 3, 0, 0f, 0f, 0f, gc.scenario.year));
		Order.addLifePointsToRegion(region(8), UnitType.Army, 80);

		play(germany);

		List<MoveOrder> orders = moves(germany);
		// Region 11 (3 spied) must receive an Attack. Region 4 (60 spied) must receive no order of
		// any type.
		Assert.Contains(orders, m => m.regionDestinationId.value == 11 && m.type == OrderType.Attack);
		Assert.DoesNotContain(orders, m => m.regionDestinationId.value == 4);
	}
}

/// <summary>
/// England human, the five other majors computer, played through the game scene's turn flow: the
/// computers' turns run in GameScene.executeAndWaitIAWatchDog.
/// </summary>
public class AITurnTests : GameSceneTest
{
	/// <summary>
	/// Each season's line of builds, moves and captures is written to the test output.
	/// </summary>
	readonly Xunit.Abstractions.ITestOutputHelper output;

	public AITurnTests(Xunit.Abstractions.ITestOutputHelper output)
	{
		this.output = output;
	}

	/// <summary>
	/// The player types follow index order, so index 0 is the human and 1 to 5 are computers.
	/// </summary>
	void launchOneHumanFiveComputers()
	{
		launch(PlayerType.Human, PlayerType.Computer, PlayerType.Computer, PlayerType.Computer, PlayerType.Computer, PlayerType.Computer);
		gc.userProfile.showTutorial = false;
		gc.userProfile.enableAnimations = false;
	}

	/// <summary>The human's turn: it opens and ends with no order; returns at the pre-battle box.</summary>
	void humanEndsTurn()
	{
		// This is a precondition: the turn must be the human's (id 0) when this is called.
		Assert.Equal(0u, current.id.value.Value);
		infoBox.onClose();
		Engine.Step();
		scene.onNextPlayerButton();
		// the alert on moves left, answered OK
		GUIMessageBox box = GameObject.Find("S_GUI_MessageBox").GetComponent<GUIMessageBox>();
		box.Title = new GameObject("Title").AddComponent<UILabel>();
		box.Message = new GameObject("Message").AddComponent<UILabel>();
		box.CancelButton = new GameObject("Cancel");
		box.DontShowButton = new GameObject("DontShow");
		Engine.Step();
		box.ok();
		// When the start-battle text shows, every computer turn has already run inside the scene's
		// turn flow.
		runUntil(() => infoBox.isVisible && infoBox.message.text == LocalizeManager.Instance.strFor(LocalizedStrCode.GUIInfoBox_StartBattle));
	}

	/// <summary>Closes the pre-battle box: the season's orders are carried out, the human's turn comes again.</summary>
	void fightSeason()
	{
		infoBox.onClose();
		// This waits for the box to show again with player 0 current, meaning the season's orders
		// have been carried out.
		runUntil(() => infoBox.isVisible && current.id.value.Value == 0);
	}

	[Fact]
	public void eachComputerPlaysItsTurnAndPassesItOn()
	{
		launchOneHumanFiveComputers();
		// The array is indexed by player index; slot 0 (the human) stays unused.
		ulong[] start = new ulong[6];
		for (int i = 1; i < 6; i++)
			start[i] = gc.players.playerAtIndex(i).nationId.toNation().treasury;

		humanEndsTurn();

		// The last computer to play, id 5, is still current when the pre-battle box shows.
		Assert.Equal(5u, current.id.value.Value);
		int moves = 0;
		for (int i = 1; i < 6; i++)
		{
			Player player = gc.players.playerAtIndex(i);
			Assert.False(player.isIAWorking());
			moves += gc.orders.orderCountForPlayer(player.id);
			Assert.True(MonoSingleton<StatisticsManager>.Instance.nbOrdersForType(0, player.id, OrderType.Build) > 0, player.name + " built nothing");
			ulong spent = start[i] - player.nationId.toNation().treasury;
			// The multiplication comes first so integer division keeps precision: a start of
			// 1,000,000 allows at most 950,000. If the treasury grew instead, the unsigned
			// subtraction wraps to a huge value and the bound fails.
			Assert.True(spent > 0 && spent <= start[i] * 95 / 100, player.name + " spent " + spent + " of " + start[i]);
		}
		Assert.True(moves > 0);

		fightSeason();
		// One season after launch, the scenario must be in Summer, and each computer's orders must
		// be gone.
		Assert.Equal(SeasonType.Summer, gc.scenario.current.season);
		for (int i = 1; i < 6; i++)
			Assert.Equal(0, gc.orders.orderCountForPlayer(gc.players.playerAtIndex(i).id));
	}

	[Fact]
	public void oneHumanAndFiveComputersPlaySixSeasons()
	{
		launchOneHumanFiveComputers();
		StatisticsManager stats = MonoSingleton<StatisticsManager>.Instance;
		int battles = 0, taken = 0;
		for (int turn = 0; turn < 6; turn++)
		{
			// Owners are recorded before each turn. Only regions with a valid nation are kept, so
			// taking an unowned region is not counted.
			Dictionary<Region, uint> owners = new Dictionary<Region, uint>();
			foreach (Region r in gc.regions.list)
				if (r.nationId.valid())
					owners[r] = r.nationId.value.Value;

			humanEndsTurn();
			// The line is built before the fight, while this turn's statistics index (turn) still
			// matches the orders that were just given.
			string line = gc.scenario.current.season + " " + gc.scenario.year + ":";
			for (int i = 1; i < 6; i++)
			{
				Player p = gc.players.playerAtIndex(i);
				line += " " + p.nationId.toNation().alias + " build " + stats.nbOrdersForType(turn, p.id, OrderType.Build) +
					" fortify " + stats.nbOrdersForType(turn, p.id, OrderType.Fortify) + " spy " + stats.nbOrdersForType(turn, p.id, OrderType.Spy) +
					" help " + stats.nbOrdersForType(turn, p.id, OrderType.EconomicHelp) + " moves " + gc.orders.orderCountForPlayer(p.id) + ";";
			}
			fightSeason();

			// Each fought season must advance turnCount by exactly one, so the loop's turn index
			// stays aligned with the statistics.
			Assert.Equal(turn + 1, gc.scenario.turnCount);
			foreach (Player p in gc.players.list)
			{
				Assert.Equal(0, gc.orders.orderCountForPlayer(p.id));
				battles += stats.nbBattle(turn, p.id);
			}
			foreach (KeyValuePair<Region, uint> pair in owners)
				if (pair.Key.nationId.value.Value != pair.Value)
				{
					line += " " + pair.Key.name + " taken by " + pair.Key.nationId.toNation().alias + ";";
					taken++;
				}
			output.WriteLine(line);
		}
		output.WriteLine(battles + " battles, " + taken + " regions changed hands");
		// peace lasts aiStandardPeaceTurnDuration (4) seasons: the computers attack in the second year
		Assert.True(battles > 0);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void withAnimationsTheSeasonsOrdersAreClearedWhetherPlayedOrSkipped(bool skipped)
	{
		launchOneHumanFiveComputers();
		gc.userProfile.enableAnimations = true;
		humanEndsTurn();
		// The assert makes sure player 2 has orders, so the later check that all orders are
		// cleared is not empty.
		Assert.True(gc.orders.orderCountForPlayer(gc.players.playerAtIndex(2).id) > 0);

		// animations skipped with the key held
		Input.SetKey(Preferences.keyShortcutJumpAnimations, skipped);
		fightSeason();
		// The key is released before the asserts because Input is static, and a held key would
		// carry into later tests.
		Input.SetKey(Preferences.keyShortcutJumpAnimations, false);

		Assert.Equal(SeasonType.Summer, gc.scenario.current.season);
		foreach (Player p in gc.players.list)
			Assert.Equal(0, gc.orders.orderCountForPlayer(p.id));
	}
}
