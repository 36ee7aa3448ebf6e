/*
 * Holds one scenario's shared state (orders, units, players, nations, regions) together with the
 * current ScenarioModel, and runs the game's turn cycle over that state. Calendar and map-layer
 * queries are forwarded to the current model. turnEndedEvent drives each turn end: it advances the
 * season, credits incomes on a new-turn season, resets per-turn region flags, resolves movement
 * orders round by round with battles, and then records per-player statistics. save and load
 * persist each list as its own file under scenarioBaseDirPath. Many members dereference current
 * without a check, so a scenario file must have been loaded successfully before they are called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/**
 * Class for miscanellaous porpuses.
 */
public class ScenarioController
{
	public OrderList orders;
	public UnitList units;
	public PlayerList players;
	public NationList nations;
	public RegionList regions;
	protected string pCurrentScenario = string.Empty;
	/// <summary>
	/// Root directory for every data file that save and load build paths from. load and
	/// loadBaseScenarioFiles refuse to run while it is empty, and save(true) deletes this whole
	/// directory recursively.
	/// </summary>
	public string scenarioBaseDirPath = string.Empty;
	/**
	 * Constructor for default scenario with basic 2 players. 
	 */
	public ScenarioController ()
	{
		// The nation and player lists are pre-sized with Preferences.defaultPlayerCount. current
		// is still null here, so the null-guarded getters below return 0 or a default until load
		// succeeds.
		units = new UnitList();
		nations = new NationList(Preferences.defaultPlayerCount);
		players = new PlayerList(Preferences.defaultPlayerCount);
		regions = new RegionList();
		orders = new OrderList();
	}

	/// <summary>
	/// Assigned only by load and loadBaseScenarioFiles, and only after the scenario file has parsed
	/// successfully.
	/// </summary>
	public ScenarioModel current { get; protected set; }

	public int year
	{
		// Gives 0 when no scenario is loaded, the same fallback that turn2Year and turnCount use.
		get{ return (current == null) ? 0 : current.year; }
	}

	public int turn2Year(int turn) { return (current == null) ? 0 : current.turn2Year(turn); }

	/// <summary>
	/// Without a scenario this returns default(SeasonType), the enum's zero value.
	/// </summary>
	public SeasonType turn2Season(int turn) { return (current == null) ? default(SeasonType) : current.turn2Season(turn); }

	public int turnCount
	{
		get{ return (current == null) ? 0 : current.turnCount; }
	}

	/// <summary>
	/// This method and the map-layer members up to indexForMapLayer call current directly, so they
	/// require a loaded scenario. mapLayerCount is the only one that falls back, to 0.
	/// </summary>
	public void setMapLayer(int index, string mapLayerName) { current.setMapLayer(index, mapLayerName); }

	public string[] addMapLayer(string mapLayerName){ return current.addMapLayer(mapLayerName); }

	public string[] removeMapLayerAtIndex(int index){ return current.removeMapLayerAtIndex(index); }

	public string[] removeMapLayer(string mapLayerName){ return current.removeMapLayer(mapLayerName); }

	public string mapLayerAtIndex(int index) { return current.mapLayerAtIndex(index); }
	
	public int indexForMapLayer(string mapLayerName) { return current.indexForMapLayer(mapLayerName); }
	
	public int mapLayerCount { get { return (current != null) ? current.mapLayerCount : 0; } }

