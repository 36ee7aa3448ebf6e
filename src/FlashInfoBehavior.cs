/*
 * Three random turn events run for the current player. Each rolls values between configured
 * min/max bounds, applies them to game state and appends a line about the result to the inherited
 * description text. Each constructor sets the FlashInfoType, title and background, with every
 * bound at zero. fromDictionary then replaces those bounds from a parsed dictionary and keeps the
 * current value for any key that is absent. The treasury event changes the current nation's
 * treasury. The forces event changes the life points of one unit in one randomly picked region of
 * that nation. The properties event rebuilds the nation's army or navy property set with shifted
 * factors.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random event whose effect is a treasury gain or loss rolled between pTreasuryKValueMin and
/// pTreasuryKValueMax, counted in thousands of currency units.
/// </summary>
public class TreasuryChangeRandomEvent : TallenorFlashInfo
{
	#region Constructor
	public TreasuryChangeRandomEvent(int turnBegin) : base(turnBegin)
	{
		pTreasuryKValueMin = 0;
		pTreasuryKValueMax = 0;
		this.type = FlashInfoType.TreasuryChange;
		this.title = FlashInfoType.TreasuryChange.ToString();
		this.background = this.type.ToString();
	}
	#endregion //-------------End Constructor------------------------------------

	#region Public Methods

	public override void execute(ScenarioController sController)
	{
		// Stops without touching the description or any nation when the controller or current
		// player is missing, or the nation id is invalid, because the nation is dereferenced
		// below.
		if (sController == null
			|| sController.players == null
			|| sController.players.current == null
			|| sController.players.current.nationId.valid() == false)
		{
			return;
		}

		//Usefull to get deviseUnit and devise
		base.execute(sController);

		Nation pNation = sController.players.current.nationId.toNation();

		// The roll is in thousands and is multiplied as a long, so a roll of -5 gives -5000 and
		// one of 12 gives 12000.
		long treasuryChange = (long)SystemUtil.randomRange(this.pTreasuryKValueMin, this.pTreasuryKValueMax) * 1000L;

		// The sign is written separately from the absolute amount, which goes to the currency
		// formatter; a roll of -5 appends "Treasury -" followed by the formatted 5000.
		description = string.Format("{0}\nTreasury {1}{2}", description,
			treasuryChange > 0 ? "+" : "-",
			LocalizeManager.formatLocalDevise((ulong)Mathf.Abs(treasuryChange)));
		// Treasury is unsigned, so the sum is done in signed long and clamped at zero: a treasury
		// of 2000 with a change of -5000 becomes 0 instead of wrapping around.
		pNation.treasury = (ulong)System.Math.Max(0L, (long)pNation.treasury + treasuryChange);
	}

	/// <summary>
	/// Loads the base fields first, then the two bounds; each lookup passes the current value as
	/// its default, so a missing key keeps the constructor's zero.
	/// </summary>
	public override void fromDictionary(Dictionary<string, object> parser)
	{
		base.fromDictionary(parser);
		this.pTreasuryKValueMin = ParserUtil.getInt32FromDict(parser, "treasuryKValueMin", this.pTreasuryKValueMin);
		this.pTreasuryKValueMax = ParserUtil.getInt32FromDict(parser, "treasuryKValueMax", this.pTreasuryKValueMax);
	}

	#endregion

	#region  Protected members

	protected int pTreasuryKValueMin;//treasury gain or loss in kDevise
	protected int pTreasuryKValueMax;//treasury gain or loss in kDevise

	#endregion
}

/// <summary>
/// Random event that heals or damages the unit of type pUnitType in one randomly chosen region
/// owned by the current player's nation.
/// </summary>
public class UnitForcesChangeRandomEvent : TallenorFlashInfo
{
	#region Constructor
	public UnitForcesChangeRandomEvent(int turnBegin) : base(turnBegin)
	{
		pLifePointsMin = 0;
		pLifePointsMax = 0;
		pUnitType = UnitType.None;

		this.type = FlashInfoType.UnitForcesChange;
		this.title = FlashInfoType.UnitForcesChange.ToString();
		this.background = this.type.ToString();
	}
	#endregion //-------------End Constructor------------------------------------

	#region Public Methods

	public override void execute(ScenarioController sController)
	{
		if (sController == null || sController.players == null || sController.players.current == null)
		{
			return;
		}

		//Usefull to get deviseUnit and devise
		base.execute(sController);

		// The description, already prepared by base.execute, is copied into a builder so the unit
		// line can be appended after it.
		System.Text.StringBuilder pText = new System.Text.StringBuilder(description);

		RegionId[] regionsPlayer = sController.regions.regionsForNation(sController.players.current.nationId);
		// With no regions the event logs and exits, leaving the description as base.execute set it
		// and changing no unit.
		if (regionsPlayer == null || regionsPlayer.Length == 0)
		{
			Debugger.Log("Aucune regions disponible pour la nation " + sController.players.current.nationId);
			return;
		}

		//1. On choisi une Region au hasard parmis les regions du Joueur courrant
		int targetRegionIndex = SystemUtil.randomRange(0, regionsPlayer.Length - 1);
		Debugger.Log("[UnitForcesChangeRandomEvent] regionsPlayer.Length : " + regionsPlayer.Length + " - targetRegionIndex " + targetRegionIndex);
		Region pRegion = regionsPlayer[targetRegionIndex].toRegion();
		if (pRegion == null)
		{
			return;
		}

		//2. On Chapote les unités de la regions
		int lifeChange = SystemUtil.randomRange(pLifePointsMin, pLifePointsMax);
		// A region with no unit of the configured type, or with an invalid id, ends the event with
		// no change and no unit line in the description.
		UnitId pUnitIdTarget = pRegion.unitIdForType(pUnitType);

		if (pUnitIdTarget == null|| !pUnitIdTarget.valid())
		{
			return;
		}

		Unit pUnitTarget = pUnitIdTarget.toUnit();
		if (pUnitTarget == null)
		{
			return;
		}

		// The magnitude is used by all three branches below; the sign of lifeChange only chooses
		// between healing and damage.
		uint lifePointsToAdd = (uint)Mathf.Abs(lifeChange);
		// A positive roll heals. A zero or negative roll removes points only while the unit keeps
		// at least one, and otherwise sets it to 1. With 10 life points, a roll of -4 leaves 6 and
		// a roll of -15 leaves 1, so this event never takes a unit to zero.
		if (lifeChange > 0)
		{
			pUnitTarget.addLifePoints(lifePointsToAdd);
		}
		else if (pUnitTarget.lifePoints > lifePointsToAdd)
		{
			pUnitTarget.removeLifePoints(lifePointsToAdd);
		}
		else
		{
			pUnitTarget.setLifePoints(1);
		}

		// The line uses the absolute value with a sign taken from lifeChange, e.g. "Army +20 in
		// region" followed by the region name.
		pText.Append(string.Format("\n {0} {1}{2} in region {3}", pUnitType.ToString(),
							lifeChange > 0 ? "+" : "-",
							LocalizeManager.formatLocalNumber(lifePointsToAdd), pRegion.name));
		description = pText.ToString();

		Debugger.Log("RANDOM EVENT : " + description);
	}

	public override void fromDictionary(Dictionary<string, object> parser)
	{
		base.fromDictionary(parser);

		// The unit type is stored as an int in the dictionary, so the current type is converted to
		// int for the default and the result converted back.
		this.pUnitType = LocalTypes.int2UnitType(ParserUtil.getInt32FromDict(parser, "unitType", LocalTypes.unitType2Int(this.pUnitType)));
		this.pLifePointsMin = ParserUtil.getInt32FromDict(parser, "lifePointsMin", this.pLifePointsMin);
		this.pLifePointsMax = ParserUtil.getInt32FromDict(parser, "lifePointsMax", this.pLifePointsMax);
	}

	#endregion

	#region  Protected members

	protected UnitType pUnitType;
	protected int pLifePointsMin;
	protected int pLifePointsMax;

	#endregion
}

/// <summary>
/// Random event that shifts the attack, defense, cost and morale of the current nation's army or
/// navy by amounts rolled from four separate ranges.
/// </summary>
public class UnitPropertiesChangeRandomEvent : TallenorFlashInfo
{
	#region Constructor
	public UnitPropertiesChangeRandomEvent(int turnBegin) : base(turnBegin)
	{
		pAttackModifierMin = 0;
		pAttackModifierMax = 0;
		pDefenseModifierMin = 0;
		pDefenseModifierMax = 0;
		pCostMin = 0;
		pCostMax = 0;
		pMoralMin = 0;
		pMoralMax = 0;
		pUnitType = UnitType.None;

		this.type = FlashInfoType.UnitPropertiesChange;
		this.title = FlashInfoType.UnitPropertiesChange.ToString();
		this.background = this.type.ToString();
	}
	#endregion //-------------End Constructor------------------------------------

	#region Public Methods

	public override void execute(ScenarioController sController)
	{
		if (sController == null
			|| sController.players == null
			|| sController.players.current == null
			|| sController.players.current.nationId.valid() == false)
		{
			return;
		}

		//On recupère les info du joueur et de sa nation
		System.Text.StringBuilder pText = new System.Text.StringBuilder(description);

		Nation pNation = sController.players.current.nationId.toNation();

		// All four modifiers are rolled before the unit type is checked, each from its own min/max
		// pair.
		int attackModifier = SystemUtil.randomRange(pAttackModifierMin, pAttackModifierMax);
		int defenseModifier = SystemUtil.randomRange(pDefenseModifierMin, pDefenseModifierMax);
		int costModifier = SystemUtil.randomRange(pCostMin, pCostMax);
		int moralModifier = SystemUtil.randomRange(pMoralMin, pMoralMax);
		// The property set is replaced by a new instance holding each old value plus its modifier
		// and the unchanged initialCount, e.g. offensiveFactor 5 with attackModifier -2 becomes 3.
		// Types other than Army or Navy change no nation data.
		if (pUnitType == UnitType.Army)
		{
			pText.Append("\n Army");
			pNation.army = new NationUnitProperties(pNation.army.offensiveFactor + attackModifier,
													pNation.army.defensiveFactor + defenseModifier,
													pNation.army.moral + moralModifier,
													pNation.army.cost + costModifier,
													pNation.army.initialCount);
		}
		else if (pUnitType == UnitType.Navy)
		{
			pText.Append("\n Navy");
			pNation.navy = new NationUnitProperties(pNation.navy.offensiveFactor + attackModifier,
													pNation.navy.defensiveFactor + defenseModifier,
													pNation.navy.moral + moralModifier,
													pNation.navy.cost + costModifier,
													pNation.navy.initialCount);
		}

		// Only nonzero modifiers are listed, in the order defense, cost, morale, attack, each as a
		// sign plus absolute value, e.g. " Defense +2 Attack -1". These parts are appended
		// whatever the unit type.
		if (defenseModifier != 0)
		{
			pText.Append(string.Format(" Defense {0}{1}", defenseModifier > 0 ? "+" : "-", Mathf.Abs(defenseModifier)));
		}
		if (costModifier != 0)
		{
			pText.Append(string.Format(" Cost {0}{1}", costModifier > 0 ? "+" : "-", Mathf.Abs(costModifier)));
		}
		if (moralModifier != 0)
		{
			pText.Append(string.Format(" Moral {0}{1}", moralModifier > 0 ? "+" : "-", Mathf.Abs(moralModifier)));
		}
		if (attackModifier != 0)
		{
			pText.Append(string.Format(" Attack {0}{1}", attackModifier > 0 ? "+" : "-", Mathf.Abs(attackModifier)));
		}

		this.description = pText.ToString();

		Debugger.Log("RANDOM EVENT : " + description);
	}

	/// <summary>
	/// Missing keys keep the current values. The cost and morale bounds are read from the
	/// costModifier and moralModifier keys.
	/// </summary>
	public override void fromDictionary(Dictionary<string, object> parser)
	{
		base.fromDictionary(parser);

		this.pAttackModifierMin = ParserUtil.getInt32FromDict(parser, "attackModifierMin", this.pAttackModifierMin);
		this.pAttackModifierMax = ParserUtil.getInt32FromDict(parser, "attackModifierMax", this.pAttackModifierMax);
		this.pDefenseModifierMin = ParserUtil.getInt32FromDict(parser, "defenseModifierMin", this.pDefenseModifierMin);
		this.pDefenseModifierMax = ParserUtil.getInt32FromDict(parser, "defenseModifierMax", this.pDefenseModifierMax);
		this.pCostMin = ParserUtil.getInt32FromDict(parser, "costModifierMin", this.pCostMin);
		this.pCostMax = ParserUtil.getInt32FromDict(parser, "costModifierMax", this.pCostMax);
		this.pMoralMin = ParserUtil.getInt32FromDict(parser, "moralModifierMin", this.pMoralMin);
		this.pMoralMax = ParserUtil.getInt32FromDict(parser, "moralModifierMax", this.pMoralMax);

		this.pUnitType = LocalTypes.int2UnitType(ParserUtil.getInt32FromDict(parser, "unitType", LocalTypes.unitType2Int(this.pUnitType)));
	}

	#endregion

	#region  Protected members

	protected UnitType pUnitType;
	protected int pAttackModifierMin;
	protected int pAttackModifierMax;
	protected int pDefenseModifierMin;
	protected int pDefenseModifierMax;
	protected int pCostMin;
	protected int pCostMax;
	protected int pMoralMin;
	protected int pMoralMax;

	#endregion
}
