// The Spring commands and the moves, each given through its window as the player does it: the
// window's scene opened by the GameController, its widgets given where the scene would, then the
// handler its button calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A game of the shipped scenario loaded as a new game: England (player 0) plays, the others are the computer's.</summary>
public abstract class OrderGameTest : GameTest
{
	/// <summary>
	/// Shared by all the tests of a class; each test gets a fresh instance from the constructor.
	/// </summary>
	protected readonly GameController gc;

	protected OrderGameTest()
	{
		// The fixed seed makes the dice repeat, so the exact losses that the battle tests expect
		// come out the same on every run.
		UnityEngine.Random.InitState(4);
		gc = GameController.Instance;
		gc.userProfile.showTutorial = false;
		// Every test stops here unless the scenario of the Europe1936 maps folder loads as a new
		// game.
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToGameMapsDir, "Europe1936", string.Empty);
		Assert.True(gc.scenario.load(true));
		// The statistics manager is pointed at the loaded scenario before any order is given, so
		// the orders and battles of the tests are recorded there.
		MonoSingleton<StatisticsManager>.Instance.setCurrentScenario(gc.scenario.current);
		foreach (Player player in gc.players.list)
			player.playerType = player.id.value.Value == 0 ? PlayerType.Human : PlayerType.Computer;
		gc.players.current = gc.players.playerAtIndex(0);
	}

	protected Region region(uint id)
	{
		return gc.regions.regionWithId(new RegionId(id));
	}

	protected Nation nation(uint id)
	{
		return new NationId(id).toNation();
	}

	protected static uint lp(Region r, UnitType type)
	{
		return Order.lifePointsInRegion(r, type);
	}

	/// <summary>Selects a region as a click on its view does.</summary>
	protected void select(uint id)
	{
		// Each call makes a new view whose regionId is the id as a string, which selectRegion
		// reads as a click would give it.
		RegionView view = new GameObject("view" + id).AddComponent<RegionView>();
		view.regionId = id.ToString();
		gc.regions.selectRegion(view, true);
	}

	/// <summary>Opens a window's scene and gives its script the widgets before its Start runs.</summary>
	protected T open<T>(Action show, string sceneName, Action<T> wire) where T : MonoBehaviour
	{
		// show opens the window's scene; the script is found on its root by name, given its
		// widgets, and only then does Engine.Step run its Start, which needs them.
		show();
		GameObject root = GameObject.Find(sceneName);
		Assert.NotNull(root);
		T window = root.GetComponent<T>();
		wire(window);
		Engine.Step();
		return window;
	}

	protected static T widget<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	protected static UISlider slider(EventDelegate.Callback onChange)
	{
		// The collider and the onChange callback make a change of value call the window's handler,
		// as dragging the slider does.
		UISlider s = widget<UISlider>();
		s.gameObject.AddComponent<BoxCollider>();
		s.onChange.Add(new EventDelegate(onChange));
		return s;
	}

	protected string alertShown()
	{
		// Null while no message box is open; otherwise the message the AlertManager shows.
		return GameObject.Find("S_GUI_MessageBox") == null ? null : MonoSingleton<AlertManager>.Instance.message;
	}

	protected string notEnoughTreasury
	{
		get { return LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_NotEnoughTreasury_Msg); }
	}

	protected StatisticsManager stats
	{
		get { return MonoSingleton<StatisticsManager>.Instance; }
	}
}

public class CommandTests : OrderGameTest
{
	GUIBuildForces openBuild()
	{
		// The build window needs a slider and labels for each unit type and a treasury label
		// before it starts.
		return open<GUIBuildForces>(gc.showGUIBuildForces, "S_GUI_BuildForces", g =>
		{
			g.armySlider = slider(g.onArmySliderValueChange);
			g.navySlider = slider(g.onNavySliderValueChange);
			g.armySliderValue = widget<UILabel>();
			g.navySliderValue = widget<UILabel>();
			g.armyCostValue = widget<UILabel>();
			g.navyCostValue = widget<UILabel>();
			g.playerTreasuryValue = widget<UILabel>();
		});
	}

