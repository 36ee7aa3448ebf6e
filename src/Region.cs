/*
 * A region of the map (base of GroundRegion and SeaRegion): its owner nation (and the nation it
 * belonged to at the start, originNationId), its terrain, theater, economic and military ranks,
 * income and victory points, its port / supply center / fort, the connections that leave it, and the
 * state of this season (burning, newly acquired, spied, subverted, economically helped).
 * The units of a region are not held here: they are the units of GameController.units whose
 * regionId is this region (unitIdForType); the owner of a region owns them.
 * income = baseIncome (+ Preferences.supplyCenterIncomeBonus for a supply center) + the Income
 * bonuses - the Income maluses of the region, never below 0. Without an "income" in the data,
 * baseIncome is drawn from the economic rank: Base * (Factor + Dice) of the Preferences row of the rank.
 * A new game with the region values randomized draws baseIncome so, and the life points of the
 * region's army from the military rank (the militaryDefenseValueForRank rows).
 * The anchors (where the map shows the unit counters and icons) follow the region: a unit counter
 * per unit present, a fort while fortified, a port icon for a port, a sea-port flag for a sea.
 * Saved in regions.json through RegionList as
 *   { "id", "type" (RegionType name), "landType" (RegionLandType name), "name", "theater",
 *     "nationId", "originNationId", "playable", "port", "supplyCenter", "fortified", "income",
 *     "economicRank", "militaryRank" (RegionRankType names), "pvValue", "graphic" (hex RGBA, optional),
 *     "burning", "newlyAcquired", "spied", "subverted", "ecoHelped",
 *     "zone": [ { "x", "y", "z" }, ... ], "connections": [ <RegionConnection>, ... ],
 *     "bonuses": { "bonusList": [...] } (BonusList) }.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Region
{
	#region Fields
	protected RegionId pId;
	protected string pName;
	protected RegionType pType;
	protected RegionLandType pLandType;
	protected Color pGraphic;
	protected NationId pNationId;
	protected NationId pOriginNationId;
	protected string pTheater;
	protected bool pPlayable;
	protected bool pPort;
	protected bool pSeaPort;
	protected bool pSupplyCenter;
	protected bool pFortified;
	protected bool pBurning;
	protected bool pNewlyAcquired;
	protected bool pSpied;
	protected bool pSubverted;
	protected bool pEcoHelped;
	protected bool pSelected;
	protected bool pHighlighted;
	protected uint pBaseIncome;
	protected RegionRankType pEconomicRank;
	protected RegionRankType pMilitaryRank;
	protected int pPvValue;
	protected Vector3[] pZone;
	protected List<RegionConnection> pConnections;
	protected BonusList pBonuses;
	protected Dictionary<UnitType, uint> pMinUnitAllowed;
	protected UnitType pUnitTypeAllowed;
	protected Battlefield pBattlefield;

	protected Dictionary<RegionAnchorType, RegionAnchor> pFixedAnchors;
	protected Dictionary<UnitType, RegionAnchorUnit> pUnitAnchors;
	protected uint pNextAnchorId;
	#endregion

	#region Constructors
	public Region(RegionId regionID)
	{
		pId = (regionID == null) ? (RegionId)TallenorId.noID : regionID;
		pName = string.Empty;
		pType = RegionType.Undefined;
		pLandType = RegionLandType.Undefined;
		pGraphic = Color.white;
		pNationId = (NationId)TallenorId.noID;
		pOriginNationId = (NationId)TallenorId.noID;
		pTheater = string.Empty;
		pPlayable = true;
		pPort = false;
		pSeaPort = false;
		pSupplyCenter = false;
		pFortified = false;
		pBurning = false;
		pNewlyAcquired = false;
		pSpied = false;
		pSubverted = false;
		pEcoHelped = false;
		pSelected = false;
		pHighlighted = false;
		pBaseIncome = 0;
		pEconomicRank = RegionRankType.Rank_0;
		pMilitaryRank = RegionRankType.Rank_0;
		pPvValue = 0;
		pZone = null;
		pConnections = new List<RegionConnection>();
		pBonuses = new BonusList();
		pMinUnitAllowed = new Dictionary<UnitType, uint>();
		pUnitTypeAllowed = UnitType.None;
		pBattlefield = null;
		pFixedAnchors = null;
		pUnitAnchors = new Dictionary<UnitType, RegionAnchorUnit>();
		pNextAnchorId = 0;
	}

	public Region(Region region) : this(region == null ? null : region.pId)
	{
		if (region == null)
		{
			return;
		}
		pName = region.pName;
		pType = region.pType;
		pLandType = region.pLandType;
		pGraphic = region.pGraphic;
		pNationId = region.pNationId;
		pOriginNationId = region.pOriginNationId;
		pTheater = region.pTheater;
		pPlayable = region.pPlayable;
		pPort = region.pPort;
		pSeaPort = region.pSeaPort;
		pSupplyCenter = region.pSupplyCenter;
		pFortified = region.pFortified;
		pBurning = region.pBurning;
		pNewlyAcquired = region.pNewlyAcquired;
		pSpied = region.pSpied;
		pSubverted = region.pSubverted;
		pEcoHelped = region.pEcoHelped;
		pBaseIncome = region.pBaseIncome;
		pEconomicRank = region.pEconomicRank;
		pMilitaryRank = region.pMilitaryRank;
		pPvValue = region.pPvValue;
		pZone = (region.pZone == null) ? null : (Vector3[])region.pZone.Clone();
		foreach (RegionConnection connection in region.pConnections)
		{
			pConnections.Add(new RegionConnection(connection));
		}
		pBonuses.fromDictionary(region.pBonuses.toDictionary());
		pMinUnitAllowed = new Dictionary<UnitType, uint>(region.pMinUnitAllowed);
		pUnitTypeAllowed = region.pUnitTypeAllowed;
	}
	#endregion

	#region Public properties
	public RegionId id
	{
		get { return pId; }
	}

	public string name
	{
		get { return pName; }
		set { pName = (value == null) ? string.Empty : value; }
	}

	public RegionType type
	{
		get { return pType; }
		protected set { pType = value; }
	}

	public RegionLandType landType
	{
		get { return pLandType; }
		protected set { pLandType = value; }
	}

	public Color graphic
	{
		get { return pGraphic; }
		protected set { pGraphic = value; }
	}

	public NationId nationId
	{
		get { return pNationId; }
		protected set { pNationId = (value == null) ? (NationId)TallenorId.noID : value; }
	}

	/// <summary>
	/// The nation the region belonged to at the start of the scenario (noID once setNoOrigin).
	/// </summary>
	public NationId originNationId
	{
		get { return pOriginNationId; }
	}

	public string theater
	{
		get { return pTheater; }
	}

	/// <summary>
	/// False for the zones of the map no one can select nor take.
	/// </summary>
	public bool playable
	{
		get { return pPlayable; }
	}

	public bool port
	{
		get { return pPort; }
	}

	/// <summary>
	/// For a sea: a major nation holds a coast of it (kept up to date by SeaRegionView).
	/// </summary>
	public bool seaPort
	{
		get { return pSeaPort; }
		set { pSeaPort = value; }
	}

	public bool supplyCenter
	{
		get { return pSupplyCenter; }
		set { pSupplyCenter = value; }
	}

	public bool fortified
	{
		get { return pFortified; }
		set { pFortified = value; }
	}

	public bool burning
	{
		get { return pBurning; }
		set { pBurning = value; }
	}

	public bool newlyAcquired
	{
		get { return pNewlyAcquired; }
		set { pNewlyAcquired = value; }
	}

	public bool spied
	{
		get { return pSpied; }
		set { pSpied = value; }
	}

	public bool subverted
	{
		get { return pSubverted; }
		set { pSubverted = value; }
	}

	public bool ecoHelped
	{
		get { return pEcoHelped; }
		set { pEcoHelped = value; }
	}

	public bool selected
	{
		get { return pSelected; }
		set { pSelected = value; }
	}

	public bool highlighted
	{
		get { return pHighlighted; }
		set { pHighlighted = value; }
	}

	public uint baseIncome
	{
		get { return pBaseIncome; }
	}

	/// <summary>
	/// What the region brings to its nation each spring.
	/// </summary>
	public uint income
	{
		get
		{
			double value = (double)pBaseIncome
				+ (pSupplyCenter ? (double)Preferences.supplyCenterIncomeBonus : 0d)
				+ pBonuses.addBonusValues(BonusType.Income)
				- pBonuses.addMalusValues(BonusType.Income);
			if (value <= 0d)
			{
				return 0;
			}
			return value >= uint.MaxValue ? uint.MaxValue : (uint)value;
		}
	}

	public RegionRankType economicRank
	{
		get { return pEconomicRank; }
	}

	public RegionRankType militaryRank
	{
		get { return pMilitaryRank; }
	}

	/// <summary>
	/// Victory points the region gives to the player holding it.
	/// </summary>
	public int pvValue
	{
		get { return pPvValue; }
	}

	public Vector3[] zone
	{
		get { return pZone; }
	}

	public RegionConnection[] connections
	{
		get { return pConnections.ToArray(); }
	}

	public Dictionary<UnitType, uint> minUnitAllowed
	{
		get { return pMinUnitAllowed; }
	}

	public UnitType unitTypeAllowed
	{
		get { return pUnitTypeAllowed; }
		protected set { pUnitTypeAllowed = value; }
	}

	/// <summary>
	/// The battle fought in the region this season, created when first asked for.
	/// </summary>
	public Battlefield battlefield
	{
		get
		{
			if (pBattlefield == null)
			{
				pBattlefield = new Battlefield(this);
			}
			return pBattlefield;
		}
	}

	public void destroyBattlefield()
	{
		pBattlefield = null;
	}
	#endregion

	#region Nation
	/// <summary>
	/// The region passes to another nation, with the units standing in it.
	/// </summary>
	public void changeNationality(NationId nationId, int year)
	{
		Debugger.Log("[Region - changeNationality] " + pName + " (" + pId + ") from nation " + pNationId + " to nation " + nationId + " in " + year);

		this.nationId = nationId;

		UnitList units = GameController.Instance.units;
		Unit[] list = (units == null) ? null : units.list;
		if (list == null)
		{
			return;
		}
		for (int i = 0, loopCount = list.Length; i < loopCount; ++i)
		{
			if (list[i] != null && list[i].regionId == pId)
			{
				list[i].nationId = pNationId;
				list[i].nationChanged();
			}
		}
	}

	public void setNoOrigin()
	{
		pOriginNationId = (NationId)TallenorId.noID;
	}

	/// <summary>
	/// A ground region without border with another ground region.
	/// </summary>
	public bool isIsland()
	{
		return pType == RegionType.Ground && connectionsForType(RegionConnectionType.AdjacentGround) == null;
	}
	#endregion

	#region Bonuses
	public void addBonus(Bonus b)
	{
		if (b == null)
		{
			return;
		}
		pBonuses.addBonus(b);
	}

	public void removeBonus(Bonus b)
	{
		if (b == null)
		{
			return;
		}
		pBonuses.removeBonus(b);
	}
	#endregion

	#region Units
	public UnitId unitIdForType(UnitType unitType)
	{
		Unit unit = unitForType(unitType);
		return (unit == null) ? (UnitId)TallenorId.noID : unit.id;
	}

	public bool unitTypePresent(UnitType unitType)
	{
		return unitLifePointsForType(unitType) > 0;
	}

	public int unitLifePointsForType(UnitType unitType)
	{
		Unit unit = unitForType(unitType);
		return (unit == null) ? 0 : (int)unit.lifePoints;
	}

	protected Unit unitForType(UnitType unitType)
	{
		UnitList units = GameController.Instance.units;
		return (units == null) ? null : units.unitOnRegionId(pId, unitType);
	}
	#endregion

	#region Connections
	public int nbConnections()
	{
		return pConnections.Count;
	}

	public uint nextFreeConnectionId()
	{
		uint next = 0;
		foreach (RegionConnection connection in pConnections)
		{
			if (connection.id >= next)
			{
				next = connection.id + 1;
			}
		}
		return next;
	}

	/// <summary>
	/// Adds a connection leaving the region; false when its id is already used.
	/// </summary>
	public bool addConnection(RegionConnection connection)
	{
		if (connection == null || connectionForId(connection.id) != null)
		{
			return false;
		}
		pConnections.Add(connection);
		return true;
	}

	public void removeConnection(uint id)
	{
		pConnections.RemoveAll(connection => connection.id == id);
	}

	public RegionConnection connectionForId(uint id)
	{
		return pConnections.Find(connection => connection.id == id);
	}

	public RegionConnection connectionForOrderId(OrderId id)
	{
		if (id == null || !id.valid())
		{
			return null;
		}
		return pConnections.Find(connection => connection.properties.orderId == id);
	}

	/// <summary>
	/// The connections of a kind, or null when there is none.
	/// </summary>
	public RegionConnection[] connectionsForType(RegionConnectionType regionConnectionType)
	{
		List<RegionConnection> found = pConnections.FindAll(connection => connection.connectionType == regionConnectionType);
		return found.Count == 0 ? null : found.ToArray();
	}

	public bool connectionExistWithRegion(RegionId id, RegionConnectionType regionConnectionType)
	{
		return pConnections.Exists(connection => connection.connectionType == regionConnectionType && connection.idRegion == id);
	}
	#endregion

	#region Anchors
	/// <summary>
	/// Anchors of the region as it is now: a counter per army and navy present, the fort (always: the
	/// view shows it while there is no army to show or the region is fortified, and the moves and
	/// animations start from it), the port of a port, the supply center of a supply center, the icons of the season's
	/// events (shown by the view when they happen), and the sea-port flag of a sea.
	/// The same objects are given back as long as what they stand for does not change.
	/// </summary>
	public RegionAnchor[] anchors
	{
		get
		{
			createFixedAnchors();

			List<RegionAnchor> list = new List<RegionAnchor>();
			foreach (KeyValuePair<RegionAnchorType, RegionAnchor> pair in pFixedAnchors)
			{
				if ((pair.Key == RegionAnchorType.Port && !pPort)
				    || (pair.Key == RegionAnchorType.SupplyCenter && !pSupplyCenter))
				{
					continue;
				}
				list.Add(pair.Value);
			}

			UnitType[] unitTypes = { UnitType.Army, UnitType.Navy };
			foreach (UnitType unitType in unitTypes)
			{
				RegionAnchorUnit anchor = unitAnchor(unitType);
				if (anchor != null)
				{
					list.Add(anchor);
				}
			}

			return list.ToArray();
		}
	}

	public RegionAnchor[] getAnchorsForType(RegionAnchorType regionAnchorType)
	{
		List<RegionAnchor> found = new List<RegionAnchor>();
		foreach (RegionAnchor anchor in anchors)
		{
			if (anchor.type == regionAnchorType)
			{
				found.Add(anchor);
			}
		}
		return found.Count == 0 ? null : found.ToArray();
	}

	protected RegionAnchorUnit unitAnchor(UnitType unitType)
	{
		if ((pUnitTypeAllowed & unitType) != unitType)
		{
			return null;
		}

		UnitId unitId = unitIdForType(unitType);
		if (!unitId.valid())
		{
			pUnitAnchors.Remove(unitType);
			return null;
		}

		RegionAnchorUnit anchor;
		if (!pUnitAnchors.TryGetValue(unitType, out anchor) || anchor.unitId != unitId)
		{
			anchor = new RegionAnchorUnit(pNextAnchorId++, unitId, unitType == UnitType.Army ? new Vector3(-15f, 5f, 0f) : new Vector3(15f, 5f, 0f));
			pUnitAnchors[unitType] = anchor;
		}
		return anchor;
	}

	protected void createFixedAnchors()
	{
		if (pFixedAnchors != null)
		{
			return;
		}

		pFixedAnchors = new Dictionary<RegionAnchorType, RegionAnchor>();
		if (pType == RegionType.Sea)
		{
			RegionAnchor seaPort = new RegionAnchor(pNextAnchorId++, RegionAnchorType.SeaPort, zoneCenter());
			seaPort.enabled = false;
			pFixedAnchors[RegionAnchorType.SeaPort] = seaPort;
			return;
		}

		addFixedAnchor(new RegionAnchor(pNextAnchorId++, RegionAnchorType.SupplyCenter, new Vector3(0f, 15f, 0f)));
		addFixedAnchor(new RegionAnchor(pNextAnchorId++, RegionAnchorType.Fortification, new Vector3(-15f, -10f, 0f)));
		addFixedAnchor(new RegionAnchor(pNextAnchorId++, RegionAnchorType.Port, new Vector3(15f, -10f, 0f)));
		addFixedAnchor(new RegionAnchor(pNextAnchorId++, RegionAnchorType.Burning, Vector3.zero));
		addFixedAnchor(new RegionAnchor(pNextAnchorId++, RegionAnchorType.NewlyAcquired, new Vector3(0f, -15f, 0f)));
		addFixedAnchor(new RegionAnchor(pNextAnchorId++, RegionAnchorType.Spied, new Vector3(-25f, 15f, 0f)));
		addFixedAnchor(new RegionAnchor(pNextAnchorId++, RegionAnchorType.Subverted, new Vector3(25f, 15f, 0f)));
		addFixedAnchor(new RegionAnchorEcoHelped(pNextAnchorId++, new Vector3(0f, 25f, 0f)));
	}

	protected void addFixedAnchor(RegionAnchor anchor)
	{
		pFixedAnchors[anchor.type] = anchor;
	}

	/// <summary>
	/// Middle of the outline of the region (origin when it has none).
	/// </summary>
	protected Vector3 zoneCenter()
	{
		if (pZone == null || pZone.Length == 0)
		{
			return Vector3.zero;
		}
		Vector3 sum = Vector3.zero;
		foreach (Vector3 point in pZone)
		{
			sum = sum + point;
		}
		return sum / (float)pZone.Length;
	}
	#endregion

	#region Ranks
	/// <summary>
	/// The base income and the army's life points drawn from the economic and military ranks.
	/// </summary>
	public void drawValuesFromRanks()
	{
		pBaseIncome = valueForRank(pEconomicRank, false);
		Unit army = unitForType(UnitType.Army);
		if (army != null)
		{
			army.setLifePoints(valueForRank(pMilitaryRank, true));
		}
	}

	/// <summary>
	/// Value drawn for a rank: Base * (Factor + Dice) of its Preferences row, economic income or
	/// military defense.
	/// </summary>
	protected static uint valueForRank(RegionRankType rank, bool military)
	{
		DiceType dice;
		uint factor;
		uint baseValue;
		switch (rank)
		{
			case RegionRankType.Rank_A:
				dice = military ? Preferences.militaryDefenseValueForRankADice : Preferences.economicIncomeValueForRankADice;
				factor = military ? Preferences.militaryDefenseValueForRankAFactor : Preferences.economicIncomeValueForRankAFactor;
				baseValue = military ? Preferences.militaryDefenseValueForRankABase : Preferences.economicIncomeValueForRankABase;
				break;
			case RegionRankType.Rank_B:
				dice = military ? Preferences.militaryDefenseValueForRankBDice : Preferences.economicIncomeValueForRankBDice;
				factor = military ? Preferences.militaryDefenseValueForRankBFactor : Preferences.economicIncomeValueForRankBFactor;
				baseValue = military ? Preferences.militaryDefenseValueForRankBBase : Preferences.economicIncomeValueForRankBBase;
				break;
			case RegionRankType.Rank_C:
				dice = military ? Preferences.militaryDefenseValueForRankCDice : Preferences.economicIncomeValueForRankCDice;
				factor = military ? Preferences.militaryDefenseValueForRankCFactor : Preferences.economicIncomeValueForRankCFactor;
				baseValue = military ? Preferences.militaryDefenseValueForRankCBase : Preferences.economicIncomeValueForRankCBase;
				break;
			case RegionRankType.Rank_D:
				dice = military ? Preferences.militaryDefenseValueForRankDDice : Preferences.economicIncomeValueForRankDDice;
				factor = military ? Preferences.militaryDefenseValueForRankDFactor : Preferences.economicIncomeValueForRankDFactor;
				baseValue = military ? Preferences.militaryDefenseValueForRankDBase : Preferences.economicIncomeValueForRankDBase;
				break;
			default:
				dice = military ? Preferences.militaryDefenseValueForRank0Dice : Preferences.economicIncomeValueForRank0Dice;
				factor = military ? Preferences.militaryDefenseValueForRank0Factor : Preferences.economicIncomeValueForRank0Factor;
				baseValue = military ? Preferences.militaryDefenseValueForRank0Base : Preferences.economicIncomeValueForRank0Base;
				break;
		}
		return baseValue * (factor + (uint)LocalTypes.diceRandomValue(dice));
	}
	#endregion

	#region Serialization
	public virtual Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();

		if (pId.valid())
		{
			parser["id"] = pId.value.Value;
		}
		parser["type"] = pType.ToString();
		parser["landType"] = pLandType.ToString();
		parser["name"] = pName;
		parser["theater"] = pTheater;
		if (pNationId.valid())
		{
			parser["nationId"] = pNationId.value.Value;
		}
		if (pOriginNationId.valid())
		{
			parser["originNationId"] = pOriginNationId.value.Value;
		}
		parser["playable"] = pPlayable;
		parser["port"] = pPort;
		parser["supplyCenter"] = pSupplyCenter;
		parser["fortified"] = pFortified;
		parser["income"] = pBaseIncome;
		parser["economicRank"] = pEconomicRank.ToString();
		parser["militaryRank"] = pMilitaryRank.ToString();
		parser["pvValue"] = pPvValue;
		parser["graphic"] = ConvertUtil.ColorToHex(pGraphic);
		parser["burning"] = pBurning;
		parser["newlyAcquired"] = pNewlyAcquired;
		parser["spied"] = pSpied;
		parser["subverted"] = pSubverted;
		parser["ecoHelped"] = pEcoHelped;

		if (pZone != null)
		{
			List<object> zoneParser = new List<object>(pZone.Length);
			foreach (Vector3 point in pZone)
			{
				zoneParser.Add(ParserUtil.vector3ToDict(point));
			}
			parser["zone"] = zoneParser;
		}

		List<object> connectionsParser = new List<object>(pConnections.Count);
		foreach (RegionConnection connection in pConnections)
		{
			connectionsParser.Add(connection.toDictionary());
		}
		parser["connections"] = connectionsParser;

		parser["bonuses"] = pBonuses.toDictionary();

		return parser;
	}

	public virtual bool fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
		{
			return false;
		}

		pId = ParserUtil.getRegionIdFromDict(parser, "id", pId);
		if (parser.ContainsKey("landType"))
		{
			RegionLandType landType = LocalTypes.str2RegionLandType(ParserUtil.getStringFromDict(parser, "landType", pLandType.ToString()));
			if (landType != RegionLandType.Undefined)
			{
				pLandType = landType;
			}
		}
		pName = ParserUtil.getStringFromDict(parser, "name", pName);
		pTheater = ParserUtil.getStringFromDict(parser, "theater", pTheater);
		pNationId = ParserUtil.getNationIdFromDict(parser, "nationId", (NationId)TallenorId.noID);
		pOriginNationId = parser.ContainsKey("originNationId") ? ParserUtil.getNationIdFromDict(parser, "originNationId", (NationId)TallenorId.noID) : pNationId;
		pPlayable = ParserUtil.getBooleanFromDict(parser, "playable", pPlayable);
		pPort = ParserUtil.getBooleanFromDict(parser, "port", pPort);
		pSupplyCenter = ParserUtil.getBooleanFromDict(parser, "supplyCenter", pSupplyCenter);
		pFortified = ParserUtil.getBooleanFromDict(parser, "fortified", pFortified);
		pEconomicRank = LocalTypes.str2RegionRankType(ParserUtil.getStringFromDict(parser, "economicRank", pEconomicRank.ToString()));
		pMilitaryRank = LocalTypes.str2RegionRankType(ParserUtil.getStringFromDict(parser, "militaryRank", pMilitaryRank.ToString()));
		pBaseIncome = parser.ContainsKey("income") ? ParserUtil.getUInt32FromDict(parser, "income", pBaseIncome) : valueForRank(pEconomicRank, false);
		pPvValue = ParserUtil.getInt32FromDict(parser, "pvValue", pPvValue);
		if (parser.ContainsKey("graphic"))
		{
			pGraphic = ConvertUtil.HexToColor(ParserUtil.getStringFromDict(parser, "graphic", ConvertUtil.ColorToHex(pGraphic)));
		}
		pBurning = ParserUtil.getBooleanFromDict(parser, "burning", pBurning);
		pNewlyAcquired = ParserUtil.getBooleanFromDict(parser, "newlyAcquired", pNewlyAcquired);
		pSpied = ParserUtil.getBooleanFromDict(parser, "spied", pSpied);
		pSubverted = ParserUtil.getBooleanFromDict(parser, "subverted", pSubverted);
		pEcoHelped = ParserUtil.getBooleanFromDict(parser, "ecoHelped", pEcoHelped);

		List<object> zoneParser = parser.ContainsKey("zone") ? parser["zone"] as List<object> : null;
		if (zoneParser != null)
		{
			List<Vector3> points = new List<Vector3>(zoneParser.Count);
			foreach (object point in zoneParser)
			{
				points.Add(ParserUtil.getVector3FromDict(point as Dictionary<string, object>, Vector3.zero));
			}
			pZone = points.ToArray();
		}

		List<object> connectionsParser = parser.ContainsKey("connections") ? parser["connections"] as List<object> : null;
		if (connectionsParser != null)
		{
			pConnections.Clear();
			foreach (object connectionObject in connectionsParser)
			{
				RegionConnection connection = new RegionConnection();
				if (!connection.fromDictionary(connectionObject as Dictionary<string, object>) || !addConnection(connection))
				{
					Debugger.LogWarning("[Region - fromDictionary] connection ignored in region " + pId);
				}
			}
		}

		if (parser.ContainsKey("bonuses"))
		{
			pBonuses = new BonusList();
			pBonuses.fromDictionary(parser["bonuses"] as Dictionary<string, object>);
		}

		pFixedAnchors = null;
		pUnitAnchors.Clear();

		return pId.valid();
	}

	public virtual string log(string infos = "")
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(infos);
		sb.Append("[Region] id : " + pId + " name : " + pName + " type : " + pType + " landType : " + pLandType);
		sb.Append(" nation : " + pNationId + " origin : " + pOriginNationId + " theater : " + pTheater);
		sb.Append(" playable : " + pPlayable + " port : " + pPort + " supplyCenter : " + pSupplyCenter + " fortified : " + pFortified);
		sb.Append(" income : " + income + " (base " + pBaseIncome + ") ranks : " + pEconomicRank + "/" + pMilitaryRank + " pv : " + pPvValue);
		sb.Append(" connections : " + pConnections.Count);
		return sb.ToString();
	}
	#endregion
}
