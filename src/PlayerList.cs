/*
 * The players of the game, in turn order, and the one playing now (current). A new list holds one
 * Computer player per major nation: player i plays nation i (ids from 0, see NationList.cs); the
 * new game screen then sets each one's type. A player takes turns while it is enabled (Human or
 * Computer) and not eliminated ("alive"); the others are skipped and count as out of the game.
 * players.json: { "players": [ <Player.toDictionary>, ... ], "currentPlayerId" }.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerList
{
	#region Fields
	protected List<Player> pPlayers;
	protected Player pCurrent;
	#endregion

	#region Constructors
	public PlayerList(uint defaultPlayerCount)
	{
		pPlayers = new List<Player>((int)defaultPlayerCount);
		for (uint i = 0; i < defaultPlayerCount; ++i)
		{
			pPlayers.Add(new Player((PlayerId)i, (NationId)i, "Player " + (i + 1)));
		}
		pCurrent = null;
	}
	#endregion

	#region Public properties
	public int count
	{
		get { return pPlayers.Count; }
	}

	public Player[] list
	{
		get { return pPlayers.ToArray(); }
	}

	public Player current
	{
		get { return pCurrent; }
		set { pCurrent = value; }
	}

	public Player[] humanPlayerList
	{
		get { return pPlayers.FindAll(p => p.playerType == PlayerType.Human).ToArray(); }
	}

	public int nbHumanPlayers
	{
		get { return pPlayers.Count(p => p.playerType == PlayerType.Human); }
	}

	public int nbComputerPlayers
	{
		get { return pPlayers.Count(p => p.playerType == PlayerType.Computer); }
	}

	/// <summary>
	/// Players out of the game: eliminated, or not played (Disabled, None).
	/// </summary>
	public int nbEliminatedPlayers
	{
		get { return pPlayers.Count(p => !isAlive(p)); }
	}

	public Player[] playersAlive
	{
		get { return pPlayers.FindAll(p => isAlive(p)).ToArray(); }
	}

	public Player[] nonActivePlayerList
	{
		get { return pPlayers.FindAll(p => !isAlive(p)).ToArray(); }
	}
	#endregion

	#region Queries
	public Player playerAtIndex(int index)
	{
		if (index < 0 || index >= pPlayers.Count)
		{
			return null;
		}
		return pPlayers[index];
	}

	public Player playerWithId(PlayerId id)
	{
		if (id == null || !id.valid())
		{
			return null;
		}
		return pPlayers.Find(p => p.id == id);
	}

	public Player playerForNation(NationId nationId)
	{
		if (nationId == null || !nationId.valid())
		{
			return null;
		}
		return pPlayers.Find(p => p.nationId == nationId);
	}

	public Player firstPlayerWithTypeDifferentOf(PlayerType playerType)
	{
		return pPlayers.Find(p => p.playerType != playerType);
	}

	/// <summary>
	/// Last player of the given type in turn order, preferring one still in the game.
	/// </summary>
	public Player lastPlayerOfType(PlayerType playerType)
	{
		Player player = pPlayers.FindLast(p => p.playerType == playerType && !p.eliminated);
		return player != null ? player : pPlayers.FindLast(p => p.playerType == playerType);
	}

	/// <summary>
	/// True when no player after this one takes a turn this season.
	/// </summary>
	public bool isLastPlayer(PlayerId id)
	{
		int index = pPlayers.FindIndex(p => p.id == id);
		if (index == -1)
		{
			return true;
		}
		for (int i = index + 1; i < pPlayers.Count; ++i)
		{
			if (isAlive(pPlayers[i]))
			{
				return false;
			}
		}
		return true;
	}

	public IEnumerable<Player> alivePlayersSortedByHigherScore()
	{
		return playerSortedByHigherScore(true);
	}

	public Player[] playerSortedByHigherScore(bool onlyAlive = false)
	{
		return pPlayers.Where(p => !onlyAlive || isAlive(p)).OrderByDescending(p => p.score).ToArray();
	}
	#endregion

	#region Turn
	/// <summary>
	/// Start of a new game: each player keeps its type and computer player, and nothing of a game
	/// played before.
	/// </summary>
	public void resetForNewGame()
	{
		for (int i = 0; i < pPlayers.Count; ++i)
		{
			pPlayers[i].resetForNewGame();
		}
	}

	/// <summary>
	/// The next player in the game after the current one becomes current and plays; after the last
	/// one, the first one (a new season).
	/// </summary>
	public void shiftCurrentPlayer()
	{
		int count = pPlayers.Count;
		if (count == 0)
		{
			return;
		}

		int index = pCurrent == null ? -1 : pPlayers.IndexOf(pCurrent);
		for (int step = 1; step <= count; ++step)
		{
			Player next = pPlayers[(index + step + count) % count];
			if (isAlive(next))
			{
				if (pCurrent != null)
				{
					pCurrent.playing = false;
				}
				pCurrent = next;
				pCurrent.playing = true;
				Debugger.Log("[PlayerList - shiftCurrentPlayer] current player : " + pCurrent.name);
				return;
			}
		}
	}

	/// <summary>
	/// End of the season: nobody is playing any more.
	/// </summary>
	public void turnEndedEvent()
	{
		for (int i = 0; i < pPlayers.Count; ++i)
		{
			pPlayers[i].playing = false;
		}
	}
	#endregion

	#region Serialization
	public Dictionary<string, object> toDictionary()
	{
		Dictionary<string, object> parser = new Dictionary<string, object>();
		List<object> playersParser = new List<object>();

		for (int i = 0, loopCount = pPlayers.Count; i < loopCount; ++i)
		{
			playersParser.Add(pPlayers[i].toDictionary());
		}
		parser["players"] = playersParser;
		parser["currentPlayerId"] = pCurrent == null ? null : pCurrent.id.value;

		return parser;
	}

	public void fromDictionary(Dictionary<string, object> parser)
	{
		if (parser == null || !parser.ContainsKey("players"))
		{
			return;
		}

		List<object> playersParser = parser["players"] as List<object>;
		if (playersParser == null)
		{
			return;
		}

		pPlayers = new List<Player>(playersParser.Count);
		foreach (object playerObject in playersParser)
		{
			Dictionary<string, object> playerParser = playerObject as Dictionary<string, object>;
			if (playerParser == null)
			{
				continue;
			}
			Player player = new Player();
			player.fromDictionary(playerParser);
			pPlayers.Add(player);
		}

		pCurrent = playerWithId(ParserUtil.getPlayerIdFromDict(parser, "currentPlayerId"));
	}
	#endregion

	#region Protected methods
	protected static bool isAlive(Player player)
	{
		return player != null && player.enabled && !player.eliminated;
	}
	#endregion
}
