/*
 * A nation (faction) of the scenario: its names, flag and colour, treasury, the factors and costs
 * of its armies and navies, its bonuses, and its relations with the other nations. Major nations
 * are played (one Player each); minor ones only hold regions.
 * Saved in nations.json through NationList as
 *   { "id", "alias", "isMinor", "flagType" (NationFlagType name), "graphic" (hex RGBA), "treasury",
 *     "aiUnitFactor", "pvScore", "nameM", "nameF", "nameAdjM", "nameAdjF", "introDescription",
 *     "introMainImage",
 *     "army"/"navy": { "offensiveFactor", "defensiveFactor", "moral", "cost", "initialCount" },
 *     "bonuses": { "bonusList": [...] } (BonusList),
 *     "relations": [ { "nationId", "type" (NationRelationType name), "turn" } ] }
 * The names can be replaced by the scenario localization file (NationList.stringsFromDictionary).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Nation
{
	#region Fields
	protected NationId pId;
	protected string pAlias;
	protected bool pIsMinor;
	protected NationFlagType pFlagType;
	protected Color pGraphic;
	protected ulong pTreasury;
	protected uint pAiUnitFactor;
	protected int pPvScore;
	protected string pNameM;
	protected string pNameF;
	protected string pNameAdjM;
	protected string pNameAdjF;
	protected string pIntroDescription;
	protected string pIntroMainImage;
	protected NationUnitProperties pArmy;
	protected NationUnitProperties pNavy;
	protected BonusList pBonuses;
	protected Dictionary<NationId, NationRelation> pRelations;
	#endregion

	#region Constructors
	public Nation()
	{
		pId = (NationId)TallenorId.noID;
		pAlias = string.Empty;
		pIsMinor = false;
		pFlagType = NationFlagType.Undefined;
		pGraphic = Color.white;
		pTreasury = 0;
		pAiUnitFactor = (uint)NationAIUnitFactor.SOLDIER;
		pPvScore = 0;
		pNameM = string.Empty;
		pNameF = string.Empty;
		pNameAdjM = string.Empty;
		pNameAdjF = string.Empty;
		pIntroDescription = string.Empty;
		pIntroMainImage = string.Empty;
		pArmy = new NationUnitProperties(1, 1, 0, 0d, 0);
		pNavy = new NationUnitProperties(1, 1, 0, 0d, 0);
		pBonuses = new BonusList();
		pRelations = new Dictionary<NationId, NationRelation>();
	}
	#endregion

	#region Public properties
	public NationId id
	{
		get { return pId; }
	}

	public string alias
	{
		get { return pAlias; }
	}

	public bool isMinor
	{
		get { return pIsMinor; }
		set { pIsMinor = value; }
	}

	public bool isMajor
	{
		get { return !pIsMinor; }
	}

	public NationFlagType flagType
	{
		get { return pFlagType; }
	}

	public Color graphic
	{
		get { return pGraphic; }
	}

	public ulong treasury
	{
		get { return pTreasury; }
		set { pTreasury = value; }
	}

	public uint aiUnitFactor
	{
		get { return pAiUnitFactor; }
		set { pAiUnitFactor = value; }
	}

	/// <summary>
	/// Victory points of the nation: the score of the player who plays it, or the stored value
	/// when nobody plays it. Setting it sets both.
	/// </summary>
	public int pvScore
	{
		get
		{
			Player player = playerForNation();
			return player == null ? pPvScore : player.score;
		}
		set
		{
			pPvScore = value;
			Player player = playerForNation();
			if (player != null)
			{
				player.score = value;
			}
		}
	}

	public string nameM
	{
		get { return pNameM; }
		set { pNameM = value; }
	}

	public string nameF
	{
		get { return pNameF; }
		set { pNameF = value; }
	}

	public string nameAdjM
	{
		get { return pNameAdjM; }
		set { pNameAdjM = value; }
	}

	public string nameAdjF
	{
		get { return pNameAdjF; }
		set { pNameAdjF = value; }
	}

	public string introDescription
	{
		get { return pIntroDescription; }
	}

	public string introMainImage
	{
		get { return pIntroMainImage; }
	}

	public NationUnitProperties army
	{
		get { return pArmy; }
		set { pArmy = value; }
	}

	public NationUnitProperties navy
	{
		get { return pNavy; }
		set { pNavy = value; }
	}

	public BonusList bonuses
	{
		get { return pBonuses; }
	}
	#endregion

	#region Bonuses and costs
	public void addBonus(Bonus bonus)
	{
		if (bonus == null)
		{
			return;
		}
		pBonuses.addBonus(bonus);
	}

	public void removeBonus(Bonus bonus)
	{
		if (bonus == null)
		{
			return;
		}
		pBonuses.removeBonus(bonus);
	}

	/// <summary>
	/// Price of count life points of the given unit type: the base cost of one life point plus
	/// the cost bonuses and maluses the nation holds (never below 0).
	/// </summary>
	public ulong costForUnitType(UnitType unitType, uint count)
	{
		double unitCost;
		if (unitType == UnitType.Army)
		{
			unitCost = pArmy.cost + pBonuses.addBonusValues(BonusType.ArmyCost, true);
		}
		else if (unitType == UnitType.Navy)
		{
			unitCost = pNavy.cost + pBonuses.addBonusValues(BonusType.NavyCost, true);
		}
		else
		{
			return 0;
		}

		if (unitCost <= 0d)
		{
			return 0;
		}
		return (ulong)Math.Round(unitCost * count);
	}
	#endregion

	#region Relations
	/// <summary>
	/// Relation with another nation; a nation never met is in the default relation
	/// (Preferences.defaultNationRelation), and a nation with itself in none (Undefined).
	/// </summary>
	public NationRelation relationWithNation(NationId nationId)
	{
		if (nationId == null || !nationId.valid() || nationId == pId)
		{
			return new NationRelation(NationRelationType.Undefined, 0);
		}
		if (pRelations.ContainsKey(nationId))
		{
			return pRelations[nationId];
		}
		return new NationRelation(Preferences.defaultNationRelation, 0);
	}

	public void setRelationWithNation(NationId nationId, NationRelationType relationType, int turn)
	{
		if (nationId == null || !nationId.valid() || nationId == pId)
		{
			return;
		}
		pRelations[nationId] = new NationRelation(relationType, turn);
	}

	/// <summary>
	/// Ids of the nations this one is in the given relation with.
	/// </summary>
	public NationId[] nationsInRelationWith(NationRelationType relationType)
	{
		List<NationId> result = new List<NationId>();
		foreach (KeyValuePair<NationId, NationRelation> pair in pRelations)
		{
			if (pair.Value.type == relationType)
			{
				result.Add(pair.Key);
			}
		}
		return result.ToArray();
	}

	/// <summary>
	/// Turn at which the relation with the given nation was last set (0 if never).
	/// </summary>
	public int relationTurnWithNation(NationId nationId)
	{
		return relationWithNation(nationId).turn;
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();

		parser["id"] = pId.value;
		parser["alias"] = pAlias;
		parser["isMinor"] = pIsMinor;
		parser["flagType"] = pFlagType.ToString();
		parser["graphic"] = ConvertUtil.ColorToHex(pGraphic);
		parser["treasury"] = pTreasury;
		parser["aiUnitFactor"] = pAiUnitFactor;
		parser["pvScore"] = pPvScore;
		parser["nameM"] = pNameM;
		parser["nameF"] = pNameF;
		parser["nameAdjM"] = pNameAdjM;
		parser["nameAdjF"] = pNameAdjF;
		parser["introDescription"] = pIntroDescription;
		parser["introMainImage"] = pIntroMainImage;
		parser["army"] = unitPropertiesToDictionary(pArmy);
		parser["navy"] = unitPropertiesToDictionary(pNavy);
		parser["bonuses"] = pBonuses.toDictionary();

		List<object> relationsParser = new List<object>();
		foreach (KeyValuePair<NationId, NationRelation> pair in pRelations)
		{
			Dictionary<string, object> relationParser = new Dictionary<string, object>();
			relationParser["nationId"] = pair.Key.value;
			relationParser["type"] = pair.Value.type.ToString();
			relationParser["turn"] = pair.Value.turn;
			relationsParser.Add(relationParser);
		}
		parser["relations"] = relationsParser;

		return parser;
	}

	public bool fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
		{
			return false;
		}

		pId = ParserUtil.getNationIdFromDict(parser, "id", pId);
		pAlias = ParserUtil.getStringFromDict(parser, "alias", pAlias);
		pIsMinor = ParserUtil.getBooleanFromDict(parser, "isMinor", pIsMinor);
		pFlagType = LocalTypes.str2NationFlagType(ParserUtil.getStringFromDict(parser, "flagType", pFlagType.ToString()));
		if (parser.ContainsKey("graphic"))
		{
			pGraphic = ConvertUtil.HexToColor(ParserUtil.getStringFromDict(parser, "graphic", "FFFFFFFF"));
		}
		pTreasury = ParserUtil.getUInt64FromDict(parser, "treasury", pTreasury);
		pAiUnitFactor = ParserUtil.getUInt32FromDict(parser, "aiUnitFactor", pAiUnitFactor);
		pPvScore = ParserUtil.getInt32FromDict(parser, "pvScore", pPvScore);
		pNameM = ParserUtil.getStringFromDict(parser, "nameM", pNameM);
		pNameF = ParserUtil.getStringFromDict(parser, "nameF", pNameF);
		pNameAdjM = ParserUtil.getStringFromDict(parser, "nameAdjM", pNameAdjM);
		pNameAdjF = ParserUtil.getStringFromDict(parser, "nameAdjF", pNameAdjF);
		pIntroDescription = ParserUtil.getStringFromDict(parser, "introDescription", pIntroDescription);
		pIntroMainImage = ParserUtil.getStringFromDict(parser, "introMainImage", pIntroMainImage);
		pArmy = unitPropertiesFromDictionary(parser.ContainsKey("army") ? parser["army"] as Dictionary<string, object> : null, pArmy);
		pNavy = unitPropertiesFromDictionary(parser.ContainsKey("navy") ? parser["navy"] as Dictionary<string, object> : null, pNavy);

		pBonuses = new BonusList();
		if (parser.ContainsKey("bonuses"))
		{
			pBonuses.fromDictionary(parser["bonuses"] as Dictionary<string, object>);
		}

		pRelations = new Dictionary<NationId, NationRelation>();
		List<object> relationsParser = parser.ContainsKey("relations") ? parser["relations"] as List<object> : null;
		if (relationsParser != null)
		{
			foreach (object relationObject in relationsParser)
			{
				Dictionary<string, object> relationParser = relationObject as Dictionary<string, object>;
				if (relationParser == null)
				{
					continue;
				}
				NationId otherId = ParserUtil.getNationIdFromDict(relationParser, "nationId");
				NationRelationType relationType = LocalTypes.str2NationRelationType(ParserUtil.getStringFromDict(relationParser, "type", NationRelationType.Undefined.ToString()));
				setRelationWithNation(otherId, relationType, ParserUtil.getInt32FromDict(relationParser, "turn", 0));
			}
		}

		return true;
	}

	/// <summary>
	/// Takes the names found in the scenario localization (any of "nameM", "nameF", "nameAdjM",
	/// "nameAdjF", "introDescription"); the others are kept.
	/// </summary>
	public void stringsFromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
		{
			return;
		}
		pNameM = ParserUtil.getStringFromDict(parser, "nameM", pNameM);
		pNameF = ParserUtil.getStringFromDict(parser, "nameF", pNameF);
		pNameAdjM = ParserUtil.getStringFromDict(parser, "nameAdjM", pNameAdjM);
		pNameAdjF = ParserUtil.getStringFromDict(parser, "nameAdjF", pNameAdjF);
		pIntroDescription = ParserUtil.getStringFromDict(parser, "introDescription", pIntroDescription);
	}
	#endregion

	#region Protected methods
	protected Player playerForNation()
	{
		if (pIsMinor || pId == null || !pId.valid())
		{
			return null;
		}
		PlayerList players = GameController.Instance.players;
		return players == null ? null : players.playerForNation(pId);
	}

	protected static Dictionary<string, object> unitPropertiesToDictionary(NationUnitProperties properties)
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		parser["offensiveFactor"] = properties.offensiveFactor;
		parser["defensiveFactor"] = properties.defensiveFactor;
		parser["moral"] = properties.moral;
		parser["cost"] = properties.cost;
		parser["initialCount"] = properties.initialCount;
		return parser;
	}

	protected static NationUnitProperties unitPropertiesFromDictionary(Dictionary<string, object> parser, NationUnitProperties defaultValue)
	{
		if (parser == null)
		{
			return defaultValue;
		}
		return new NationUnitProperties(
			ParserUtil.getInt32FromDict(parser, "offensiveFactor", defaultValue.offensiveFactor),
			ParserUtil.getInt32FromDict(parser, "defensiveFactor", defaultValue.defensiveFactor),
			ParserUtil.getInt32FromDict(parser, "moral", defaultValue.moral),
			ParserUtil.getDoubleFromDict(parser, "cost", defaultValue.cost),
			ParserUtil.getUInt32FromDict(parser, "initialCount", defaultValue.initialCount));
	}
	#endregion
}
