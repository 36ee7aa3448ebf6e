/*
 * A player: the person or computer (PlayerType) who plays one major nation. Holds the score
 * (victory points), whether the player is eliminated or playing right now, the computer player
 * (TallenorIA) of a Computer player, and what the player has learned by spying, per region.
 * Saved in players.json through PlayerList as
 *   { "id", "nationId", "name", "playerType" (PlayerType name), "score", "eliminated",
 *     "spyDatas": [ { "regionId", "data": <SpyData.toDictionary> } ] }
 */
using System.Collections.Generic;
using UnityEngine;

public class Player
{
	#region Fields
	protected PlayerId pId;
	protected NationId pNationId;
	protected string pName;
	protected PlayerType pPlayerType;
	protected int pScore;
	protected bool pEliminated;
	protected bool pPlaying;
	protected TallenorIA pIA;
	protected Dictionary<RegionId, SpyData> pSpyDatas;
	#endregion

	#region Constructors
	public Player()
	{
		pId = (PlayerId)TallenorId.noID;
		pNationId = (NationId)TallenorId.noID;
		pName = string.Empty;
		pPlayerType = PlayerType.Computer;
		pScore = 0;
		pEliminated = false;
		pPlaying = false;
		pIA = null;
		pSpyDatas = new Dictionary<RegionId, SpyData>();
	}

	public Player(PlayerId id, NationId nationId, string name) : this()
	{
		pId = id;
		pNationId = nationId;
		pName = name;
	}
	#endregion

	#region Public properties
	public PlayerId id
	{
		get { return pId; }
	}

	public NationId nationId
	{
		get { return pNationId; }
	}

	public string name
	{
		get { return pName; }
	}

	public PlayerType playerType
	{
		get { return pPlayerType; }
		set { pPlayerType = value; }
	}

	public int score
	{
		get { return pScore; }
		set { pScore = value; }
	}

	public bool eliminated
	{
		get { return pEliminated; }
	}

	/// <summary>
	/// True for a player that takes turns (Human or Computer).
	/// </summary>
	public bool enabled
	{
		get { return pPlayerType == PlayerType.Human || pPlayerType == PlayerType.Computer; }
	}

	/// <summary>
	/// True while this player is playing its turn.
	/// </summary>
	public bool playing
	{
		get { return pPlaying; }
		set { pPlaying = value; }
	}
	#endregion

	#region Game
	/// <summary>
	/// Start of a new game: the player keeps its type and computer player, and nothing of a game
	/// played before (score, elimination, spied regions).
	/// </summary>
	public void resetForNewGame()
	{
		pScore = 0;
		pEliminated = false;
		pPlaying = false;
		pSpyDatas = new Dictionary<RegionId, SpyData>();
	}

	public void eliminate()
	{
		Debugger.Log("[Player - eliminate] " + pName + " (nation " + pNationId + ") is eliminated");
		pEliminated = true;
		pPlaying = false;
	}

	/// <summary>
	/// Moves the player may still order this season for the given unit type: the most allowed
	/// (Preferences.maxMovementsForUnitType) less the orders already given.
	/// </summary>
	public uint orderCountLeft(UnitType unitType)
	{
		uint maxOrders = Preferences.maxMovementsForUnitType(unitType);
		OrderList orders = GameController.Instance.orders;
		int given = orders == null ? 0 : orders.orderCountForPlayer(pId);
		if (given <= 0)
		{
			return maxOrders;
		}
		return (uint)given >= maxOrders ? 0 : maxOrders - (uint)given;
	}
	#endregion

	#region Computer player
	public void setIA(TallenorIA ia)
	{
		pIA = ia;
	}

	/// <summary>
	/// Lets the computer player play this player's turn.
	/// </summary>
	public void playIA(ScenarioController scenario)
	{
		if (pIA == null)
		{
			Debugger.LogWarning("[Player - playIA] " + pName + " has no computer player");
			return;
		}
		pIA.play(scenario, this);
	}

	public bool isIAWorking()
	{
		return pIA != null && pIA.working;
	}
	#endregion

	#region Spy
	/// <summary>
	/// Keeps what was learned on a region, replacing older data.
	/// </summary>
	public void addSpyDatas(RegionId id, SpyData data)
	{
		if (id == null || !id.valid() || data == null)
		{
			return;
		}
		pSpyDatas[id] = data;
	}

	public SpyData spyDataForRegionId(RegionId id)
	{
		if (id == null || !id.valid() || !pSpyDatas.ContainsKey(id))
		{
			return null;
		}
		return pSpyDatas[id];
	}

	public bool spiedOnYear(RegionId id, int year)
	{
		SpyData data = spyDataForRegionId(id);
		return data != null && data.year == year;
	}

	/// <summary>
	/// True when the region has been spied on this year.
	/// </summary>
	public bool spied(RegionId id)
	{
		ScenarioController scenario = GameController.Instance.scenario;
		return spiedOnYear(id, scenario == null ? 0 : scenario.year);
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();

		parser["id"] = pId.value;
		parser["nationId"] = pNationId.value;
		parser["name"] = pName;
		parser["playerType"] = pPlayerType.ToString();
		parser["score"] = pScore;
		parser["eliminated"] = pEliminated;

		List<object> spyParser = new List<object>();
		foreach (KeyValuePair<RegionId, SpyData> pair in pSpyDatas)
		{
			Dictionary<string, object> dataParser = new Dictionary<string, object>();
			dataParser["regionId"] = pair.Key.value;
			dataParser["data"] = pair.Value.toDictionary();
			spyParser.Add(dataParser);
		}
		parser["spyDatas"] = spyParser;

		return parser;
	}

	public bool fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null)
		{
			return false;
		}

		pId = ParserUtil.getPlayerIdFromDict(parser, "id", pId);
		pNationId = ParserUtil.getNationIdFromDict(parser, "nationId", pNationId);
		pName = ParserUtil.getStringFromDict(parser, "name", pName);
		pPlayerType = LocalTypes.str2PlayerType(ParserUtil.getStringFromDict(parser, "playerType", pPlayerType.ToString()));
		pScore = ParserUtil.getInt32FromDict(parser, "score", pScore);
		pEliminated = ParserUtil.getBooleanFromDict(parser, "eliminated", pEliminated);
		pPlaying = false;
		pIA = pPlayerType == PlayerType.Computer ? new TallenorIA() : null;

		pSpyDatas = new Dictionary<RegionId, SpyData>();
		List<object> spyParser = parser.ContainsKey("spyDatas") ? parser["spyDatas"] as List<object> : null;
		if (spyParser != null)
		{
			foreach (object dataObject in spyParser)
			{
				Dictionary<string, object> dataParser = dataObject as Dictionary<string, object>;
				if (dataParser == null)
				{
					continue;
				}
				RegionId regionId = ParserUtil.getRegionIdFromDict(dataParser, "regionId");
				SpyData data = new SpyData(0, 0, 0, 0f, 0f, 0f, 0);
				data.fromDictionary(dataParser.ContainsKey("data") ? dataParser["data"] as Dictionary<string, object> : null);
				addSpyDatas(regionId, data);
			}
		}

		return true;
	}
	#endregion
}