	[Fact]
	public void buildInOwnSupplyCenterPaysAndRaisesArmyAndNavy()
	{
		Region england = region(1);
		Nation en = nation(0);
		uint army = lp(england, UnitType.Army), navy = lp(england, UnitType.Navy);
		ulong treasury = en.treasury;
		select(1);
		GUIBuildForces gui = openBuild();

		// Small fractions of each slider's range build some army and navy; the cost is checked
		// against costForUnitType of what was actually built.
		gui.armySlider.value = 0.1f;
		gui.navySlider.value = 0.05f;
		gui.onValidate();

		uint builtArmy = lp(england, UnitType.Army) - army;
		uint builtNavy = lp(england, UnitType.Navy) - navy;
		Assert.True(builtArmy > 0 && builtNavy > 0);
		Assert.Equal(treasury - en.costForUnitType(UnitType.Army, builtArmy) - en.costForUnitType(UnitType.Navy, builtNavy), en.treasury);
		// Building army and navy records two build orders, one per unit type.
		Assert.Equal(2, stats.nbOrdersForType(0, gc.players.current.id, OrderType.Build));
		Assert.Equal((int)(treasury - en.treasury), stats.treasurySpent(0, gc.players.current.id));
		// The window closes on the step after onValidate.
		Engine.Step();
		Assert.Null(GameObject.Find("S_GUI_BuildForces"));
	}

	[Fact]
	public void fortifyPaysAndFortifiesTheRegion()
	{
		Region scotland = region(2);
		ulong treasury = nation(0).treasury;
		select(2);
		GUIFortify gui = open<GUIFortify>(gc.showGUIFortify, "S_GUI_Fortify", g => g.playerTreasuryValue = widget<UILabel>());

		gui.onApplyFortification();

		Assert.True(scotland.fortified);
		// Scotland is charged the fixed fortification price.
		Assert.Equal(treasury - Preferences.fortifyAmount, nation(0).treasury);
		Assert.Equal(1, stats.nbOrdersForType(0, gc.players.current.id, OrderType.Fortify));
	}

	[Fact]
	public void spyPaysAndGivesApproximateFiguresOncePerYear()
	{
		Region normandy = region(3);
		ulong treasury = nation(0).treasury;
		select(3);
		GUISpy gui = open<GUISpy>(gc.showGUISpy, "S_GUI_Spy", g => g.spyPriceValue = widget<UILabel>());

		gui.onApplySpy();

		// Normandy is not fortified, so the unfortified spying price is charged.
		Assert.Equal(treasury - Preferences.spyUnfortifiedRegionCost, nation(0).treasury);
		SpyData data = gc.players.current.spyDataForRegionId(normandy.id);
		Assert.NotNull(data);
		// Spying gives estimates: income within 10% and units within 20% of the true values.
		Assert.InRange(data.economicValue, normandy.income * 0.9, normandy.income * 1.1);
		Assert.InRange(data.armyCount, lp(normandy, UnitType.Army) * 0.8, lp(normandy, UnitType.Army) * 1.2);
		Assert.InRange(data.navyCount, lp(normandy, UnitType.Navy) * 0.8, lp(normandy, UnitType.Navy) * 1.2);
		// The spy is recorded for the year, which is what limits spying on a region to once a
		// year.
		Assert.True(gc.players.current.spiedOnYear(normandy.id, gc.scenario.year));
		Assert.NotNull(GameObject.Find("S_GUI_RegionInfos"));
	}

	GUIEconomicHelp openEconomicHelp()
	{
		return open<GUIEconomicHelp>(gc.showGUIEconomicHelp, "S_GUI_EconomicHelp", g =>
		{
			g.ecoHelpSlider = slider(g.onHelpSliderValueChange);
			g.helpValue = widget<UILabel>();
			g.playerTreasuryValue = widget<UILabel>();
			// The peace button is given so the test can see whether the window shows it.
			g.peaceButton = widget<UIButton>();
		});
	}

