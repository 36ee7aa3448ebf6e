using UnityEngine;

/*
 * Sends money from the player's treasury to another nation's region. A minor nation turns every
 * economicHelpLoanStep into economicHelpMinorBuildCountLifePointPerStep army life points raised in
 * that region. A major nation receives the money in its treasury; when it is played by the computer
 * and at war with the player, a loan of at least loanAIEndWar buys peace.
 */
public class EconomicHelpOrder : Order
{
	public EconomicHelpOrder(PlayerId playerId, RegionId regionId, ulong amount)
		: base(playerId, regionId, OrderType.EconomicHelp)
	{
		this.amount = amount;
		result = new OrderResult(OrderType.EconomicHelp, regionId);
	}

	public ulong amount { get; protected set; }

	/// <summary>
	/// The loan a computer player at war asks for peace: economicHelpAILoanEndWar, raised by the peace
	/// margin when it leads the payer in score and lowered by it otherwise, lowered again by the margin
	/// when the war lasts for a year or more, kept within the economicHelpMajorLoanMightEndWar range and
	/// rounded up to a loan step.
	/// </summary>
	public static ulong loanAIEndWar(NationRelation relation, Player payer, Player helpedPlayer)
	{
		double loan = Preferences.economicHelpAILoanEndWar;
		double margin = Preferences.economicHelpAILoanRatioPeaceMargin;

		if (payer != null && helpedPlayer != null && helpedPlayer.score > payer.score)
			loan *= 1.0 + margin;
		else
			loan *= 1.0 - margin;

		ScenarioController scenario = MonoSingleton<GameController>.Instance.scenario;
		int turnCount = scenario == null ? 0 : scenario.turnCount;
		if (turnCount - relation.turn >= 4)
			loan *= 1.0 - margin;

		ulong value = (ulong)System.Math.Ceiling(loan);
		if (value < Preferences.economicHelpMajorLoanMightEndWarMinRange)
			value = Preferences.economicHelpMajorLoanMightEndWarMinRange;
		if (value > Preferences.economicHelpMajorLoanMightEndWarMaxRange)
			value = Preferences.economicHelpMajorLoanMightEndWarMaxRange;

		ulong step = Preferences.economicHelpLoanStep;
		if (step > 0 && value % step != 0)
			value += step - value % step;
		return value;
	}

	public override void execute(PlayerId playerActiveId)
	{
		Region region = regionDestinationId == null ? null : regionDestinationId.toRegion();
		Player player = playerActiveId == null ? null : playerActiveId.toPlayer();
		Nation nation = nationForPlayer(playerActiveId);
		Nation helped = region == null || !region.nationId.valid() ? null : region.nationId.toNation();
		if (region == null || player == null || nation == null || helped == null || sameId(helped.id, nation.id) || amount == 0)
			throw new UnvalidRegionException();

		pay(nation, amount);
		result.treasurySpent = amount;
		region.ecoHelped = true;

		if (helped.isMinor)
		{
			uint lifePoints = (uint)(amount / Preferences.economicHelpLoanStep) * Preferences.economicHelpMinorBuildCountLifePointPerStep;
			addLifePointsToRegion(region, UnitType.Army, lifePoints);
			result.unitLifePoints = lifePoints;
			Debugger.Log(string.Format("Economic help of {0} to {1}: {2} army LP raised", amount, region.name, lifePoints));
			return;
		}

		helped.treasury += amount;
		Debugger.Log(string.Format("Economic help of {0} to {1} ({2})", amount, region.name, helped.nameM));

		GameController controller = MonoSingleton<GameController>.Instance;
		Player helpedPlayer = controller.players.playerForNation(helped.id);
		if (helpedPlayer == null || helpedPlayer.playerType != PlayerType.Computer)
			return;

		NationRelation relation = controller.nations.nationRelation(nation.id, helped.id);
		if (relation.type != NationRelationType.Enemy || amount < loanAIEndWar(relation, player, helpedPlayer))
			return;

		signPeace(controller, nation, helped);
	}

	//  The peace treaty sets both nations neutral and is announced to every human player
	protected void signPeace(GameController controller, Nation nation, Nation helped)
	{
		int turnCount = controller.scenario.turnCount;
		controller.nations.setRelation(nation.id, helped.id, NationRelationType.Neutral, turnCount);

		Player[] humans = controller.players.humanPlayerList;
		int count = humans == null ? 0 : humans.Length;
		for (int i = 0; i < count; i++)
		{
			TallenorFlashInfoPeaceTreaty flashInfo = new TallenorFlashInfoPeaceTreaty(turnCount);
			flashInfo.nationA = nation.id;
			flashInfo.nationB = helped.id;
			flashInfo.execute(controller.scenario);
			MonoSingleton<TallenorFlashInfoManager>.Instance.addFlashInfo(humans[i].id, flashInfo);
		}
		Debugger.Log("Peace signed between " + nation.nameM + " and " + helped.nameM);
	}
}
