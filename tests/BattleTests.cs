// The end of a season: incomes, victory points, the moves executed in rounds and the battles they
// start, fought with the dice (seeded in OrderGameTest) and the terrain, fort, supply-center and
// moral rules.
using UnityEngine;
using Xunit;

public class BattleTests : OrderGameTest
{
	/// <summary>Gives a move order as the move window does; the troops leave their region now.</summary>
	MoveOrder order(uint from, uint to, uint army, uint navy = 0)
	{
		// The order goes to the player of the nation that holds the origin region, so it works for
		// the computer's nations as well as England's.
		Player player = gc.players.playerForNation(region(from).nationId);
		MoveOrder move = new MoveOrder(player.id, region(from).id, region(to).id, army, navy);
		// Numbering rounds by the order count gives the first order of a player round 0 and the
		// next round 1, so moves run in the order they were given.
		move.round = gc.orders.orderCountForPlayer(player.id);
		gc.orders.addOrderForPlayer(move, player.id);
		return move;
	}

	BattleStats battleFor(MoveOrder move)
	{
		// turnEndedEvent has already advanced turnCount, so turnCount - 1 is the season just
		// ended: after one season's end turnCount is 1 and the battle is read at index 0, keyed by
		// the attacker and the attacked region.
		return stats.statsForAttackedRegion(gc.scenario.turnCount - 1, move.playerId, move.regionDestinationId);
	}

	static Unit unit(Region r, UnitType type)
	{
		return Order.unitInRegion(r, type);
	}

	[Fact]
	public void seasonEndsAndTheNewYearPaysIncomesWithTheFullTheaterBonusAndAddsVictoryPoints()
	{
		// Treasuries, incomes and points are read before any season ends; the expected sums take
		// the regions 18 and 19 as the US's and 1, 2 and 15 as England's.
		Nation us = nation(3), en = nation(0);
		ulong usTreasury = us.treasury, enTreasury = en.treasury;
		ulong usIncome = region(18).income + region(19).income;
		ulong enIncome = region(1).income + region(2).income + region(15).income;
		int enPoints = (int)(region(1).pvValue + region(2).pvValue + region(15).pvValue);

		gc.turnEndedEvent();
		Assert.Equal(1, gc.scenario.turnCount);
		Assert.Equal(SeasonType.Summer, gc.scenario.current.season);
		// The first season's end moves to Summer but pays nothing.
		Assert.Equal(usTreasury, us.treasury);

		// Four season ends in all bring the Spring of 1937, when incomes are paid.
		gc.turnEndedEvent();
		gc.turnEndedEvent();
		gc.turnEndedEvent();

		Assert.Equal(SeasonType.Spring, gc.scenario.current.season);
		Assert.Equal(1937, gc.scenario.year);
		// Only the US total carries the theater bonus, so the test expects its two regions to fill
		// a theater and England's three not to.
		Assert.Equal(usTreasury + usIncome + Preferences.theaterFullIncomeBonus, us.treasury);
		Assert.Equal(enTreasury + enIncome, en.treasury);
		Assert.Equal(enPoints, gc.players.playerForNation(en.id).score);
		// The statistics hold an entry for season index 3, the fourth one ended.
		Assert.NotNull(stats.statForPlayerId(3, gc.players.current.id));
	}

	[Fact]
	public void anAttackDeclaresWarAndTheWinnerHoldsTheRegion()
	{
		Region paris = region(4), rhineland = region(8);
		// Paris's attack is raised so that, with the dice seeded, the attack wins.
		unit(paris, UnitType.Army).setAttack(20);
		// The defenders' life points are read first because every one of them is expected lost.
		uint defenders = lp(rhineland, UnitType.Army);
		MoveOrder move = order(4, 8, 29);
		Assert.Equal(OrderType.Attack, move.type);

		gc.turnEndedEvent();

		Assert.Equal(NationRelationType.Enemy, gc.nations.nationsRelation(nation(2), nation(1)));
		BattleStats battle = battleFor(move);
		Assert.NotNull(battle);
		Assert.True(battle.attackerWonLastBattle());
		Assert.True(Order.sameId(nation(2).id, rhineland.nationId));
		Assert.Equal(defenders, battle.totalDefenderUnitLost(UnitType.Army));
		// The survivors of the attack stay in the conquered region.
		Assert.Equal(29 - battle.totalAttackerUnitLost(UnitType.Army), lp(rhineland, UnitType.Army));
		Assert.Equal(1, stats.nbOrdersForType(0, move.playerId, OrderType.Attack));
		Assert.Equal(1, stats.nbBattle(0, gc.players.playerForNation(nation(1).id).id));
		// Once the move has run, its arrow from Paris is gone.
		Assert.Null(paris.connectionForOrderId(move.id));
	}

	[Theory]
	[InlineData(false, false, 10u)]
	[InlineData(true, false, 20u)]
	[InlineData(false, true, 20u)]
	public void aSupplyCenterOrAFortDoublesTheDefendersShots(bool supplyCenter, bool fortified, uint expectedLost)
	{
		Region rhineland = region(8);
		rhineland.supplyCenter = supplyCenter;
		rhineland.fortified = fortified;
		unit(rhineland, UnitType.Army).setLifePoints(10);
		unit(rhineland, UnitType.Army).setDefense(20);
		unit(region(4), UnitType.Army).setAttack(0);
		MoveOrder move = order(4, 8, 29);

		gc.turnEndedEvent();

		Assert.Equal(expectedLost, battleFor(move).attackerUnitLostForRound(UnitType.Army, 0));
	}