	[Fact]
	public void economicHelpToAMinorRaisesItsArmyByTheRule()
	{
		Region spain = region(6);
		Assert.True(spain.nationId.toNation().isMinor);
		uint army = lp(spain, UnitType.Army);
		ulong treasury = nation(0).treasury;
		select(6);
		GUIEconomicHelp gui = openEconomicHelp();

		// The quarter of the slider's range pays some loan; paid / economicHelpLoanStep counts
		// whole steps, with integer division, and each step adds
		// economicHelpMinorBuildCountLifePointPerStep to Spain's army: 3 steps add three times
		// that amount.
		gui.ecoHelpSlider.value = 0.25f;
		gui.onApplyEconomicHelp();

		ulong paid = treasury - nation(0).treasury;
		Assert.True(paid > 0);
		Assert.Equal(army + (uint)(paid / Preferences.economicHelpLoanStep) * Preferences.economicHelpMinorBuildCountLifePointPerStep, lp(spain, UnitType.Army));
		Assert.Equal((int)paid, stats.totalRegionEconomicHelpCashAmount(0, gc.players.current.id, spain));
	}

	[Fact]
	public void economicHelpToAMajorAtWarBuysPeaceAtTheLoanTheComputerAsks()
	{
		Nation fr = nation(2);
		// England and France (nation 2) are set at war so the window offers peace; region 3 is
		// selected and the payment is expected to reach France's treasury.
		gc.nations.setRelation(nation(0).id, fr.id, NationRelationType.Enemy, 0);
		ulong treasury = nation(0).treasury, frTreasury = fr.treasury;
		// The loan the computer asks to end the war is computed beforehand from the relation and
		// the two players.
		ulong loan = EconomicHelpOrder.loanAIEndWar(gc.nations.nationRelation(nation(0).id, fr.id), gc.players.current, gc.players.playerForNation(fr.id));
		select(3);
		GUIEconomicHelp gui = openEconomicHelp();
		Assert.True(gui.peaceButton.gameObject.activeSelf);

		// computeLoanAIEndWar sets the asked loan; the amount paid may exceed it by at most one
		// loan step, and France receives exactly what England pays.
		gui.computeLoanAIEndWar();
		gui.onApplyEconomicHelp();

		ulong paid = treasury - nation(0).treasury;
		Assert.InRange(paid, loan, loan + Preferences.economicHelpLoanStep);
		Assert.Equal(frTreasury + paid, fr.treasury);
		Assert.Equal(NationRelationType.Neutral, gc.nations.nationsRelation(nation(0), fr));
	}