	/// <summary>
	/// Returns the first candidate path that exists, or an empty string if none does. On Android it
	/// checks absolute file paths: first the scenario-named folder under the game graphics data,
	/// then the common folder. Elsewhere it checks streaming-asset resource paths in four steps:
	/// user graphics for the scenario, user graphics common, game graphics for the scenario, then
	/// game graphics common. This lets a per-scenario file shadow a common one.
	/// </summary>
	public string graphicDataFileFullPath(string graphicDataFileName)
	{
		if (SystemUtil.isOnAndroidDevice())
		{
			string fullpath = SystemUtil.filePath(SystemUtil.combinePath(Preferences.pathToGameGraphicsData, current.name.ToString(), graphicDataFileName, string.Empty));
			Debugger.Log("graphicDataFileFullPath to test="+fullpath);
			if (SystemUtil.fileExists(fullpath))
				return fullpath;
			else
			{
				fullpath = SystemUtil.filePath(SystemUtil.combinePath(Preferences.pathToGameGraphicsData, Preferences.gameCommonDir, graphicDataFileName, string.Empty));
				Debugger.Log("graphicDataFileFullPath to test="+fullpath);
				if (SystemUtil.fileExists(fullpath))
					return fullpath;
			}
		}
		else
		{
			// On non-Android platforms the returned value is a resource-relative path, not the
			// absolute path that the Android branch returns.
			string relativepath = SystemUtil.ressourceFilePath(SystemUtil.combinePath(Preferences.pathToGameUserGraphicsData, current.name.ToString(), graphicDataFileName, string.Empty));
			if (SystemUtil.streamingAssetFileExists(relativepath))
				return relativepath;
			else
			{
				relativepath = SystemUtil.ressourceFilePath(SystemUtil.combinePath(Preferences.pathToGameUserGraphicsData, Preferences.gameCommonDir, graphicDataFileName, string.Empty));
				if (SystemUtil.streamingAssetFileExists(relativepath))
					return relativepath;
				else
				{
					relativepath = SystemUtil.ressourceFilePath(SystemUtil.combinePath(Preferences.pathToGameGraphicsData, current.name.ToString(), graphicDataFileName, string.Empty));
					if (SystemUtil.streamingAssetFileExists(relativepath))
						return relativepath;
					else
					{
						relativepath = SystemUtil.ressourceFilePath(SystemUtil.combinePath(Preferences.pathToGameGraphicsData, Preferences.gameCommonDir, graphicDataFileName, string.Empty));
						if (SystemUtil.streamingAssetFileExists(relativepath))
							return relativepath;
					}
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Classifies the era by the share of regions owned by minor nations. For example, 10
	/// minor-owned regions out of 40 gives 0.25. A share below the imperial limit gives
	/// Imperialism, a share at or above the colonial limit gives Colonialism, and anything between
	/// gives EmpireExtension.
	/// </summary>
	public ScenarioEraType scenarioEraByMinorPercent()
	{
		if (regions == null)
			return ScenarioEraType.None;

		float percentage=0.0f;
		int minor_count=0;
		int region_count=regions.count;

		for (int i=0;i<region_count;i++)
		{
			// Regions with no valid nation are counted in the denominator but never in the
			// numerator, so unowned regions lower the share.
			if (regions.regionAtIndex(i).nationId.valid() && regions.regionAtIndex(i).nationId.toNation().isMinor)
				minor_count++;
		}

		// With zero regions this is 0/0, which yields NaN. Both comparisons below are then false,
		// so EmpireExtension is returned.
		percentage=(float)minor_count/(float)region_count;

		if (percentage<Preferences.scenarioEraImperialLimit)
			return ScenarioEraType.Imperialism;
		else if (percentage>=Preferences.scenarioEraColonialLimit)
			return ScenarioEraType.Colonialism;
		else
			return ScenarioEraType.EmpireExtension;
	}

	/// <summary>
	/// Applies the same three-way split as scenarioEraByMinorPercent, but to the current year, and
	/// returns None when no scenario is loaded.
	/// </summary>
	public ScenarioEraType scenarioEraByYear()
	{
		if (current == null)
			return ScenarioEraType.None;

		if (current.year < Preferences.scenarioEraImperialLimit)
			return ScenarioEraType.Imperialism;
		else if (current.year >= Preferences.scenarioEraColonialLimit)
			return ScenarioEraType.Colonialism;
		else
			return ScenarioEraType.EmpireExtension;
	}

	/// <summary>
	/// Returns the winning player or null. A single surviving player wins at once. Otherwise the
	/// loop looks for a non-eliminated player who qualifies. With a positive scoreToWin, a player
	/// qualifies when their score reaches it. With a negative scoreToWin, a player qualifies only
	/// when exactly one player is not eliminated by count. A scoreToWin of zero never qualifies
	/// anyone in the loop.
	/// </summary>
	public Player hasAWinner(int scoreToWin)
	{
		Player int_player=null;
		Player[] players_alive=null;

		if (players != null)
		{
			players_alive=players.playersAlive;
			if (players_alive != null && players_alive.Length==1)
				return players_alive[0];
			int p=players.count;
			for (int i=0;i<p;i++)
			{
				if (!players.playerAtIndex(i).eliminated)
				{
					if ((scoreToWin > 0 && players.playerAtIndex(i).score >= scoreToWin)
					    || (scoreToWin < 0 && (players.count-players.nbEliminatedPlayers)==1))
					{
						// Setting the loop bound p to i makes the next i++ fail the i < p test.
						// The loop therefore stops at the first qualifying player in index order,
						// and that player is returned.
						p=i;
						int_player=players.playerAtIndex(i);
					}
				}
			}
		}
		return int_player;
	}

	public bool isEndTurn()
	{
		// Requires players.current to be set, which gameStartedEvent ensures.
		return players.isLastPlayer( players.current.id );
	}

	/// <summary>
	/// For each non-minor nation, the treasury grows by the sum of its regions' incomes, plus the
	/// full-theater bonus times the number of full theaters, plus its Income bonuses. Example:
	/// region incomes 3, 5 and 2, two full theaters with a bonus of 5, and Income bonuses of 4 give
	/// 10 + 10 + 4 = 24 added.
	/// </summary>
	public void computeIncomes()
	{
		int nb_nations=nations.count;
		int nb_theater_full=0;

		string[] theaters_full_nation=null;

		RegionId[] regions_nation=null;
		Nation int_nation=null;
		Region int_region=null;
		ulong total_income=0;

		for (int i=0;i<nb_nations;i++)
		{
			total_income=0u;
			int_nation=nations.nationAtIndex(i);
			if (int_nation == null || int_nation.isMinor)
				continue;

			regions_nation=regions.regionsForNation( int_nation.id );

			int nb_regions=(regions_nation!=null)?regions_nation.Length:0;
			Debugger.Log("Compute Income For Nation "+int_nation.nameF+"("+int_nation.treasury+")", Debugger.ColorLogType.olive);
			for (int j=0;j<nb_regions;j++)
			{
				int_region=regions_nation[j].toRegion();
				if ( int_region == null ) return;
				total_income+=int_region.income;
			}

			theaters_full_nation=regions.theatersFullForNation( int_nation.id );
			nb_theater_full=(theaters_full_nation==null)?0:theaters_full_nation.Length;

			// All terms are added as ulong, so the bonus sum is cast to ulong before it is added.
			int_nation.treasury+=total_income+((ulong)nb_theater_full*Preferences.theaterFullIncomeBonus)+(ulong)int_nation.bonuses.addBonusValues(BonusType.Income);
			Debugger.Log("Treasury For Nation "+int_nation.nameF+" = "+int_nation.treasury, Debugger.ColorLogType.olive);
		}
	}

	/// <summary>
	/// Victory points are added onto each eligible player's existing score, so every call adds
	/// region values again. Example: a score of 10 plus owned land regions worth 3 and 2 becomes
	/// 15.
	/// </summary>
	public void computeVictoryPoints()
	{
		Dictionary<PlayerId, int> points = new Dictionary<PlayerId, int>();

		int nb_players = players.count;
		Player int_player=null;
		Region int_region = null;
			
		for (int i=0 ; i < nb_players ; i++)
		{
			int_player = players.playerAtIndex(i);
			// Only players with a valid, non-minor nation are seeded into points. Everyone else's
			// score is left untouched.
			if (!int_player.nationId.valid() || int_player.nationId.toNation().isMinor)
				continue;
			points[int_player.id] = int_player.score;
		}
		
		// nb_players is reused here as the region count for the second loop.
		nb_players = regions.list.Length;
		
		for (int i=0 ; i < nb_players ; i++)
		{
			int_region = regions.regionAtIndex(i);
			// Sea regions and regions without an owner never contribute points.
			if (!int_region.nationId.valid() || int_region is SeaRegion)
				continue;

			int_player = players.playerForNation(int_region.nationId);
			// The ContainsKey test limits additions to players seeded above, so the final
			// write-back touches only those players.
			if (int_player == null || !points.ContainsKey(int_player.id) || int_player.nationId.toNation().isMinor)
				continue;
			points[int_player.id]+=(int)int_region.pvValue;
		}
		
		foreach (KeyValuePair<PlayerId, int> append_point in points)
			players.playerWithId(append_point.Key).score = append_point.Value;
	}

	/// <summary>
	/// Runs up to maxMouvementPerRounds rounds. In round i, each active player's i-th order is
	/// executed if it is a MoveOrder. After every round, battles are run at every region that
	/// player has attacked so far. Battlefields accumulate across rounds, so a region attacked in
	/// round 0 is fought again in each later round. After all rounds, battle statistics are
	/// recorded for every battlefield, and only then are the battlefields cleaned and destroyed.
	/// </summary>
	public void executeMovementOrders()
	{
		MoveOrder move=null;
		Dictionary<PlayerId,Region[]> battlefields=null;
		Dictionary<PlayerId,Order[]> players_orders_dico=null;
		List<Region> battlefield_list = null;
		
		int max_rounds=Preferences.maxMouvementPerRounds;
		int nb_players = players.count;
		int player_battlefields_count=0;
		Player int_player = null;
		Region destination_reg=null;
		Region origin_reg =null;
		
		int round=0;
		for (int i=0;i<max_rounds;i++)
		{
			round=i;
			for (int j=0 ; j < nb_players ; j++)
			{
				int_player = players.playerAtIndex(j);
				if (int_player == null || int_player.playerType == PlayerType.Disabled || int_player.eliminated)
					continue;
				
				// Each player's order list is fetched once and cached in players_orders_dico. A
				// player with no orders is not cached, so the lookup is repeated each round and
				// the player is skipped each time.
				if (players_orders_dico == null || !players_orders_dico.ContainsKey(int_player.id))
				{
					Order[] player_orders=orders.ordersForPlayer( (PlayerId)int_player.id.value );

					if (player_orders == null || player_orders.Length == 0)
						continue;

					if (players_orders_dico == null)
						players_orders_dico = new Dictionary<PlayerId,Order[]>();
					players_orders_dico[int_player.id] = player_orders;
				}
				
				Debugger.Log("********** ROUND "+i+" ORDERS FOR PLAYER "+int_player.name);
				// Once i passes the length of a player's order list, that player only takes part
				// in battles. If the order at index i is not a MoveOrder, the player does nothing
				// that round.
				if (i<players_orders_dico[int_player.id].Length && players_orders_dico[int_player.id][i] is MoveOrder)
				{
					Debugger.Log("Execution Ordre ...");
					move=players_orders_dico[int_player.id][i] as MoveOrder;
					move.round=round;

					if (move.canBeExecuted())
						move.execute( int_player.id );
					// The result is recorded at turn index turnCount-1 even when canBeExecuted
					// refused the order. turnEndedEvent uses the same index for player statistics.
					MonoSingleton<StatisticsManager>.Instance.addOrderResult( current.turnCount-1, int_player.id, move.result );

					// Only completed, non-canceled, enabled attack orders open a battlefield, set
					// war, and drop the order's connection.
					if (move.done && !move.canceled && move.enabled && move.type == OrderType.Attack)
					{
						origin_reg = move.regionOriginId.toRegion();
						Debugger.Log("Region Origin : "+origin_reg.name);

						destination_reg=move.regionDestinationId.toRegion();

						Debugger.Log("Ordre NON termine ajout de la destination : "+(destination_reg != null ? destination_reg.name : string.Empty));
						if (destination_reg != null)
						{
							if (battlefields == null)
								battlefields = new Dictionary<PlayerId, Region[]>();
							
							// The array is copied into a list, the destination is appended only if
							// it is absent, and the array is stored back, so each region appears
							// at most once per player.
							if (!battlefields.ContainsKey(int_player.id) || battlefields[int_player.id]==null)
								battlefield_list = new List<Region>();
							else
								battlefield_list=new List<Region>(battlefields[int_player.id]);

							if (!battlefield_list.Contains(destination_reg))
							{
								battlefield_list.Add( destination_reg );
								
								battlefields[int_player.id]=battlefield_list.ToArray();
							}

							Debugger.Log("Declaration de guerre "+origin_reg.nationId+" VS "+destination_reg.nationId+" Year "+current.year);
							// Marks the origin and destination nations as enemies, stamped with
							// turnCount, unless they already are.
							if (nations.nationsRelation(origin_reg.nationId.toNation(), destination_reg.nationId.toNation()) != NationRelationType.Enemy)
								nations.setRelation(origin_reg.nationId, destination_reg.nationId, NationRelationType.Enemy, current.turnCount);

							// Removes the origin region's connection tied to this order's id, once
							// the attack has been resolved.
							RegionConnection connection = origin_reg.connectionForOrderId(move.id);
							if (connection != null)
							{
								origin_reg.removeConnection(connection.id);
							}
						}
					}
				}
			}
			
			// Battle phase for this round, run after every player's move for the round has been
			// executed.
			for (int j=0 ; j < nb_players ; j++)
			{
				int_player = players.playerAtIndex(j);
				if (int_player == null || battlefields == null || !battlefields.ContainsKey(int_player.id))
					continue;
				
				battlefield_list=new List<Region>(battlefields[int_player.id]);
				player_battlefields_count=battlefield_list.Count;
				
				for (int k=0;k<player_battlefields_count;k++)
				{
					Debugger.Log("Execution de la bataille pour la region "+battlefield_list[k].name);
					battlefield_list[k].battlefield.executeBattle(int_player.id, round, year, current.season);
				}
			}
		}

		// Statistics are read here, before cleanBattlefield runs in the next loop.
		for (int i=0 ; i < nb_players ; i++)
		{
			int_player = players.playerAtIndex(i);

			if (battlefields == null || !battlefields.ContainsKey(int_player.id))
				continue;
				
			battlefield_list=new List<Region>(battlefields[int_player.id]);
			player_battlefields_count=battlefield_list.Count;
				
			for (int k=0;k<player_battlefields_count;k++)
			{
				BattleStats stats = battlefield_list[k].battlefield.battleStats(int_player.id);
				MonoSingleton<StatisticsManager>.Instance.addBattleStats( current.turnCount-1, int_player.id, battlefield_list[k].id, stats );
			}
		}
		
		for (int i=0 ; i < nb_players ; i++)
		{
			int_player = players.playerAtIndex(i);
			
			if (battlefields == null || !battlefields.ContainsKey(int_player.id))
				continue;
			
			battlefield_list=new List<Region>(battlefields[int_player.id]);
			player_battlefields_count=battlefield_list.Count;
			
			for (int k=0;k<player_battlefields_count;k++)
			{
				if (battlefield_list[k].battlefield != null)
				{
					battlefield_list[k].battlefield.cleanBattlefield();
					battlefield_list[k].destroyBattlefield();
				}
			}
		}

		// With animations turned off, the view is refreshed for destination_reg, the last attack
		// destination assigned in the loop, and orders are cleared here. With animations on, the
		// orders are kept.
		if (!MonoSingleton<GameController>.Instance.userProfile.enableAnimations)
		{
			regions.updateViewForRegion( destination_reg, true, true);

			orders.reset();
		}

		players_orders_dico=null;
		battlefields=null;
	}

	/// <summary>
	/// Demotes a major nation to a minor one. It takes army, navy and name forms from the last
	/// entry in listMinor, zeroes pvScore and treasury, and calls setNoOrigin on each region it
	/// owns. Null or already-minor nations are ignored. If there are no minors, the nation keeps
	/// its own names but is still demoted.
	/// </summary>
	public void disableNation(Nation nation)
	{
		if (nation==null || nation.isMinor)
			return;

		Nation[] minors=nations.listMinor;

		if (minors != null && minors.Length > 0)
		{
			Nation good_nation=minors[minors.Length-1];
			nation.army = good_nation.army;
			nation.navy = good_nation.navy;
			nation.nameAdjF = good_nation.nameAdjF;
			nation.nameAdjM = good_nation.nameAdjM;
			nation.nameF = good_nation.nameF;
			nation.nameM = good_nation.nameM;
		}

		nation.isMinor=true;
		nation.pvScore=0;
		nation.treasury=0;

		RegionId[] nat_regions=regions.regionsForNation( nation.id );
		Region int_reg=null;
		
		int rep_len=(nat_regions!=null)?nat_regions.Length:0;
		for (int i=0;i<rep_len;i++)
		{
			int_reg=nat_regions[i].toRegion();
			if (int_reg==null)
				continue;
			
			int_reg.setNoOrigin();
		}
	}

	public void regionSelectedChangedEvent()
	{

	}

	/// <summary>
	/// Picks a current player if none is set: the first player whose type is not Disabled,
	/// otherwise the player at index 0.
	/// </summary>
	public void gameStartedEvent()
	{
		if (current == null || players == null)
			return;

		if (players.current == null)
		{
			players.current = players.firstPlayerWithTypeDifferentOf( PlayerType.Disabled );
			
			if (players.current == null && players.count > 0)
				players.current = players.playerAtIndex(0);
		}
	}
	
	public void gameEndedEvent()
	{

		
	}

	/**
	 * Called when a new player becomes current player. 
	 * @return void
	 */
	public void onNextPlayerEvent()
	{
		// Delegates the turn order to PlayerList.
		players.shiftCurrentPlayer();
	}

	/**
	 * Triggered on End Turn event. 
	 * @return void
	 */
	public void turnEndedEvent()
	{
		// The season is advanced first, so isNewTurnSeason tests the new season. Incomes are
		// therefore credited only when that season starts a new turn.
		current.nextSeason();

		/**
		 * New turn computations.
		 */
		if ( current.isNewTurnSeason() )
		{
			if (!current.allowAdvCommand)
				current.allowAdvCommand=true;

			computeIncomes();
		}

		// Per-turn region flags are cleared before executeMovementOrders runs. Any flag set during
		// the movement phase therefore survives until the next turn end.
		int nb_regions=regions.count;
		Region int_reg=null;
		for (int i=0;i<nb_regions;i++)
		{
			int_reg=regions.regionAtIndex(i);
			if (int_reg==null)
				continue;
			int_reg.burning = false;
			int_reg.newlyAcquired = false;
			int_reg.spied = false;
			int_reg.ecoHelped = false;
			int_reg.subverted = false;
		}

		executeMovementOrders();


		players.turnEndedEvent();

		int nb_players=players.count;
		Player int_player=null;
		for (int i=0;i<nb_players;i++)
		{
			int_player=players.playerAtIndex(i);
			if (int_player == null)
				continue;
			
			// Statistics are stored at turn index turnCount-1, matching the index that
			// executeMovementOrders uses for order and battle results.
			MonoSingleton<StatisticsManager>.Instance.updatePlayer( int_player, current.turnCount-1 );
		}
	}

	/**
	 * Called when the game locale is changed.
	 * @param SystemLanguage locale: The new locale.
	 * @return void
	 */
	public void onChangeLocalization(SystemLanguage locale)
	{

	}

	protected void okError()
	{

	}

	/**
	 * Called when the game must be saved. Existing data files are only overwritten when save is forced.
	 * It also copies the game localization file to the scenario directory if it exists.
	 * @param bool force : Should the save be forced regardless the data files scenario existance
	 * @return void
	 */
	public void save(bool force = false)
	{	
		// Every data file lives directly under scenarioBaseDirPath, with names taken from
		// Preferences.
		string pathToPlayersFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.playersDataFileName, string.Empty, string.Empty);
		string pathToRegionsFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.regionsDataFilename, string.Empty, string.Empty);
		string pathToScenarioFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.scenarioDataFileName, string.Empty, string.Empty);
		string pathToOrdersFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.ordersDataFileName, string.Empty, string.Empty);
		string pathToUnitsFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.unitsDataFileName, string.Empty, string.Empty);
		string pathToNationsFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.nationsDataFileName, string.Empty, string.Empty);
		string pathToStatFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.statisticsDataFileName, string.Empty, string.Empty);

		if (force)
		{
			// A forced save deletes the whole scenario directory, recursively, before anything is
			// written.
			SystemUtil.deleteDir( scenarioBaseDirPath, true );
		}
		
		// Each file is saved in its own try block. A FileExistsException only logs a warning, and
		// the remaining files are still written; other exceptions are not caught.
		try
		{
			ParserUtil.save( current.toDictionary(), pathToScenarioFile, force );
		}
		catch(FileExistsException)
		{
			Debugger.LogWarning("Error while saving "+pathToScenarioFile);
		}
		
		try
		{
			ParserUtil.save( regions.toDictionary(), pathToRegionsFile, force );
		}
		catch(FileExistsException)
		{
			Debugger.LogWarning("Error while saving "+pathToRegionsFile);
		}
		
		try
		{
			ParserUtil.save( nations.toDictionary(), pathToNationsFile, force );
		}
		catch(FileExistsException)
		{
			Debugger.LogWarning("Error while saving "+pathToNationsFile);
		}
		
		try
		{
			ParserUtil.save( players.toDictionary(), pathToPlayersFile, force );
		}
		catch(FileExistsException)
		{
			Debugger.LogWarning("Error while saving "+pathToPlayersFile);
		}
		
		try
		{
			ParserUtil.save( units.toDictionary(), pathToUnitsFile, force );
		}
		catch(FileExistsException)
		{
			Debugger.LogWarning("Error while saving "+pathToUnitsFile);
		}
		
		try
		{
			ParserUtil.save( orders.toDictionary(), pathToOrdersFile, force );
		}
		catch(FileExistsException)
		{
			Debugger.LogWarning("Error while saving "+pathToOrdersFile);
		}

		try
		{
			ParserUtil.save( MonoSingleton<StatisticsManager>.Instance.toDictionary(), pathToStatFile, force );
		}
		catch(FileExistsException)
		{
			Debugger.LogWarning("Error while saving "+pathToStatFile);
		}

		// The event-information manager writes its own data into the same directory and receives
		// the same force flag.
		MonoSingleton<TallenorFlashInfoManager>.Instance.save(scenarioBaseDirPath, force);
		
		// The game's localization file is looked up under the maps directory by scenario name and,
		// if present, copied into the scenario directory, overwriting any copy already there.
		string game_local_file=SystemUtil.combinePath( Preferences.pathToGameMapsDir, current.name.ToString(), Preferences.localizationGameDataFileName, string.Empty );
		string scenario_local_file=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.localizationGameDataFileName, string.Empty, string.Empty );

		if (SystemUtil.fileExists(game_local_file))
		{
			SystemUtil.copyFile( game_local_file, scenario_local_file, true);
		}
	}
	
	/// <summary>
	/// Loads files in a fixed order: scenario, nations, units, regions, statistics, then orders and
	/// players when newScenario is false, then localization. A failure of any required file returns
	/// false right away, and members assigned before that point keep their new values. A statistics
	/// failure only logs a warning.
	/// </summary>
	public bool load(bool newScenario = true)
	{
		if (scenarioBaseDirPath==string.Empty)
		{
			return false;
		}
		
		string pathToScenarioFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.scenarioDataFileName, string.Empty, string.Empty );
		string pathToRegionsFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.regionsDataFilename, string.Empty, string.Empty );
		string pathToUnitsFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.unitsDataFileName, string.Empty, string.Empty );
		string pathToNationsFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.nationsDataFileName, string.Empty, string.Empty );
		string pathToLocalFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.localizationScenarioDataFileName, string.Empty, string.Empty );
		string pathToStatsFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.statisticsDataFileName, string.Empty, string.Empty );

		Debugger.Log("Loading "+scenarioBaseDirPath);

		ScenarioModel new_current=null;
		// new_current starts as null, so loadScenarioFile builds a fresh ScenarioModel, and
		// current is replaced only on success.
		if (!loadScenarioFile( pathToScenarioFile, ref new_current ))
		{
			return false;
		}
		current=new_current;
		Debugger.Log("LOAD Scenario File \t\t[ OK ]");
		
		// The existing lists are passed by ref and filled by fromDictionary. A new list is created
		// only when the field is null.
		NationList new_nations=nations;
		if (!loadNationsFile( pathToNationsFile, ref new_nations ))
		{
			return false;
		}
		nations=new_nations;
		Debugger.Log("LOAD Nations File \t\t[ OK ]");
		
		UnitList new_units=units;
		if (!loadUnitsFile( pathToUnitsFile, ref new_units ))
		{
			return false;
		}
		units=new_units;
		Debugger.Log("LOAD Units File \t\t\t[ OK ]");
		
		RegionList new_regions=regions;
		if (!loadRegionsFile( pathToRegionsFile, ref new_regions ))
		{
			return false;
		}
		regions=new_regions;
		Debugger.Log("LOAD Regions File \t\t[ OK ]");

		if (loadStatsFile( pathToStatsFile ))
			Debugger.Log("LOAD Statistics File \t\t[ OK ]");
		else
			Debugger.LogWarning("LOAD Statistics File \t\t[ FAILED ]");

		// A new scenario skips orders, players and the event-information manager, so the existing
		// player list from the constructor or an earlier load stays in use.
		if (!newScenario)
		{
			string pathToPlayersFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.playersDataFileName, string.Empty, string.Empty );
			string pathToOrdersFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.ordersDataFileName, string.Empty, string.Empty );

			OrderList new_orders=orders;
			if (!loadOrdersFile( pathToOrdersFile, ref new_orders ))
			{
				return false;
			}
			orders=new_orders;
			Debugger.Log("LOAD Orders File \t\t[ OK ]");

			PlayerList new_players=players;
			if (!loadPlayersFile( pathToPlayersFile, ref new_players ))
			{
				return false;
			}
			players=new_players;
			Debugger.Log("LOAD Players File \t\t[ OK ]");

			MonoSingleton<TallenorFlashInfoManager>.Instance.load( scenarioBaseDirPath );
			Debugger.Log("LOAD RandomEvents File \t\t[ OK ]");
		}

		Dictionary<string, object> dico_local_tot=null;
		try
		{
			dico_local_tot=ParserUtil.load( pathToLocalFile );
		}
		catch
		{
			Debugger.LogWarning("Can't load file : "+pathToLocalFile);
			// A missing or unparsable localization file still counts as a successful load. Default
			// strings are simply kept.
			return true;
		}

		Debugger.Log("LOAD Locale File \t\t\t[ OK ]");
		// Strings are taken from the sub-dictionary keyed by the current locale's name, and
		// applied to the scenario, nations and regions.
		if (dico_local_tot != null && dico_local_tot.ContainsKey( MonoSingleton<LocalizeManager>.Instance.currentLocale.ToString() ))
		{
			dico_local_tot = dico_local_tot[ MonoSingleton<LocalizeManager>.Instance.currentLocale.ToString() ] as Dictionary<string, object>;
			if (dico_local_tot != null)
			{
				current.stringsFromDictionary( dico_local_tot );

				nations.stringsFromDictionary( dico_local_tot );

				regions.stringsFromDictionary( dico_local_tot );
			}
		}

		return true;
	}

	/// <summary>
	/// Lighter load that reads only the scenario, nations and localization files; regions, units,
	/// orders, players and statistics are not read. Localization problems only log warnings, so
	/// once the first two files succeed the method returns true.
	/// </summary>
	public bool loadBaseScenarioFiles()
	{
		if (scenarioBaseDirPath==string.Empty)
		{
			return false;
		}
		
		string pathToScenarioFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.scenarioDataFileName, string.Empty, string.Empty );
		string pathToLocalFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.localizationScenarioDataFileName, string.Empty, string.Empty );
		string pathToNationsFile=SystemUtil.combinePath( scenarioBaseDirPath, Preferences.nationsDataFileName, string.Empty, string.Empty );

		Debugger.Log("Loading (Quick) " + scenarioBaseDirPath);

		ScenarioModel new_current=null;

		if (!loadScenarioFile(pathToScenarioFile, ref new_current))
		{
			return false;
		}

		current = new_current;

		Debugger.Log("LOAD Scenario File \t\t[ OK ]");

		NationList new_nations=nations;

		if (!loadNationsFile(pathToNationsFile, ref new_nations))
		{
			return false;
		}

		nations = new_nations;

		Debugger.Log("LOAD Nations File \t\t[ OK ]");

		Dictionary<string, object> dico_local_tot=null;

		try
		{
			dico_local_tot=ParserUtil.load( pathToLocalFile );
		}
		catch
		{
			Debugger.LogWarning("Can't load file : "+pathToLocalFile);
		}

		if (dico_local_tot != null)
		{
			Debugger.Log("LOAD Locale File \t\t\t[ OK ]");
			if (dico_local_tot.ContainsKey(MonoSingleton<LocalizeManager>.Instance.currentLocale.ToString()))
			{
				dico_local_tot = dico_local_tot[ MonoSingleton<LocalizeManager>.Instance.currentLocale.ToString() ] as Dictionary<string, object>;
				
				if (dico_local_tot != null)
				{
					current.stringsFromDictionary( dico_local_tot );
					
					nations.stringsFromDictionary( dico_local_tot );
				}
			}
		}
		else
		{
			Debugger.LogWarning("Error loading file : "+pathToLocalFile);
		}

		return true;
	}

	/// <summary>
	/// Any exception from parsing returns false. If the file has a "scenario" key, its
	/// sub-dictionary is used; otherwise the top level is used. A non-empty "name" is required. An
	/// existing model passed in is refilled, and a new one is created only when s is null.
	/// </summary>
	public static bool loadScenarioFile(string pathToSFile, ref ScenarioModel s)
	{
		Dictionary<string, object> dico_file=null;
		
		try
		{
			dico_file = ParserUtil.load( pathToSFile );
		}
		catch
		{
			Debugger.LogWarning("Can't load Scenario file : "+pathToSFile);
			return false;
		}

		if (dico_file != null && dico_file.ContainsKey("scenario"))
			dico_file=dico_file["scenario"] as Dictionary<string, object>;
			
		if (dico_file == null)
			return false;

		string scname=ParserUtil.getStringFromDict(dico_file, "name", string.Empty);
		if (string.IsNullOrEmpty(scname))
			return false;
		
		if (s==null)
			s=new ScenarioModel(scname);
		
		s.fromDictionary( dico_file );
		return true;
	}

	/// <summary>
	/// Unlike the overload above, exceptions from ParserUtil.load are not caught here. Localization
	/// is optional, and a missing language key leaves the strings unchanged and still returns true.
	/// If the language entry is not a dictionary, the method returns false even though s has
	/// already been filled.
	/// </summary>
	public static bool loadScenarioFile(string pathToSFile, string pathToLocaFile, SystemLanguage lang, ref ScenarioModel s)
	{
		Dictionary<string, object> dico_file=ParserUtil.load( pathToSFile );
		
		if (dico_file == null)
		{
			Debugger.LogWarning("Can't load Scenario file : "+pathToSFile);
			return false;
		}

		if (dico_file != null && dico_file.ContainsKey("scenario"))
			dico_file=dico_file["scenario"] as Dictionary<string, object>;

		if (dico_file==null)
			return false;

		string scname=ParserUtil.getStringFromDict(dico_file, "name", string.Empty);
		if (string.IsNullOrEmpty(scname))
			return false;

		if (s==null)
			s=new ScenarioModel(scname);

		s.fromDictionary( dico_file );

		if (!string.IsNullOrEmpty( pathToLocaFile ))
		{
			Dictionary<string, object> dico_local_tot=ParserUtil.load( pathToLocaFile );
			if (dico_local_tot == null)
				Debugger.LogWarning("Can't load file : "+pathToLocaFile);
			
			if (dico_local_tot != null && dico_local_tot.ContainsKey(lang.ToString()))
			{
				dico_local_tot = dico_local_tot[ lang.ToString() ] as Dictionary<string, object>;
				
				if (dico_local_tot==null)
					return false;
				
				s.stringsFromDictionary( dico_local_tot );
			}
		}

		return true;
	}

	/// <summary>
	/// Fills the StatisticsManager singleton in place. Only a null parse result is reported as
	/// false.
	/// </summary>
	public static bool loadStatsFile( string pathToFile )
	{
		Dictionary<string, object> dico_n=ParserUtil.load( pathToFile );
		
		if (dico_n != null)
			MonoSingleton<StatisticsManager>.Instance.fromDictionary( dico_n );
		else
		{
			Debugger.LogWarning("Can't load file : "+pathToFile);
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// This helper and the other list loaders below share one pattern: create the list if the ref
	/// is null, fill it from the parsed dictionary, and return false when the parse gives null.
	/// Exceptions from the parser are not caught in these helpers.
	/// </summary>
	public static bool loadNationsFile(string pathToFile, ref NationList n)
	{
		if (n==null)
			n=new NationList(Preferences.defaultPlayerCount);

		Dictionary<string, object> dico_n=ParserUtil.load( pathToFile );
		
		if (dico_n != null)
			n.fromDictionary( dico_n );
		else
		{
			Debugger.LogWarning("Can't load file : "+pathToFile);
			return false;
		}
		
		return true;
	}

	public static bool loadPlayersFile(string pathToFile, ref PlayerList p)
	{
		if (p==null)
			p=new PlayerList(Preferences.defaultPlayerCount);

		Dictionary<string, object> dico_p=ParserUtil.load( pathToFile );
		
		if (dico_p != null)
			p.fromDictionary( dico_p );
		else
		{
			Debugger.LogWarning("Can't load file : "+pathToFile);
			return false;
		}

		return true;
	}

	public static bool loadUnitsFile(string pathToFile, ref UnitList u)
	{
		if (u==null)
			u=new UnitList();

		Dictionary<string, object> dico_u=ParserUtil.load( pathToFile );
		
		if (dico_u != null)
			u.fromDictionary( dico_u );
		else
		{
			Debugger.LogWarning("Can't load file : "+pathToFile);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Unlike the other list loaders, this one is an instance method.
	/// </summary>
	public bool loadOrdersFile(string pathToFile, ref OrderList o)
	{
		if (o == null)
			o=new OrderList();
		
		Dictionary<string, object> dico_o=ParserUtil.load( pathToFile );
		
		if (dico_o != null)
			o.fromDictionary( dico_o );
		else
		{
			Debugger.LogWarning("Can't load file : "+pathToFile);
			return false;
		}
		
		return true;
	}

	public static bool loadRegionsFile(string pathToFile, ref RegionList r)
	{
		if (r==null)
			r=new RegionList();

		Dictionary<string, object> dico_r=ParserUtil.load( pathToFile );
		
		if (dico_r != null)
			r.fromDictionary( dico_r );
		else
		{
			Debugger.LogWarning("Can't load file : "+pathToFile);
			return false;
		}

		return true;
	}

	/**
	 * Debug log method for the current scenario.
	 */
	public virtual string log(string infos = "")
	{
		// Returns an empty string when no scenario is loaded.
		return (current==null)?string.Empty:current.log( infos );
	}
}