	[Fact]
	public void theAttackerHitsLessOnHardTerrain()
	{
		Region poland = region(11), indochina = region(22);
		Assert.Equal(RegionLandType.Plain, poland.landType);
		Assert.Equal(RegionLandType.Jungle, indochina.landType);
		foreach (Region target in new Region[] { poland, indochina })
			unit(target, UnitType.Army).setLifePoints(100);
		// Both attackers have the same attack and send 10 life points against 100; on the plain
		// the defender loses 10 in round 0, in the jungle fewer.
		unit(region(9), UnitType.Army).setAttack(5);
		unit(region(21), UnitType.Army).setAttack(5);
		MoveOrder onPlain = order(9, 11, 10);
		MoveOrder onJungle = order(21, 22, 10);

		gc.turnEndedEvent();

		Assert.Equal(10u, battleFor(onPlain).defenderUnitLostForRound(UnitType.Army, 0));
		Assert.True(battleFor(onJungle).defenderUnitLostForRound(UnitType.Army, 0) < 10u);
	}

	[Fact]
	public void anAttackerOutOfMoraleRetreatsHome()
	{
		Region paris = region(4), rhineland = region(8);
		unit(rhineland, UnitType.Army).setLifePoints(25);
		unit(rhineland, UnitType.Army).setDefense(20);
		unit(paris, UnitType.Army).setAttack(0);
		// With morale 1, the one point lost in round 0 makes the attacker retreat.
		unit(paris, UnitType.Army).setMoral(1);
		MoveOrder move = order(4, 8, 29);

		gc.turnEndedEvent();

		BattleStats battle = battleFor(move);
		Assert.Equal(1u, battle.attackerMoralLostForRound(UnitType.Army, 0));
		Assert.True(battle.battlefieldRoundStatsForRound(battle.lastBattleRound()).attackerRetreat);
		Assert.True(Order.sameId(nation(1).id, rhineland.nationId));
		// Paris holds 30 life points here (28 + 2 in the test below): 1 stayed behind when 29
		// left, and the test expects 4 to come back.
		Assert.Equal(1u + 4u, lp(paris, UnitType.Army));
	}

	[Fact]
	public void anAttackerTooWeakIsWipedOutAndTheRegionHeld()
	{
		Region paris = region(4), rhineland = region(8);
		unit(rhineland, UnitType.Army).setDefense(20);
		// Two life points against defense 20 are all lost, leaving Paris 28 of its 30.
		MoveOrder move = order(4, 8, 2);

		gc.turnEndedEvent();

		BattleStats battle = battleFor(move);
		Assert.True(battle.defenderWonLastBattle());
		Assert.Equal(2u, battle.totalAttackerUnitLost(UnitType.Army));
		Assert.True(Order.sameId(nation(1).id, rhineland.nationId));
		Assert.Equal(28u, lp(paris, UnitType.Army));
		Assert.Equal(1, nation(1).pvScore);
	}

	[Fact]
	public void anInvasionFromTheSeaLandsOnceTheDefendingFleetIsSunk()
	{
		Region england = region(1), normandy = region(3);
		unit(england, UnitType.Army).setAttack(20);
		unit(england, UnitType.Navy).setAttack(20);
		// The army of 20 sails with 5 navy; the defending fleet loses 3 in round 0 and the army
		// lands after it.
		MoveOrder move = order(1, 3, 20, 5);

		gc.turnEndedEvent();

		BattleStats battle = battleFor(move);
		Assert.Equal(3u, battle.defenderUnitLostForRound(UnitType.Navy, 0));
		Assert.True(battle.attackerWonLastBattle());
		Assert.True(Order.sameId(nation(0).id, normandy.nationId));
		Assert.Equal(20 - battle.totalAttackerUnitLost(UnitType.Army), lp(normandy, UnitType.Army));
		Assert.Equal(5 - battle.totalAttackerUnitLost(UnitType.Navy), lp(normandy, UnitType.Navy));
	}

	[Fact]
	public void aConquestThatCompletesATheaterIsAnnouncedToTheConqueror()
	{
		// Regions 4 and 5 are given to England first so that taking Normandy completes
		// Western_Europe.
		region(4).changeNationality(nation(0).id, 1936);
		region(5).changeNationality(nation(0).id, 1936);
		unit(region(1), UnitType.Army).setAttack(20);
		unit(region(1), UnitType.Navy).setAttack(20);
		order(1, 3, 20, 5);

		gc.turnEndedEvent();

		// Exactly one flash info is expected for the current player: the completed theater.
		TallenorFlashInfo info = Assert.Single(MonoSingleton<TallenorFlashInfoManager>.Instance.infosEventsForPlayer(gc.players.current.id));
		Assert.Equal("Western_Europe", ((TallenorFlashInfoTheaterConquered)info).theaterCompleted);
	}
}