	GUISubversion openSubversion()
	{
		return open<GUISubversion>(gc.showGUISubversion, "S_GUI_Subversion", g => g.subversionSlider = slider(g.onSubversionSliderValueChange));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void subversionPaysEachTryAndSucceedsWhenItWeakensTheArmy(bool armed)
	{
		Region spain = region(6);
		if (!armed)
			Order.unitInRegion(spain, UnitType.Army).setLifePoints(0);
		uint army = lp(spain, UnitType.Army);
		ulong treasury = nation(0).treasury;
		select(6);
		GUISubversion gui = openSubversion();

		// two tries: the second step of the slider
		gui.subversionSlider.value = 1f / (gui.subversionSlider.numberOfSteps - 1);
		gui.onApplySubversion();

		// Each try costs subversionAmountStep either way; an army loses 2 ×
		// subversionArmyLifePointsRemovedPerStep, and the region is subverted and the order
		// counted a success only when there was an army to weaken.
		Assert.Equal(armed ? army - 2 * Preferences.subversionArmyLifePointsRemovedPerStep : 0, lp(spain, UnitType.Army));
		Assert.Equal(treasury - 2 * Preferences.subversionAmountStep, nation(0).treasury);
		Assert.Equal(armed, spain.subverted);
		SubversionOrderResult result = Assert.IsType<SubversionOrderResult>(Assert.Single(stats.ordersForType(0, gc.players.current.id, OrderType.Subversion)));
		Assert.Equal(armed, result.succeed);
		Assert.Equal((int)(2 * Preferences.subversionAmountStep), stats.orderTreasurySpent(0, gc.players.current.id, OrderType.Subversion));
		Engine.Step();
		Assert.Null(GameObject.Find("S_GUI_Subversion"));
	}

	[Fact]
	public void moveAddsAnOrderAndItsArrowThenCancelGivesTheTroopsBack()
	{
		Region england = region(1);
		uint army = lp(england, UnitType.Army);
		GUIMoveForces gui = openMove(1, 2);

		// Half the slider moves half of England's army, which leaves the region at once.
		gui.armySlider.value = 0.5f;
		gui.onValidate();

		Order[] orders = gc.orders.ordersForPlayer(gc.players.current.id);
		MoveOrder move = Assert.IsType<MoveOrder>(Assert.Single(orders));
		Assert.Equal(OrderType.Move, move.type);
		Assert.True(move.movedArmyUnitLifePoints > 0);
		Assert.Equal(army - move.movedArmyUnitLifePoints, lp(england, UnitType.Army));
		Assert.NotNull(england.connectionForOrderId(move.id));
		Engine.Step();

		// The counter's click is handled only while user interaction is allowed.
		gc.allowUserInteraction = true;
		MoveOrderUnitView counter = MoveOrderUnitView.create(new GameObject("counters").transform, move.id);
		// Clicking the counter queues the move for cancelling and opens the cancel window.
		GUICancelMoveForces cancel = open<GUICancelMoveForces>(() => counter.SendMessage("OnClick"), "S_GUI_CancelMoveForces", g => g.cancelMoveEntityRoot = widget<UIGrid>());
		Assert.Equal(move.id.value, Assert.Single(gc.orders.cancelQueue()).value);
		cancel.onCancelMoveOrder(move.id);

		// ordersForPlayer may give null once the player has no orders left, so the check falls
		// back to an empty array.
		Assert.Empty(gc.orders.ordersForPlayer(gc.players.current.id) ?? new Order[0]);
		Assert.Null(england.connectionForOrderId(move.id));
		Assert.Equal(army, lp(england, UnitType.Army));
		Assert.Empty(gc.orders.cancelQueue());
	}

	GUIMoveForces openMove(uint from, uint to)
	{
		select(from);
		// The destination is highlighted before the window opens so the move window knows where
		// the troops go.
		gc.regions.highlightRegion(new RegionId(to), true);
		return open<GUIMoveForces>(gc.showGUIMoveForces, "S_GUI_MoveForces", g =>
		{
			g.armySlider = slider(g.onChangeArmyStrenght);
			g.navySlider = slider(g.onChangeNavyStrenght);
			g.armyValueInput = widget<UIInput>();
			g.navyValueInput = widget<UIInput>();
			g.armyValueLabel = widget<UILabel>();
			g.navyValueLabel = widget<UILabel>();
		});
	}

	// England holding its navy alone sends it to Normandy (no ground link); holding its army alone, to Scotland
	[Theory]
	[InlineData(UnitType.Army, 3u)]
	[InlineData(UnitType.Navy, 2u)]
	public void aPortHoldingOneUnitTypeMovesItBackAndForthThenSendsIt(UnitType missing, uint to)
	{
		// The hint alert about moving without an army is turned off so that no message box opens
		// during the move.
		gc.userProfile.showMoveWithoutArmyAlertHints = false;
		// England keeps only one unit type: its navy alone can reach Normandy, while its army
		// alone reaches Scotland.
		gc.units.removeUnit(region(1).unitIdForType(missing));
		GUIMoveForces gui = openMove(1, to);
		UISlider moved = missing == UnitType.Army ? gui.navySlider : gui.armySlider;

		// Moving the slider to half, back to zero and to half again checks that the window follows
		// the one unit type both ways.
		moved.value = 0.5f;
		moved.value = 0f;
		moved.value = 0.5f;
		gui.onValidate();

		MoveOrder move = Assert.IsType<MoveOrder>(Assert.Single(gc.orders.ordersForPlayer(gc.players.current.id)));
		Assert.Equal(0u, missing == UnitType.Army ? move.movedArmyUnitLifePoints : move.movedNavyUnitLifePoints);
		Assert.True((missing == UnitType.Army ? move.movedNavyUnitLifePoints : move.movedArmyUnitLifePoints) > 0);
	}

	[Fact]
	public void aDoneAttackOnARegionOffTheMapLetsTheNextMovesRun()
	{
		PlayerId en = gc.players.current.id;
		// An attack that is already done, toward region 99 (not on the map), is read from a
		// dictionary; executeMovementOrders must pass over it and still run the next move.
		MoveOrder lost = new MoveOrder();
		lost.fromDictionary(new Dictionary<string, object> { { "id", 900L }, { "playerId", 0L }, { "type", "Attack" },
			{ "regionOriginId", 1L }, { "regionDestinationId", 99L }, { "nationId", 0L }, { "done", true } });
		gc.orders.addOrderForPlayer(lost, en);
		MoveOrder next = new MoveOrder(en, region(1).id, region(2).id, 5, 0);
		gc.orders.addOrderForPlayer(next, en);
		uint army = lp(region(2), UnitType.Army);

		gc.scenario.executeMovementOrders();

		Assert.True(next.done);
		Assert.Equal(army + next.movedArmyUnitLifePoints, lp(region(2), UnitType.Army));
	}

	[Theory]
	[InlineData("fortify")]
	[InlineData("spy")]
	[InlineData("peace")]
	[InlineData("build")]
	[InlineData("subversion")]
	public void eachCommandIsRefusedForWantOfTreasury(string command)
	{
		Nation en = nation(0);
		// A treasury of 10000 is expected to be short of the price of each of these commands.
		en.treasury = 10000;
		uint army = lp(region(1), UnitType.Army);
		switch (command)
		{
			case "fortify":
				select(2);
				open<GUIFortify>(gc.showGUIFortify, "S_GUI_Fortify", g => { }).onApplyFortification();
				Assert.False(region(2).fortified);
				break;
			case "spy":
				select(3);
				open<GUISpy>(gc.showGUISpy, "S_GUI_Spy", g => { }).onApplySpy();
				Assert.Null(gc.players.current.spyDataForRegionId(region(3).id));
				break;
			case "peace":
				gc.nations.setRelation(en.id, nation(2).id, NationRelationType.Enemy, 0);
				select(3);
				openEconomicHelp().computeLoanAIEndWar();
				break;
			case "build":
				select(1);
				GUIBuildForces build = openBuild();
				// With too little treasury the build slider is disabled, so the army is unchanged
				// even after validating.
				Assert.False(build.armySlider.enabled);
				build.armySlider.value = 0.5f;
				build.onValidate();
				Assert.Equal(army, lp(region(1), UnitType.Army));
				break;
			case "subversion":
				select(6);
				openSubversion().onApplySubversion();
				Assert.False(region(6).subverted);
				break;
		}
		// Building refuses through its disabled slider and shows no alert; every other command
		// shows the not-enough-treasury alert.
		if (command != "build")
			Assert.Equal(notEnoughTreasury, alertShown());
		// The refusal leaves the treasury as it was and records no spending.
		Assert.Equal(10000ul, en.treasury);
		Assert.Equal(0, stats.treasurySpent(0, gc.players.current.id));
	}
}
