// The windows and rows that show what the model and the statistics hold: region infos (with the spy
// accuracy marks), nation infos, the war report rows, the war table row, the statistics screen;
// and the statistics saved with a game and loaded back.
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test makes a window or row from a widget, fills its public fields with wired, drives it
/// from the game model or the statistics, and then reads back the label texts and sprite states it
/// set.
/// </summary>
public class InfoWindowTests : OrderGameTest
{
	/// <summary>Gives every widget field of a window or row a stand-in widget, as its scene or prefab does.</summary>
	static T wired<T>(T target) where T : MonoBehaviour
	{
		// Only public instance fields are filled. A field that already holds a value is skipped,
		// so widgets a window set up itself are kept.
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(target) != null)
				continue;
			// A TallenorRate gets exactly three sprites in rateSprites. The region info test
			// counts the lit ones among these three.
			if (field.FieldType == typeof(TallenorRate))
			{
				TallenorRate rate = widget<TallenorRate>();
				rate.rateSprites = new UISprite[] { widget<UISprite>(), widget<UISprite>(), widget<UISprite>() };
				field.SetValue(target, rate);
			}
			else if (field.FieldType == typeof(GameObject))
				field.SetValue(target, new GameObject(field.Name));
			else if (field.FieldType.IsArray && typeof(Component).IsAssignableFrom(field.FieldType.GetElementType()))
			{
				// An array of components gets six items, each on its own GameObject named after
				// the field plus its index, such as nationVsFlag0. The war table test later cuts
				// such arrays down to one item.
				System.Array items = System.Array.CreateInstance(field.FieldType.GetElementType(), 6);
				for (int i = 0; i < items.Length; i++)
					items.SetValue(new GameObject(field.Name + i).AddComponent(field.FieldType.GetElementType()), i);
				field.SetValue(target, items);
			}
			else if (typeof(Component).IsAssignableFrom(field.FieldType))
				field.SetValue(target, new GameObject(field.Name).AddComponent(field.FieldType));
			// Only a field filled just now and holding a UISprite gets the atlas. Sprites inside
			// arrays fail this cast, and so do those inside a TallenorRate, so they get none.
			UISprite sprite = field.GetValue(target) as UISprite;
			if (sprite != null)
				sprite.atlas = atlas;
		}
		return target;
	}

	static UIAtlas atlas
	{
		get { return widget<UIAtlas>(); }
	}

	/// <summary>
	/// A row is a widget of the given type whose empty public fields have been wired.
	/// </summary>
	static T row<T>() where T : MonoBehaviour
	{
		return wired(widget<T>());
	}

	/// <summary>France's army from Paris attacks the Rhineland and takes it.</summary>
	MoveOrder frenchAttackOnRhineland()
	{
		// The army in region 4 gets an attack of 20 before the order is placed.
		Order.unitInRegion(region(4), UnitType.Army).setAttack(20);
		Player france = gc.players.playerForNation(nation(2).id);
		// Twenty-nine units move from region 4 to region 8. That 29 is the figure the war report
		// rows show on the left of "29 -> ...".
		MoveOrder move = new MoveOrder(france.id, region(4).id, region(8).id, 29, 0);
		gc.orders.addOrderForPlayer(move, france.id);
		// Ending the turn carries out the order, so the tests can then find the battle and the
		// order result under season 0 of the statistics.
		gc.turnEndedEvent();
		return move;
	}

	[Fact]
	public void regionInfosShowOwnFiguresSpiedApproximationsWithTheirAccuracyAndHideTheRest()
	{
		Region normandy = region(3);
		select(3);
		// The current player spies on Normandy, so the window shows the spy's figures for income
		// and army, keeps PV hidden, and lights one to three of the three rate sprites.
		new SpyOrder(gc.players.current.id, normandy.id, gc.scenario.year).execute(gc.players.current.id);
		SpyData data = gc.players.current.spyDataForRegionId(normandy.id);

		GUIRegionInfos spied = open<GUIRegionInfos>(gc.showGUIRegionInfos, "S_GUI_RegionInfos", g => wired(g));

		Assert.Equal(LocalizeManager.formatLocalDevise(data.economicValue), spied.regionIncome.text);
		Assert.Equal(LocalizeManager.formatLocalNumber(Army.unitCountForLifePoints(data.armyCount)), spied.regionUnitsArmy.text);
		Assert.Equal(Preferences.stringHiddenRegionInformation, spied.regionPV.text);
		int lit = System.Array.FindAll(spied.armySpyRate.rateSprites, s => s.enabled && s.gameObject.activeSelf).Length;
		Assert.InRange(lit, 1, 3);
		// The window is closed and one frame run before the next region is selected and the window
		// opened again.
		gc.closeCurrentScene();
		Engine.Step();

		// Region 1 is the player's own, so its exact income and PV value are shown.
		select(1);
		GUIRegionInfos own = open<GUIRegionInfos>(gc.showGUIRegionInfos, "S_GUI_RegionInfos", g => wired(g));
		Assert.Equal(LocalizeManager.formatLocalDevise(region(1).income), own.regionIncome.text);
		Assert.Equal(region(1).pvValue.ToString(), own.regionPV.text);
		gc.closeCurrentScene();
		Engine.Step();

		// Region 8 is neither owned nor spied, so income and army both read as hidden.
		select(8);
		GUIRegionInfos hidden = open<GUIRegionInfos>(gc.showGUIRegionInfos, "S_GUI_RegionInfos", g => wired(g));
		Assert.Equal(Preferences.stringHiddenRegionInformation, hidden.regionIncome.text);
		Assert.Equal(Preferences.stringHiddenRegionInformation, hidden.regionUnitsArmy.text);
	}

	[Fact]
	public void nationInfosShowTheLastSeasonsStatistics()
	{
		MoveOrder move = frenchAttackOnRhineland();
		BattleStats battle = stats.statsForAttackedRegion(0, move.playerId, region(8).id);
		// The current player becomes France, so the window shows France's season 0 figures. Its
		// attack losses come from the battle's attacker losses, its kills from the defender's
		// losses, and it spent nothing from the treasury.
		gc.players.current = gc.players.playerForNation(nation(2).id);

		GUINationInfos gui = open<GUINationInfos>(gc.showGUINationsInfos, "S_GUI_NationInfos", g => wired(g));

		Assert.Equal(LocalizeManager.formatLocalNumber(battle.totalAttackerUnitLost(UnitType.Army)), gui.armyLossesAttackValue.text);
		Assert.Equal(LocalizeManager.formatLocalNumber(battle.totalDefenderUnitLost(UnitType.Army)), gui.armyKillsAttackValue.text);
		Assert.Equal(LocalizeManager.formatLocalDevise(0), gui.treasurySpentValue.text);
	}

	[Fact]
	public void nationInfosShowTheLossesAndKillsInDefenseApartFromThoseInAttack()
	{
		// France attacks the Rhineland: its army and fleet lose 4 and 2 life points, Germany's 7 and 3
		Player france = gc.players.playerForNation(nation(2).id);
		BattlefieldRoundStats round = new BattlefieldRoundStats();
		round.defenderNation = nation(1).id;
		round.addTotalDefenderKilled(UnitType.Army, 7);
		round.addTotalDefenderKilled(UnitType.Navy, 3);
		// There are two units of 10 life points each, with ids 90 and 91, sent from region 4.
		UnitOffenseGroupInfos group = new UnitOffenseGroupInfos(0, new Unit[] { new Army(new UnitId(90), 10, nation(2).id), new Navy(new UnitId(91), 10, nation(2).id) }, region(4).id);
		group.unitLostInAttack(UnitType.Army, 4);
		group.unitLostInAttack(UnitType.Navy, 2);
		BattleStats battle = new BattleStats(france.id, nation(2).id, region(8).id);
		battle.addUnitOffenseGroup(group);
		battle.addRound(0, round, new[] { 0 });
		stats.addBattleStats(0, france.id, region(8).id, battle);
		// The window is viewed as nation 1, the defender. Its defense losses are the round's 7 and
		// 3, its kills in defense are the group's losses of 4 and 2, and its attack figures stay
		// 0.
		gc.players.current = gc.players.playerForNation(nation(1).id);

		GUINationInfos gui = open<GUINationInfos>(gc.showGUINationsInfos, "S_GUI_NationInfos", g => wired(g));

		Assert.Equal("7 3 4 2", string.Join(" ", gui.armyLossesDefenseValue.text, gui.navyLossesDefenseValue.text, gui.armyKillsDefenseValue.text, gui.navyKillsDefenseValue.text));
		Assert.Equal("0 0 0 0", string.Join(" ", gui.armyLossesAttackValue.text, gui.navyLossesAttackValue.text, gui.armyKillsAttackValue.text, gui.navyKillsAttackValue.text));
	}

	[Fact]
	public void aDefenseRowShowsTheDefendersPointsAndAWarRowFillsOnlyItsFlagSlots()
	{
		MoveOrder move = frenchAttackOnRhineland();
		BattleStats battle = stats.statsForAttackedRegion(0, move.playerId, region(8).id);
		WarReportEntryDefense defense = row<WarReportEntryDefense>();
		defense.updateReport(region(8), battle);
		Assert.Equal(battle.totalDefenderVP().ToString(), defense.defensePV.text);

		// France is at war with Germany and England, its row has one flag slot
		gc.nations.setRelation(nation(2).id, nation(0).id, NationRelationType.Enemy, 0);
		WarTableEntry table = row<WarTableEntry>();
		// Both arrays are cut to one slot. With two enemies, setNation still fills that single
		// slot and shows it.
		table.nationVsFlag = new UISprite[] { table.nationVsFlag[0] };
		table.nationVsDeclarationOfWarYearLabels = new UILabel[] { table.nationVsDeclarationOfWarYearLabels[0] };
		table.setNation(nation(2));
		Assert.True(table.nationVsFlag[0].gameObject.activeSelf);
	}

	[Fact]
	public void warReportAndWarTableRowsShowTheBattleTheMoveAndTheWar()
	{
		MoveOrder move = frenchAttackOnRhineland();
		BattleStats battle = stats.statsForAttackedRegion(0, move.playerId, region(8).id);
		uint lost = battle.totalAttackerUnitLost(UnitType.Army);

		WarReportEntryAttack attack = row<WarReportEntryAttack>();
		attack.updateReport(region(8), battle);
		// If the attacker lost 9, this reads "29 -> 20", and the lost label reads "({Dead} 9)".
		// The attack PV equals the amount won for a battle.
		Assert.Equal("29 -> " + (29 - lost), attack.attackArmyInitial.text);
		Assert.Equal("({Dead} " + lost + ")", attack.attackArmyLost.text);
		Assert.Equal(Preferences.pvAmountWinBattle.ToString(), attack.attackPV.text);

		WarReportEntryDefense defense = row<WarReportEntryDefense>();
		defense.updateReport(region(8), battle);
		// The defender starts the battle with 20 and loses all 20.
		Assert.Equal("20 -> 0", defense.defenseArmyInitial.text);
		Assert.Equal("({Dead} 20)", defense.defenseArmyLost.text);

		// The details window is added to a plain GameObject and then wired. It shows the
		// destination region's name.
		WarReportDetails details = wired(new GameObject("details").AddComponent<WarReportDetails>());
		details.update(region(8).id);
		Assert.Equal(region(8).name, details.destRegionName.text);
		WarReportEntryAttackDetails group = row<WarReportEntryAttackDetails>();
		// The first offense group of the first round carries the same 29-unit move from region 4.
		group.updateReport(battle.unitOffenseGroupForRound(battle.firstBattleRound())[0]);
		Assert.Equal("29 -> " + (29 - lost), group.armyInitial.text);
		Assert.Equal(region(4).name, group.originRegionName.text);

		// Exactly one attack order result is recorded for France in season 0.
		MoveOrderResult result = Assert.IsType<MoveOrderResult>(Assert.Single(stats.ordersForType(0, move.playerId, OrderType.Attack)));
		WarReportEntryMoveOrder moveRow = row<WarReportEntryMoveOrder>();
		moveRow.updateReport(result);
		Assert.Equal("29", moveRow.armyMovedCount.text);
		Assert.Equal(region(8).name, moveRow.destRegionName.text);

		WarTableEntry table = row<WarTableEntry>();
		table.setNation(nation(2), true);
		Assert.Equal(nation(2).pvScore.ToString(), table.pvLabel.text);
		Assert.True(table.leadSprite.enabled);
		// The leader sprite is lit, and the first opponent's column shows 1936 as its war
		// declaration year.
		Assert.Equal("1936", table.nationVsDeclarationOfWarYearLabels[0].text);
	}

	[Fact]
	public void statisticsScreenShowsTheLogAndStatisticsComeBackWithASavedGameButNotWithANewOne()
	{
		// The fortify result is added to the statistics by hand, so the season 0 log holds a
		// "Fortify" line next to the attack.
		FortifyOrder fortify = new FortifyOrder(gc.players.current.id, region(1).id);
		fortify.execute(gc.players.current.id);
		stats.addOrderResult(0, gc.players.current.id, fortify.result);
		frenchAttackOnRhineland();

		gc.showStatistics();
		GameObject screen = GameObject.Find(Preferences.sceneNameStatisticsScene);
		Statistics window = screen.GetComponent<Statistics>();
		// A label is put on the screen and one frame run, after which the screen has written the
		// whole log into it.
		window.text = widget<UILabel>();
		Engine.Step();
		Assert.Equal(stats.logStr(0, PlayerId.PlayerIdOne), window.text.text);
		Assert.Contains("Fortify", window.text.text);

		string saved = stats.logStr(0, PlayerId.PlayerIdOne);
		// The game is saved under the temporary folder, and the statistics are emptied with
		// fromDictionary(null). Loading the save must bring back the same log and the single
		// fortify order.
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(tempDir, "save", string.Empty);
		gc.save(true);
		stats.fromDictionary(null);
		Assert.True(gc.scenario.load(false));
		Assert.Equal(saved, stats.logStr(0, PlayerId.PlayerIdOne));
		Assert.Equal(1, stats.nbOrdersForType(0, PlayerId.PlayerIdOne, OrderType.Fortify));

		// A new game started from the Europe1936 map folder starts with no fortify orders.
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToGameMapsDir, "Europe1936", string.Empty);
		gc.launchNewGame();
		Assert.Equal(0, stats.nbOrdersForType(0, PlayerId.PlayerIdOne, OrderType.Fortify));
	}
}
