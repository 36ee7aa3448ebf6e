/*
 * Holds one scenario's settings and progress: name, player count, start year, turn counter,
 * seasons, era start years and an ordered list of map layer names. It also converts between turns
 * and calendar dates. nextSeason advances turns, and turn2Year, turn2Season and yearSeason2Turn
 * derive dates from turnCount, beginYear and seasonBegin, so those three must agree before any
 * date is read. toDictionary saves the scenario together with many global Preferences values and
 * wraps the result under a "scenario" key. fromDictionary reads that inner dictionary directly and
 * writes the loaded tuning values back into Preferences. stringsFromDictionary is a separate pass
 * that takes the wrapped form and refreshes only the description.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScenarioModel
{
	/// <summary>
	/// Starts a fresh scenario at turn 0, in Spring of 1800. Player count, winning score and
	/// version are copied from the current Preferences at construction time. The session clock
	/// starts now, so toDictionary can add this session's elapsed time to playedTime.
	/// </summary>
	public ScenarioModel (string name)
	{
		this.name = name;
		this.description = string.Empty;
		this.introImage = string.Empty;

		// Read from Preferences when the object is built, so the global settings in force at that
		// moment become this scenario's defaults.
		this.nbPlayers = Preferences.nbPlayers;
		this.turnCount = 0;
		this.beginYear = 1800;
		this.winningScore = Preferences.defaultWinningScore;
		this.scenarioVersion = Preferences.gameVersion;

		season = SeasonType.Spring;
		seasonBegin = SeasonType.Spring;

		this.backgroundMap = string.Empty;

		this.beginPlayTime = DateTime.Now;
		this.allowAdvCommand = false;
		this.randomizeEconomy = false;
		this.newScenario = true;
	}

	/// <summary>
	/// Calendar year of turn 0; turn2Year and yearSeason2Turn both measure from it.
	/// </summary>
	public int beginYear {
		get;
		protected set;
	}

	public int nbPlayers {
		get;
		protected set;
	}

	/// <summary>
	/// Seasons played since the start. turn2Season(0) maps to seasonBegin's index, and nextSeason
	/// adds one per season.
	/// </summary>
	public int turnCount {
		get;
		protected set;
	}

	/// <summary>
	/// A negative value marks a deathmatch, which isDeathMatch reports.
	/// </summary>
	public int winningScore {
		get;
		protected set;
	}

	public string name {
		get;
		protected set;
	}

	public string description {
		get;
		protected set;
	}

	public string introImage {
		get;
		protected set;
	}

	public string backgroundMap {
		get;
		protected set;
	}

	public string scenarioVersion {
		get;
		protected set;
	}

	/// <summary>
	/// Time played in earlier sessions, set only by fromDictionary. toDictionary adds the current
	/// session's time, measured from beginPlayTime, when saving.
	/// </summary>
	public TimeSpan playedTime {
		get;
		protected set;
	}

	public DateTime lastDatePlayed {
		get;
		set;
	}

	/// <summary>
	/// Start of the current play session; toDictionary adds DateTime.Now minus this value to
	/// playedTime, so it marks when this session's time began counting.
	/// </summary>
	public DateTime beginPlayTime {
		get;
		set;
	}

	public bool newScenario {
		get;
		set;
	}

	public bool allowAdvCommand {
		get;
		set;
	}
	
	public bool randomizeEconomy {
		get;
		set;
	}

	/// <summary>
	/// Season in play; nextSeason, setSeason, setSeasonBegin (only at turn 0) and fromDictionary
	/// change it.
	/// </summary>
	public SeasonType season {
		get;
		protected set;
	}

	/// <summary>
	/// Season of turn 0; the turn and date conversions offset every turn by its integer index.
	/// </summary>
	public SeasonType seasonBegin {
		get;
		protected set;
	}

	/// <summary>
	/// True in Spring, the season turn2Season gives for a remainder of 0, which is also where
	/// turn2Year's (turn + begin) / 4 steps to the next year.
	/// </summary>
	public bool isNewTurnSeason ()
	{
		return (season == SeasonType.Spring);
	}

	/// <summary>
	/// Inverse of turn2Year and turn2Season: four turns per year, shifted by the seasons' integer
	/// indices. Example with beginYear 1800 and seasonBegin index 1: year 1801, season index 0
	/// gives 1 * 4 + 0 - 1 = 3, and turn2Year(3) = 1800 + 4 / 4 = 1801 agrees. A date before the
	/// start season gives a negative turn.
	/// </summary>
	public int yearSeason2Turn (int year, SeasonType season)
	{
		int begin = LocalTypes.enumType2Int (seasonBegin);
		return (year - beginYear) * 4 + LocalTypes.enumType2Int (season) - begin;
	}

	/// <summary>
	/// Counts whole years from beginYear after offsetting the turn by seasonBegin's index. Example
	/// with begin index 2: turns 0 and 1 give 1800 + 2/4 and 1800 + 3/4, both 1800, while turn 2
	/// gives 1800 + 4/4 = 1801.
	/// </summary>
	public int turn2Year (int turn)
	{
		int begin = LocalTypes.enumType2Int (seasonBegin);
		return (beginYear + (turn + begin)/4);
	}

	/// <summary>
	/// Uses the same offset as turn2Year but keeps only the position within the year: (turn +
	/// begin) % 4 picks the season, with 0 being Spring. Example: begin 3 and turn 2 give 5 % 4 =
	/// 1, which is Summer.
	/// </summary>
	public SeasonType turn2Season (int turn)
	{
		int res = (turn + LocalTypes.enumType2Int (seasonBegin))%4;
		switch (res) {
		case 3:
			return SeasonType.Winter;
		case 2:
			return SeasonType.Autumn;
		case 1:
			return SeasonType.Summer;
		case 0:
			return SeasonType.Spring;
		// In C# a negative turn can leave a negative remainder, and that lands here and reads as
		// Spring. Positive sums always hit one of the four cases above.
		default:
			return SeasonType.Spring;
		}
	}

	/// <summary>
	/// Sets the season directly without touching turnCount, so it can differ from
	/// turn2Season(turnCount) afterwards.
	/// </summary>
	public void setSeason (SeasonType season)
	{
		this.season = season;
	}

	/// <summary>
	/// Changes the start season. Before the first turn it also lifts the current season up to the
	/// new start when the current one has a lower index. Example at turn 0: season Spring with
	/// begin set to Autumn becomes Autumn, but season Winter with begin Summer stays Winter. Later
	/// in the game only seasonBegin changes, which shifts every date that turn2Year and turn2Season
	/// derive.
	/// </summary>
	public void setSeasonBegin (SeasonType season)
	{
		this.seasonBegin = season;
		if(turnCount == 0 && LocalTypes.enumType2Int (this.season) < LocalTypes.enumType2Int (seasonBegin))
		{
			this.season = seasonBegin;
		}
	}

	/// <summary>
	/// A negative score switches isDeathMatch on.
	/// </summary>
	public void setWinningScore (int score)
	{
		winningScore = score;
	}

	/// <summary>
	/// Not stored; recomputed from turnCount through turn2Year on each read.
	/// </summary>
	public int year {
		get {
			return turn2Year (turnCount);
		}
	}
	
	/// <summary>
	/// Moves the season on through the SeasonType extension and counts one turn. year then steps
	/// forward whenever the offset turn crosses a multiple of four.
	/// </summary>
	public void nextSeason ()
	{
		this.season = this.season.shiftSeasonTypeFrom ();
		++turnCount;
	}

	/// <summary>
	/// Era start years mapped to eras. Stays null until setEraYear or fromDictionary fills it, and
	/// each year holds at most one era.
	/// </summary>
	protected Dictionary<uint, ScenarioEraType> pEraYears;

	/// <summary>
	/// Returns the era whose start year is the latest one not after year. Returns None when no era
	/// exists or none starts that early. Every entry is scanned because dictionary order is
	/// unspecified. Example with {1800: A, 1850: B}: 1849 gives A, 1850 gives B, 1799 gives None.
	/// </summary>
	public ScenarioEraType eraForYear (int year)
	{
		if (pEraYears == null)
		{
			return ScenarioEraType.None;
		}

		var eraType = ScenarioEraType.None;
		uint eraYear = 0;
		foreach (var item in pEraYears)
		{
			// Using >= lets an entry keyed at year 0 be picked even though eraYear starts at 0.
			if (item.Key <= (uint)year && item.Key >= eraYear)
			{
				eraType = item.Value;
				eraYear = item.Key;
			}
		}

		return eraType;
	}

	/// <summary>
	/// Reverse lookup by linear scan. A result of 0 means no eras, an era that was never set, or an
	/// era starting at year 0. If one era was set for several years, which year comes back depends
	/// on dictionary enumeration order.
	/// </summary>
	public uint yearForEra (ScenarioEraType era) {
		if (pEraYears == null)
		{
			return 0u;
		}

		foreach (var item in pEraYears)
		{
			if (item.Value == era)
			{
				return item.Key;
			}
		}

		return 0u;
	}

	/// <summary>
	/// Creates the map on first use. Setting an era for a year already present replaces that year's
	/// era, while one era may be stored under several years.
	/// </summary>
	public void setEraYear (ScenarioEraType era, uint year)
	{
		if (pEraYears == null)
		{
			pEraYears = new Dictionary<uint, ScenarioEraType> ();
		}

		pEraYears[year] = era;
	}

	/// <summary>
	/// Depends only on the sign of winningScore; a score of zero is not a deathmatch.
	/// </summary>
	public bool isDeathMatch
	{
		get { return winningScore < 0; }
	}
	
	/// <summary>
	/// Restores the constructor's defaults, also clearing name, and re-reads Preferences at call
	/// time. Era years, map layers, playedTime and lastDatePlayed are left as they are.
	/// </summary>
	public void reset() 
	{
		this.name = string.Empty;
		this.description = string.Empty;
		this.introImage = string.Empty;

		this.nbPlayers = Preferences.nbPlayers;
		this.turnCount = 0;
		this.beginYear = 1800;
		this.scenarioVersion = Preferences.gameVersion;
		this.winningScore = Preferences.defaultWinningScore;

		season = SeasonType.Spring;
		seasonBegin = SeasonType.Spring;

		backgroundMap = string.Empty;
		beginPlayTime = DateTime.Now;
		allowAdvCommand = false;
		randomizeEconomy = false;
		newScenario = true;
	}

	/// <summary>
	/// Map layer names in their stored order. Each add or remove builds a new array, so arrays
	/// returned earlier keep their old contents.
	/// </summary>
	protected string[] pOrderedLayerMap;
	
	/// <summary>
	/// An empty name is ignored. With no list yet, the name is appended as layer 0 whatever index
	/// says. Otherwise the check index &gt; 0 means slot 0 is never replaced here, and indexes at
	/// or past Length are ignored.
	/// </summary>
	public void setMapLayer(int index, string mapLayerName)
	{
		if (mapLayerName == string.Empty)
		{
			return;
		}
		if (pOrderedLayerMap == null)
		{
			addMapLayer(mapLayerName);
		}
		else if (index > 0 && index < pOrderedLayerMap.Length)
		{
			pOrderedLayerMap[index] = mapLayerName;
		}
	}
	
	/// <summary>
	/// Copies the current names into a List, appends, and builds a fresh array, so duplicates are
	/// allowed. An empty name returns the current array unchanged, which may be null.
	/// </summary>
	public string[] addMapLayer(string mapLayerName)
	{
		if (mapLayerName == string.Empty)
		{
			return pOrderedLayerMap;
		}
		// add
		List<string> mapLaterNameList = null;
		if (pOrderedLayerMap == null)
		{
			mapLaterNameList = new List<string>();
		}
		else
		{
			mapLaterNameList = new List<string>(pOrderedLayerMap);
		}
		mapLaterNameList.Add(mapLayerName);
		pOrderedLayerMap = mapLaterNameList.ToArray();
		// return
		return pOrderedLayerMap;
	}
	
	/// <summary>
	/// Removes one slot through a List copy. A missing list, a negative index or an index at or
	/// past Length returns the current array unchanged.
	/// </summary>
	public string[] removeMapLayerAtIndex(int index)
	{
		if (pOrderedLayerMap == null || index < 0)
		{
			return pOrderedLayerMap;
		}
		if (index >= pOrderedLayerMap.Length)
		{
			return pOrderedLayerMap;
		}
		// remove
		List<string> mapLaterNameList = new List<string>(pOrderedLayerMap);
		mapLaterNameList.RemoveAt(index);
		pOrderedLayerMap = mapLaterNameList.ToArray();
		// return
		return pOrderedLayerMap;
	}
	
	/// <summary>
	/// indexForMapLayer gives -1 for a missing or empty name, and removeMapLayerAtIndex treats -1
	/// as a no-op. When names repeat, only the first match is removed.
	/// </summary>
	public string[] removeMapLayer(string mapLayerName)
	{
		return removeMapLayerAtIndex(indexForMapLayer(mapLayerName));
	}
	
	/// <summary>
	/// Returns the first index holding the name. Returns -1 when the name is empty, no list exists
	/// or nothing matches.
	/// </summary>
	public int indexForMapLayer(string mapLayerName)
	{
		if (mapLayerName == string.Empty)
		{
			return -1;
		}
		if (pOrderedLayerMap == null)
		{
			return -1;
		}
		// foundIndex doubles as the loop bound. Starting at Length means not found, and a match
		// lowers it to the match index, which ends the loop at the next check. Example with [a, b,
		// a] searching a: index 0 matches, foundIndex becomes 0, and 1 < 0 stops the loop,
		// returning 0.
		int foundIndex = pOrderedLayerMap.Length;
		for(int index = 0; index < foundIndex; ++index)
		{
			if (pOrderedLayerMap[index].Equals(mapLayerName))
			{
				foundIndex = index;
			}
		}
		// A foundIndex still equal to Length means no entry matched.
		if (foundIndex != pOrderedLayerMap.Length)
		{
			return foundIndex;
		}
		return -1;
	}
	
	/// <summary>
	/// A missing list or an out-of-range index reads as an empty string instead of throwing.
	/// </summary>
	public string mapLayerAtIndex(int index)
	{
		if (pOrderedLayerMap == null || index < 0)
			return string.Empty;
		if (index >= pOrderedLayerMap.Length)
			return string.Empty;
		return pOrderedLayerMap[index];
	}
	
	/// <summary>
	/// Zero until a layer is added or loaded.
	/// </summary>
	public int mapLayerCount
	{
		get
		{
			return (pOrderedLayerMap==null) ? 0 : pOrderedLayerMap.Length;
		}
	}
	
	/// <summary>
	/// Writes the scenario's own fields first, then a snapshot of the current global Preferences,
	/// into one flat dictionary wrapped under "scenario". Keys must match the ones fromDictionary
	/// reads, spelling included, or that value keeps its current setting on load. description is
	/// not written, though both fromDictionary and stringsFromDictionary read it.
	/// </summary>
	public Dictionary<string, object> toDictionary ()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object> ();
		
		// Stored under gameVersion, the same key fromDictionary reads into scenarioVersion.
		dictionary["gameVersion"] = scenarioVersion;
		dictionary["newScenario"] = newScenario;
		dictionary["beginYear"] = beginYear;
		dictionary["turnCount"] = turnCount;
		// Overwritten further down by Preferences.nbPlayers, so the saved value is the global one.
		dictionary["nbPlayers"] = nbPlayers;
		dictionary["winningScore"] = winningScore;
		dictionary["name"] = name;
		dictionary["introImage"] = introImage;
		dictionary["backgroundMap"] = backgroundMap;
		
		// Seasons are saved as integers; fromDictionary turns them back with int2EnumType.
		dictionary["season"] = LocalTypes.seasonType2Int(season);
		dictionary["seasonBegin"] = LocalTypes.seasonType2Int(seasonBegin);
		
		// Saves earlier sessions plus this session so far. Example: a playedTime of 2 hours and a
		// session begun 30 minutes ago saves 02:30:00, the TimeSpan string form that
		// TimeSpan.Parse reads back.
		dictionary["playedTime"] = playedTime.Add(DateTime.Now.Subtract(beginPlayTime)).ToString();
		// Formatted with the current culture and parsed back by DateTime.Parse, which also uses
		// the current culture.
		dictionary["lastDatePlayed"] = lastDatePlayed.ToString ();

		dictionary["allowAdvCommand"] = allowAdvCommand;
		dictionary["randomizeEconomy"] = randomizeEconomy;

		// The array reference itself is stored. Later add or remove calls assign a new array to
		// pOrderedLayerMap and do not alter this one.
		dictionary["mapLayers"] = pOrderedLayerMap;

		// Observations
		dictionary["spyApproxPercentIncomeValueMin"] = Preferences.spyApproxPercentIncomeValueMin;
		// This block and every block below copy from the global Preferences, so each save carries
		// the game-wide tuning in force when it is made.
		dictionary["spyApproxPercentIncomeValueMax"] = Preferences.spyApproxPercentIncomeValueMax;
		dictionary["spyApproxPercentArmyCountMin"] = Preferences.spyApproxPercentArmyCountMin;
		dictionary["spyApproxPercentArmyCountMax"] = Preferences.spyApproxPercentArmyCountMax;
		dictionary["spyFortifiedRegionCost"] = Preferences.spyFortifiedRegionCost;
		dictionary["spyUnfortifiedRegionCost"] = Preferences.spyUnfortifiedRegionCost;
		// Subversion
		dictionary["subversionAmountStep"] = Preferences.subversionAmountStep;
		dictionary["subversionArmyLifePointsRemovedPerStep"] = Preferences.subversionArmyLifePointsRemovedPerStep;
		dictionary["moralRemovedPerRoundLost"] = Preferences.moralRemovedPerRoundLost;
		
		// Global
		dictionary["soundVolume"] = Preferences.soundVolume;
		dictionary["maxSoundVolume"] = Preferences.maxSoundVolume;
		// Replaces the scenario's own nbPlayers written above with the global value.
		dictionary["nbPlayers"] = Preferences.nbPlayers;
		dictionary["playingTurnDuration"] = Preferences.playingTurnDuration;
		dictionary["turnBetweenAutoSave"] = Preferences.turnBetweenAutoSave;
		dictionary["turnBetweenStatSave"] = Preferences.turnBetweenStatSave;
		dictionary["defaultDevise"] = Preferences.defaultDevise;
		
		// Ordre de bataille
		dictionary["armyUnitPerLifePoints"] = Preferences.armyUnitPerLifePoints;
		dictionary["navyUnitPerLifePoints"] = Preferences.navyUnitPerLifePoints;
		dictionary["armyMaxMovements"] = Preferences.armyMaxMovements;
		dictionary["navyMaxMovements"] = Preferences.navyMaxMovements;
		
		// Terrestre
		dictionary["groundRegionsMinArmyAllowedInLifePoints"] = Preferences.groundRegionsMinArmyAllowedInLifePoints;
		dictionary["groundRegionsMinNavyAllowedInLifePoints"] = Preferences.groundRegionsMinNavyAllowedInLifePoints;
		dictionary["groundRegionsMinVehicleAllowedInLifePoints"] = Preferences.groundRegionsMinVehicleAllowedInLifePoints;
		
		// Marine
		dictionary["seaRegionsMinArmyAllowedInLifePoints"] = Preferences.seaRegionsMinArmyAllowedInLifePoints;
		dictionary["seaRegionsMinNavyAllowedInLifePoints"] = Preferences.seaRegionsMinNavyAllowedInLifePoints;
		dictionary["seaRegionsMinVehicleAllowedInLifePoints"] = Preferences.seaRegionsMinVehicleAllowedInLifePoints;
		
		// Terrestre
		dictionary["groundRegionsMaxArmyAllowedInLifePoints"] = Preferences.groundRegionsMaxArmyAllowedInLifePoints;
		dictionary["groundRegionsMaxNavyAllowedInLifePoints"] = Preferences.groundRegionsMaxNavyAllowedInLifePoints;
		dictionary["groundRegionsMaxVehicleAllowedInLifePoints"] = Preferences.groundRegionsMaxVehicleAllowedInLifePoints;
		
		// Marine
		dictionary["seaRegionsMaxArmyAllowedInLifePoints"] = Preferences.seaRegionsMaxArmyAllowedInLifePoints;
		dictionary["seaRegionsMaxNavyAllowedInLifePoints"] = Preferences.seaRegionsMaxNavyAllowedInLifePoints;
		dictionary["seaRegionsMaxVehicleAllowedInLifePoints"] = Preferences.seaRegionsMaxVehicleAllowedInLifePoints;

		// Régions du jeu
		dictionary["regionMaxCity"] = Preferences.regionMaxCity;
		dictionary["regionMaxPort"] = Preferences.regionMaxPort;
		dictionary["regionMaxSupplyCenter"] = Preferences.regionMaxSupplyCenter;
		dictionary["regionMaxFortification"] = Preferences.regionMaxFortification;
		dictionary["regionMaxBurning"] = Preferences.regionMaxBurning;
		dictionary["regionMaxSeaPort"] = Preferences.regionMaxSeaPort;
		dictionary["regionMaxOthers"] = Preferences.regionMaxOthers;
		// The key is spelled exactly as fromDictionary reads it, so the two must change together.
		dictionary["stringHiddenRegionInfomartion"] = Preferences.stringHiddenRegionInformation;

		// Régions du jeu
		dictionary["fortifyAmount"] = Preferences.fortifyAmount;
		dictionary["economicHelpMajorLoanMightEndWarMinRange"] = Preferences.economicHelpMajorLoanMightEndWarMinRange;
		dictionary["economicHelpMajorLoanMightEndWarMaxRange"] = Preferences.economicHelpMajorLoanMightEndWarMaxRange;
		// The key name differs from the Preferences field it holds; fromDictionary maps this key
		// back to economicHelpAILoanEndWar.
		dictionary["economicHelpMajorLoanEndWar"] = Preferences.economicHelpAILoanEndWar;
		dictionary["economicHelpLoanStep"] = Preferences.economicHelpLoanStep;
		dictionary["economicHelpMinorBuildCountLifePointPerStep"] = Preferences.economicHelpMinorBuildCountLifePointPerStep;
		
		dictionary["maxMouvementPerRounds"] = Preferences.maxMouvementPerRounds;
		
		// Saisonnier
		// Economic
		dictionary["economicIncomeValueForRank0Dice"] = Preferences.economicIncomeValueForRank0Dice;
		dictionary["economicIncomeValueForRankADice"] = Preferences.economicIncomeValueForRankADice;
		dictionary["economicIncomeValueForRankBDice"] = Preferences.economicIncomeValueForRankBDice;
		dictionary["economicIncomeValueForRankCDice"] = Preferences.economicIncomeValueForRankCDice;
		dictionary["economicIncomeValueForRankDDice"] = Preferences.economicIncomeValueForRankDDice;
		// Factor
		dictionary["economicIncomeValueForRank0Factor"] = Preferences.economicIncomeValueForRank0Factor;
		dictionary["economicIncomeValueForRankAFactor"] = Preferences.economicIncomeValueForRankAFactor;
		dictionary["economicIncomeValueForRankBFactor"] = Preferences.economicIncomeValueForRankBFactor;
		dictionary["economicIncomeValueForRankCFactor"] = Preferences.economicIncomeValueForRankCFactor;
		dictionary["economicIncomeValueForRankDFactor"] = Preferences.economicIncomeValueForRankDFactor;
		// Base
		dictionary["economicIncomeValueForRank0Base"] = Preferences.economicIncomeValueForRank0Base;
		dictionary["economicIncomeValueForRankABase"] = Preferences.economicIncomeValueForRankABase;
		dictionary["economicIncomeValueForRankBBase"] = Preferences.economicIncomeValueForRankBBase;
		dictionary["economicIncomeValueForRankCBase"] = Preferences.economicIncomeValueForRankCBase;
		dictionary["economicIncomeValueForRankDBase"] = Preferences.economicIncomeValueForRankDBase;
		
		// Military
		dictionary["militaryDefenseValueForRank0Dice"] = Preferences.militaryDefenseValueForRank0Dice;
		dictionary["militaryDefenseValueForRankADice"] = Preferences.militaryDefenseValueForRankADice;
		dictionary["militaryDefenseValueForRankBDice"] = Preferences.militaryDefenseValueForRankBDice;
		dictionary["militaryDefenseValueForRankCDice"] = Preferences.militaryDefenseValueForRankCDice;
		dictionary["militaryDefenseValueForRankDDice"] = Preferences.militaryDefenseValueForRankDDice;
		// Factor
		dictionary["militaryDefenseValueForRank0Factor"] = Preferences.militaryDefenseValueForRank0Factor;
		dictionary["militaryDefenseValueForRankAFactor"] = Preferences.militaryDefenseValueForRankAFactor;
		dictionary["militaryDefenseValueForRankBFactor"] = Preferences.militaryDefenseValueForRankBFactor;
		dictionary["militaryDefenseValueForRankCFactor"] = Preferences.militaryDefenseValueForRankCFactor;
		dictionary["militaryDefenseValueForRankDFactor"] = Preferences.militaryDefenseValueForRankDFactor;
		// Base
		dictionary["militaryDefenseValueForRank0Base"] = Preferences.militaryDefenseValueForRank0Base;
		dictionary["militaryDefenseValueForRankABase"] = Preferences.militaryDefenseValueForRankABase;
		dictionary["militaryDefenseValueForRankBBase"] = Preferences.militaryDefenseValueForRankBBase;
		dictionary["militaryDefenseValueForRankCBase"] = Preferences.militaryDefenseValueForRankCBase;
		dictionary["militaryDefenseValueForRankDBase"] = Preferences.militaryDefenseValueForRankDBase;
		
		// Mouvements
		dictionary["zoomMouseSensibility"] = Preferences.zoomMouseSensibility;
		// Stored as a hex string through ConvertUtil; fromDictionary converts it back with
		// HexToColor.
		dictionary["seaRegionColor"] = ConvertUtil.ColorToHex(Preferences.seaRegionColor);
		dictionary["inverseMapZoom"] = Preferences.inverseMapZoom;

		// Frontieres en mer
		dictionary["seaFrontierEnabled"] = Preferences.seaFrontierEnabled;
		
		// Ordre de bataille
		dictionary["pvAmountWinBattle"] = Preferences.pvAmountWinBattle;
		dictionary["pvAmountLoseBattle"] = Preferences.pvAmountLoseBattle;
		dictionary["pvValueMin"] = Preferences.pvValueMin;
		dictionary["pvValueMax"] = Preferences.pvValueMax;

		// Saved as the enum's name; fromDictionary parses it back with str2DiceType.
		dictionary["diceTypeForCombat"] = Preferences.diceTypeForCombat.ToString();

		// AI
		dictionary["aiProvisionCenterGarrisonMultiplier"] = Preferences.aiProvisionCenterGarrisonMultiplier;
		dictionary["aiPresenceCountSameTheater"] = Preferences.aiPresenceCountSameTheater;
		dictionary["aiPresenceCountPredilectionTheaterPeace"] = Preferences.aiPresenceCountPredilectionTheaterPeace;
		dictionary["aiPresenceCountPredilectionTheaterWar"] = Preferences.aiPresenceCountPredilectionTheaterWar;
		dictionary["aiPresenceCountAboveAvgGarrison"] = Preferences.aiPresenceCountAboveAvgGarrison;
		dictionary["aiGarrisonSpyThreshold"] = Preferences.aiGarrisonSpyThreshold;
		dictionary["aiFortifiedDefBasedAttackMultiplier"] = Preferences.aiFortifiedDefBasedAttackMultiplier;
		dictionary["aiDefBasedAttackMultiplier"] = Preferences.aiDefBasedAttackMultiplier;
		
		// All three keys were already written above from the same Preferences values, so these
		// lines leave the output unchanged.
		dictionary["maxMouvementPerRounds"] = Preferences.maxMouvementPerRounds;
		dictionary["pvAmountWinBattle"] = Preferences.pvAmountWinBattle;
		dictionary["pvAmountLoseBattle"] = Preferences.pvAmountLoseBattle;
		
		// MODIF
		dictionary["defenseModifierPlain"] = Preferences.defenseModifierPlain;
		dictionary["defenseModifierForest"] = Preferences.defenseModifierForest;
		dictionary["defenseModifierMountain"] = Preferences.defenseModifierMountain;
		dictionary["defenseModifierDesert"] = Preferences.defenseModifierDesert;
		dictionary["defenseModifierJungle"] = Preferences.defenseModifierJungle;
		dictionary["fortifiedShotsMultiplier"] = Preferences.fortifiedShotsMultiplier;
		dictionary["supplyCenterShotsMultiplier"] = Preferences.supplyCenterShotsMultiplier;

		// Years
		if (pEraYears != null)
		{
			// Era years are stored with string keys and enum names. The whole entry is omitted
			// when no era was ever set, and fromDictionary then keeps the model's existing eras.
			var erasYearsDico = new Dictionary<string, object>(pEraYears.Count);
			foreach (var item in pEraYears)
			{
				erasYearsDico[item.Key.ToString()] = item.Value.ToString();
			}
			dictionary["eraYears"] = erasYearsDico;
		}

		// Wrapped under "scenario", the shape stringsFromDictionary expects; fromDictionary
		// instead takes the inner dictionary.
		Dictionary<string, object> data = new Dictionary<string, object>();
		data["scenario"] = dictionary;
		
		return data;
	}

	/// <summary>
	/// Loads scenario fields and then global Preferences from a flat dictionary, meaning the value
	/// under "scenario" in toDictionary's output. Each ParserUtil call gets the current value as
	/// its default, so a missing key keeps what is already set. Returns false only for a null
	/// dictionary. A malformed date or time string makes Parse throw before the end.
	/// </summary>
	public bool fromDictionary (Dictionary<string, object> parser)
	{
		if (parser == null)
			return false;
		
		// turnCount has to be loaded before setSeasonBegin further down, which adjusts the season
		// only when turnCount is 0.
		this.beginYear = ParserUtil.getInt32FromDict (parser, "beginYear", beginYear);
		this.turnCount = ParserUtil.getInt32FromDict (parser, "turnCount", turnCount);
		// nbPlayers and winningScore go into this model here, and the same keys are read again
		// into Preferences further down.
		this.nbPlayers = ParserUtil.getInt32FromDict (parser, "nbPlayers", nbPlayers);
		this.winningScore = ParserUtil.getInt32FromDict (parser, "winningScore", winningScore);

		// Missing entries fall back to now and to zero played time, already in string form so
		// Parse accepts them.
		this.lastDatePlayed = DateTime.Parse (ParserUtil.getStringFromDict (parser, "lastDatePlayed", System.DateTime.Now.ToString ()));
		this.playedTime = TimeSpan.Parse (ParserUtil.getStringFromDict (parser, "playedTime", TimeSpan.Zero.ToString ()));

		this.name = ParserUtil.getStringFromDict (parser, "name", name);
		this.description = ParserUtil.getStringFromDict (parser, "description", description);
		this.backgroundMap = ParserUtil.getStringFromDict (parser, "backgroundMap", backgroundMap);
		this.introImage = ParserUtil.getStringFromDict (parser, "introImage", introImage);
		this.scenarioVersion = ParserUtil.getStringFromDict (parser, "gameVersion", scenarioVersion);
		this.allowAdvCommand = ParserUtil.getBooleanFromDict (parser, "allowAdvCommand", allowAdvCommand);
		this.randomizeEconomy = ParserUtil.getBooleanFromDict (parser, "randomizeEconomy", randomizeEconomy);
		

		// A save without mapLayers gets the three default layer names from Preferences.
		pOrderedLayerMap = ParserUtil.getStringArrayFromDict (parser, "mapLayers", null);
		if (pOrderedLayerMap == null)
		{
		List<string> mapLayerNameList = new List<string>(3);
		mapLayerNameList.Add(Preferences.mapLayer0Name);
		mapLayerNameList.Add(Preferences.mapLayer1Name);
		mapLayerNameList.Add(Preferences.mapLayer2Name);
		pOrderedLayerMap = mapLayerNameList.ToArray();
		}

		// Years
		if (parser.ContainsKey("eraYears"))
		{
			// Existing eras are replaced only when the key is present. Each entry is parsed on its
			// own, and any entry whose parsing throws is skipped while the rest still load.
			var eraYearsDico = parser["eraYears"] as Dictionary<string, object>;

			pEraYears = new Dictionary<uint, ScenarioEraType>(eraYearsDico.Count);
			foreach (var item in eraYearsDico)
			{
				try
				{
					pEraYears[uint.Parse(item.Key)] = LocalTypes.str2ScenarioEraType(item.Value.ToString());
				}
				catch {}
			}
		}

		// season is set first so setSeasonBegin compares against the loaded value. At turn 0, a
		// loaded season with a lower index than the loaded start is lifted to the start.
		season = LocalTypes.int2EnumType<SeasonType>(ParserUtil.getInt32FromDict(parser, "season", LocalTypes.enumType2Int(season))); 
		setSeasonBegin(LocalTypes.int2EnumType<SeasonType>(ParserUtil.getInt32FromDict(parser, "seasonBegin", LocalTypes.enumType2Int(seasonBegin)))); 

		// Observations
		Preferences.spyApproxPercentIncomeValueMin = ParserUtil.getInt32FromDict(parser, "spyApproxPercentIncomeValueMin", Preferences.spyApproxPercentIncomeValueMin);
		Preferences.spyApproxPercentIncomeValueMax = ParserUtil.getInt32FromDict(parser, "spyApproxPercentIncomeValueMax", Preferences.spyApproxPercentIncomeValueMax);
		// Keeps the income range ordered by lowering min to max when min is larger; for example 40
		// and 30 become 30 and 30.
		if (Preferences.spyApproxPercentIncomeValueMin > Preferences.spyApproxPercentIncomeValueMax)
		{
			Preferences.spyApproxPercentIncomeValueMin = Preferences.spyApproxPercentIncomeValueMax;
		}
		Preferences.spyApproxPercentArmyCountMin = ParserUtil.getInt32FromDict(parser, "spyApproxPercentArmyCountMin", Preferences.spyApproxPercentArmyCountMin);
		Preferences.spyApproxPercentArmyCountMax = ParserUtil.getInt32FromDict(parser, "spyApproxPercentArmyCountMax", Preferences.spyApproxPercentArmyCountMax);
		// Same ordering rule for the army count percentages.
		if (Preferences.spyApproxPercentArmyCountMin > Preferences.spyApproxPercentArmyCountMax)
		{
			Preferences.spyApproxPercentArmyCountMin = Preferences.spyApproxPercentArmyCountMax;
		}
		Preferences.spyFortifiedRegionCost = ParserUtil.getUInt32FromDict (parser, "spyFortifiedRegionCost", Preferences.spyFortifiedRegionCost);
		Preferences.spyUnfortifiedRegionCost = ParserUtil.getUInt32FromDict (parser, "spyUnfortifiedRegionCost", Preferences.spyUnfortifiedRegionCost);
		// Subversion
		Preferences.subversionAmountStep = ParserUtil.getUInt32FromDict (parser, "subversionAmountStep", Preferences.subversionAmountStep);
		Preferences.subversionArmyLifePointsRemovedPerStep = ParserUtil.getUInt32FromDict (parser, "subversionArmyLifePointsRemovedPerStep", Preferences.subversionArmyLifePointsRemovedPerStep);

		// Global
		Preferences.soundVolume = ParserUtil.getInt32FromDict(parser, "soundVolume", Preferences.soundVolume);
		Preferences.maxSoundVolume = ParserUtil.getInt32FromDict(parser, "maxSoundVolume", Preferences.maxSoundVolume);
		// The global player count and default winning score also take the loaded values, and the
		// constructor and reset read these for later scenarios.
		Preferences.nbPlayers = ParserUtil.getInt32FromDict(parser, "nbPlayers", Preferences.nbPlayers);
		Preferences.defaultWinningScore = ParserUtil.getInt32FromDict (parser, "winningScore", Preferences.defaultWinningScore);
		Preferences.playingTurnDuration = ParserUtil.getInt32FromDict(parser, "playingTurnDuration", Preferences.playingTurnDuration);
		Preferences.turnBetweenAutoSave = ParserUtil.getInt32FromDict(parser, "turnBetweenAutoSave", Preferences.turnBetweenAutoSave);
		Preferences.turnBetweenStatSave = ParserUtil.getInt32FromDict(parser, "turnBetweenStatSave", Preferences.turnBetweenStatSave);
		Preferences.inverseMapZoom = ParserUtil.getBooleanFromDict(parser, "inverseMapZoom", Preferences.inverseMapZoom);
		Preferences.defaultDevise = ParserUtil.getStringFromDict(parser, "defaultDevise", Preferences.defaultDevise);

		// Ordre de bataille
		Preferences.armyUnitPerLifePoints = ParserUtil.getUInt32FromDict(parser, "armyUnitPerLifePoints", Preferences.armyUnitPerLifePoints);
		Preferences.navyUnitPerLifePoints = ParserUtil.getUInt32FromDict(parser, "navyUnitPerLifePoints", Preferences.navyUnitPerLifePoints);
		Preferences.armyMaxMovements = ParserUtil.getUInt32FromDict (parser, "armyMaxMovements", Preferences.armyMaxMovements);
		Preferences.navyMaxMovements = ParserUtil.getUInt32FromDict (parser, "navyMaxMovements", Preferences.navyMaxMovements);
		
		Preferences.moralRemovedPerRoundLost = ParserUtil.getUInt32FromDict (parser, "moralRemovedPerRoundLost", Preferences.moralRemovedPerRoundLost);
		
		// Terrestre
		Preferences.groundRegionsMinArmyAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "groundRegionsMinArmyAllowedInLifePoints", Preferences.groundRegionsMinArmyAllowedInLifePoints);
		Preferences.groundRegionsMinNavyAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "groundRegionsMinNavyAllowedInLifePoints", Preferences.groundRegionsMinNavyAllowedInLifePoints);
		Preferences.groundRegionsMinVehicleAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "groundRegionsMinVehicleAllowedInLifePoints", Preferences.groundRegionsMinVehicleAllowedInLifePoints);
		
		// Marine
		Preferences.seaRegionsMinArmyAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "seaRegionsMinArmyAllowedInLifePoints", Preferences.seaRegionsMinArmyAllowedInLifePoints);
		Preferences.seaRegionsMinNavyAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "seaRegionsMinNavyAllowedInLifePoints", Preferences.seaRegionsMinNavyAllowedInLifePoints);
		Preferences.seaRegionsMinVehicleAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "seaRegionsMinVehicleAllowedInLifePoints", Preferences.seaRegionsMinVehicleAllowedInLifePoints);
		
		// Terrestre
		Preferences.groundRegionsMaxArmyAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "groundRegionsMaxArmyAllowedInLifePoints", Preferences.groundRegionsMaxArmyAllowedInLifePoints);
		Preferences.groundRegionsMaxNavyAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "groundRegionsMaxNavyAllowedInLifePoints", Preferences.groundRegionsMaxNavyAllowedInLifePoints);
		Preferences.groundRegionsMaxVehicleAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "groundRegionsMaxVehicleAllowedInLifePoints", Preferences.groundRegionsMaxVehicleAllowedInLifePoints);
		
		// Marine
		Preferences.seaRegionsMaxArmyAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "seaRegionsMaxArmyAllowedInLifePoints", Preferences.seaRegionsMaxArmyAllowedInLifePoints);
		Preferences.seaRegionsMaxNavyAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "seaRegionsMaxNavyAllowedInLifePoints", Preferences.seaRegionsMaxNavyAllowedInLifePoints);
		Preferences.seaRegionsMaxVehicleAllowedInLifePoints = ParserUtil.getUInt32FromDict(parser, "seaRegionsMaxVehicleAllowedInLifePoints", Preferences.seaRegionsMaxVehicleAllowedInLifePoints);

		// Régions du jeu
		Preferences.regionMaxCity = ParserUtil.getUInt32FromDict(parser, "regionMaxCity", Preferences.regionMaxCity);
		Preferences.regionMaxPort = ParserUtil.getUInt32FromDict(parser, "regionMaxPort", Preferences.regionMaxPort);
		Preferences.regionMaxSupplyCenter = ParserUtil.getUInt32FromDict(parser, "regionMaxSupplyCenter", Preferences.regionMaxSupplyCenter);
		Preferences.regionMaxFortification = ParserUtil.getUInt32FromDict(parser, "regionMaxFortification", Preferences.regionMaxFortification);
		Preferences.regionMaxBurning = ParserUtil.getUInt32FromDict(parser, "regionMaxBurning", Preferences.regionMaxBurning);
		Preferences.regionMaxSeaPort = ParserUtil.getUInt32FromDict(parser, "regionMaxSeaPort", Preferences.regionMaxSeaPort);
		Preferences.regionMaxOthers = ParserUtil.getUInt32FromDict(parser, "regionMaxOthers", Preferences.regionMaxOthers);
		Preferences.stringHiddenRegionInformation = ParserUtil.getStringFromDict(parser, "stringHiddenRegionInfomartion", Preferences.stringHiddenRegionInformation);

		// Régions du jeu
		Preferences.fortifyAmount = ParserUtil.getUInt32FromDict(parser, "fortifyAmount", Preferences.fortifyAmount);
		Preferences.economicHelpMajorLoanMightEndWarMinRange = ParserUtil.getUInt64FromDict(parser, "economicHelpMajorLoanMightEndWarMinRange", Preferences.economicHelpMajorLoanMightEndWarMinRange);
		Preferences.economicHelpMajorLoanMightEndWarMaxRange = ParserUtil.getUInt64FromDict(parser, "economicHelpMajorLoanMightEndWarMaxRange", Preferences.economicHelpMajorLoanMightEndWarMaxRange);
		Preferences.economicHelpAILoanEndWar = ParserUtil.getUInt32FromDict(parser, "economicHelpMajorLoanEndWar", Preferences.economicHelpAILoanEndWar);
		Preferences.economicHelpLoanStep = ParserUtil.getUInt32FromDict (parser, "economicHelpLoanStep", Preferences.economicHelpLoanStep);
		Preferences.economicHelpMinorBuildCountLifePointPerStep = ParserUtil.getUInt32FromDict(parser, "economicHelpMinorBuildCountLifePointPerStep", Preferences.economicHelpMinorBuildCountLifePointPerStep);
		
		// Clamps the loan range like the spy ranges, so min never ends above max.
		if (Preferences.economicHelpMajorLoanMightEndWarMinRange > Preferences.economicHelpMajorLoanMightEndWarMaxRange)
		{
			Preferences.economicHelpMajorLoanMightEndWarMinRange = Preferences.economicHelpMajorLoanMightEndWarMaxRange;
		}
		
		// Read as the enum's name and converted with str2DiceType, which reverses the ToString
		// used on save.
		Preferences.diceTypeForCombat = LocalTypes.str2DiceType(ParserUtil.getStringFromDict(parser, "diceTypeForCombat", Preferences.diceTypeForCombat.ToString()));

		Preferences.maxMouvementPerRounds = ParserUtil.getInt32FromDict(parser, "maxMouvementPerRounds", Preferences.maxMouvementPerRounds);
		Preferences.pvAmountWinBattle = ParserUtil.getInt32FromDict(parser, "pvAmountWinBattle", Preferences.pvAmountWinBattle);
		Preferences.pvAmountLoseBattle = ParserUtil.getInt32FromDict(parser, "pvAmountLoseBattle", Preferences.pvAmountLoseBattle);

		// Ordre de bataille
		Preferences.pvValueMax = ParserUtil.getUInt32FromDict (parser, "pvValueMax", Preferences.pvValueMax);
		Preferences.pvValueMin = ParserUtil.getUInt32FromDict (parser, "pvValueMin", Preferences.pvValueMin);
		
		
		// Saisonnier
		// Economic
		Preferences.economicIncomeValueForRank0Dice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "economicIncomeValueForRank0Dice", LocalTypes.diceType2Int(Preferences.economicIncomeValueForRank0Dice)));
		Preferences.economicIncomeValueForRankADice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "economicIncomeValueForRankADice", LocalTypes.diceType2Int(Preferences.economicIncomeValueForRankADice)));
		Preferences.economicIncomeValueForRankBDice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "economicIncomeValueForRankBDice", LocalTypes.diceType2Int(Preferences.economicIncomeValueForRankBDice)));
		Preferences.economicIncomeValueForRankCDice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "economicIncomeValueForRankCDice", LocalTypes.diceType2Int(Preferences.economicIncomeValueForRankCDice)));
		Preferences.economicIncomeValueForRankDDice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "economicIncomeValueForRankDDice", LocalTypes.diceType2Int(Preferences.economicIncomeValueForRankDDice)));
		// Factor
		Preferences.economicIncomeValueForRank0Factor = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRank0Factor", Preferences.economicIncomeValueForRank0Factor);
		Preferences.economicIncomeValueForRankAFactor = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRankAFactor", Preferences.economicIncomeValueForRankAFactor);
		Preferences.economicIncomeValueForRankBFactor = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRankBFactor", Preferences.economicIncomeValueForRankBFactor);
		Preferences.economicIncomeValueForRankCFactor = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRankCFactor", Preferences.economicIncomeValueForRankCFactor);
		Preferences.economicIncomeValueForRankDFactor = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRankDFactor", Preferences.economicIncomeValueForRankDFactor);
		// Base
		Preferences.economicIncomeValueForRank0Base = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRank0Base", Preferences.economicIncomeValueForRank0Base);
		Preferences.economicIncomeValueForRankABase = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRankABase", Preferences.economicIncomeValueForRankABase);
		Preferences.economicIncomeValueForRankBBase = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRankBBase", Preferences.economicIncomeValueForRankBBase);
		Preferences.economicIncomeValueForRankCBase = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRankCBase", Preferences.economicIncomeValueForRankCBase);
		Preferences.economicIncomeValueForRankDBase = ParserUtil.getUInt32FromDict(parser, "economicIncomeValueForRankDBase", Preferences.economicIncomeValueForRankDBase);
		
		// Military
		Preferences.militaryDefenseValueForRank0Dice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "militaryDefenseValueForRank0Dice", LocalTypes.diceType2Int(Preferences.militaryDefenseValueForRank0Dice)));
		Preferences.militaryDefenseValueForRankADice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "militaryDefenseValueForRankADice", LocalTypes.diceType2Int(Preferences.militaryDefenseValueForRankADice)));
		Preferences.militaryDefenseValueForRankBDice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "militaryDefenseValueForRankBDice", LocalTypes.diceType2Int(Preferences.militaryDefenseValueForRankBDice)));
		Preferences.militaryDefenseValueForRankCDice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "militaryDefenseValueForRankCDice", LocalTypes.diceType2Int(Preferences.militaryDefenseValueForRankCDice)));
		Preferences.militaryDefenseValueForRankDDice = LocalTypes.int2DiceType (ParserUtil.getInt32FromDict(parser, "militaryDefenseValueForRankDDice", LocalTypes.diceType2Int(Preferences.militaryDefenseValueForRankDDice)));
		// Factor
		Preferences.militaryDefenseValueForRank0Factor = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRank0Factor", Preferences.militaryDefenseValueForRank0Factor);
		Preferences.militaryDefenseValueForRankAFactor = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRankAFactor", Preferences.militaryDefenseValueForRankAFactor);
		Preferences.militaryDefenseValueForRankBFactor = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRankBFactor", Preferences.militaryDefenseValueForRankBFactor);
		Preferences.militaryDefenseValueForRankCFactor = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRankCFactor", Preferences.militaryDefenseValueForRankCFactor);
		Preferences.militaryDefenseValueForRankDFactor = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRankDFactor", Preferences.militaryDefenseValueForRankDFactor);
		// Base
		Preferences.militaryDefenseValueForRank0Base = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRank0Base", Preferences.militaryDefenseValueForRank0Base);
		Preferences.militaryDefenseValueForRankABase = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRankABase", Preferences.militaryDefenseValueForRankABase);
		Preferences.militaryDefenseValueForRankBBase = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRankBBase", Preferences.militaryDefenseValueForRankBBase);
		Preferences.militaryDefenseValueForRankCBase = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRankCBase", Preferences.militaryDefenseValueForRankCBase);
		Preferences.militaryDefenseValueForRankDBase = ParserUtil.getUInt32FromDict(parser, "militaryDefenseValueForRankDBase", Preferences.militaryDefenseValueForRankDBase);
		
		// Mouvements
		Preferences.zoomMouseSensibility = ParserUtil.getUInt32FromDict(parser, "zoomMouseSensibility", Preferences.zoomMouseSensibility);
		// toDictionary writes no key of this name, so a save it produced leaves the current value
		// in place.
		Preferences.zoomKeySensibility = ParserUtil.getFloatFromDict(parser, "zoomKeySensibility", Preferences.zoomKeySensibility);
		// The colour round-trips through a hex string, with the current colour as the default.
		Preferences.seaRegionColor = ConvertUtil.HexToColor(ParserUtil.getStringFromDict(parser, "seaRegionColor", ConvertUtil.ColorToHex(Preferences.seaRegionColor)));
		
		
		// Frontieres en mer
		Preferences.seaFrontierEnabled = ParserUtil.getBooleanFromDict(parser, "seaFrontierEnabled", Preferences.seaFrontierEnabled);      
		
		// AI
		Preferences.aiProvisionCenterGarrisonMultiplier = ParserUtil.getUInt32FromDict(parser, "aiProvisionCenterGarrisonMultiplier", Preferences.aiProvisionCenterGarrisonMultiplier);
		Preferences.aiGarrisonSpyThreshold = ParserUtil.getUInt32FromDict(parser, "aiGarrisonSpyThreshold", Preferences.aiGarrisonSpyThreshold);
		Preferences.aiGarrisonSpyThreshold = ParserUtil.getUInt32FromDict(parser, "aiGarrisonSpyThreshold", Preferences.aiGarrisonSpyThreshold);
		Preferences.aiPresenceCountSameTheater = ParserUtil.getInt32FromDict(parser, "aiPresenceCountSameTheater", Preferences.aiPresenceCountSameTheater);
		Preferences.aiPresenceCountPredilectionTheaterPeace = ParserUtil.getInt32FromDict(parser, "aiPresenceCountPredilectionTheaterPeace", Preferences.aiPresenceCountPredilectionTheaterPeace);
		Preferences.aiPresenceCountPredilectionTheaterWar = ParserUtil.getInt32FromDict(parser, "aiPresenceCountPredilectionTheaterWar", Preferences.aiPresenceCountPredilectionTheaterWar);
		Preferences.aiPresenceCountAboveAvgGarrison = ParserUtil.getInt32FromDict(parser, "aiPresenceCountAboveAvgGarrison", Preferences.aiPresenceCountAboveAvgGarrison);

		Preferences.aiDefBasedAttackMultiplier = ParserUtil.getUInt32FromDict(parser, "aiDefBasedAttackMultiplier", Preferences.aiDefBasedAttackMultiplier);
		Preferences.aiFortifiedDefBasedAttackMultiplier = ParserUtil.getUInt32FromDict(parser, "aiFortifiedDefBasedAttackMultiplier", Preferences.aiFortifiedDefBasedAttackMultiplier);

		Preferences.maxMouvementPerRounds = ParserUtil.getInt32FromDict(parser, "maxMouvementPerRounds", Preferences.maxMouvementPerRounds);
		Preferences.pvAmountWinBattle = ParserUtil.getInt32FromDict(parser, "pvAmountWinBattle", Preferences.pvAmountWinBattle);
		Preferences.pvAmountLoseBattle = ParserUtil.getInt32FromDict(parser, "pvAmountLoseBattle", Preferences.pvAmountLoseBattle);
		
		// MODIF
		Preferences.defenseModifierPlain = ParserUtil.getInt32FromDict(parser, "defenseModifierPlain", Preferences.defenseModifierPlain);
		Preferences.defenseModifierForest = ParserUtil.getInt32FromDict(parser, "defenseModifierForest", Preferences.defenseModifierForest);
		Preferences.defenseModifierMountain = ParserUtil.getInt32FromDict(parser, "defenseModifierMountain", Preferences.defenseModifierMountain);
		Preferences.defenseModifierDesert = ParserUtil.getInt32FromDict(parser, "defenseModifierDesert", Preferences.defenseModifierDesert);
		Preferences.defenseModifierJungle = ParserUtil.getInt32FromDict(parser, "defenseModifierJungle", Preferences.defenseModifierJungle);
		Preferences.fortifiedShotsMultiplier = ParserUtil.getUInt32FromDict(parser, "fortifiedShotsMultiplier", Preferences.fortifiedShotsMultiplier);
		Preferences.supplyCenterShotsMultiplier = ParserUtil.getUInt32FromDict(parser, "supplyCenterShotsMultiplier", Preferences.supplyCenterShotsMultiplier);
		
		// Reached for any non-null input; missing keys are not reported.
		return true;
	}

	/// <summary>
	/// Refreshes only the description from the wrapped form, whose "scenario" entry holds the
	/// fields. Returns false when the input is null, lacks "scenario", or that entry is not a
	/// Dictionary&lt;string, object&gt;.
	/// </summary>
	public bool stringsFromDictionary (Dictionary<string, object> parser)
	{
		if (parser == null)
			return false;
		
		if (!parser.ContainsKey ("scenario"))
			return false;
		else
			parser = parser ["scenario"] as Dictionary<string, object>;
		
		if (parser == null)
			return false;
		
		this.description = ParserUtil.getStringFromDict (parser, "description", description);
		
		return true;
	}

	/// <summary>
	/// One-line summary for logging, prefixed by infos; year is derived from turnCount at call
	/// time.
	/// </summary>
	public virtual string log(string infos = "")
	{
		System.Text.StringBuilder buffer = new System.Text.StringBuilder();
		buffer.Append(infos + "[Scenario] "
		              + "Name : " + name
		              + " " + "Description : " + description
		              + " " + "NbPlayers : " + nbPlayers
		              + " " + "Year : " + year
		              + " " + "Season : " + season.ToString()
		              + " " + "Background Map : " + backgroundMap);
		return buffer.ToString();
	}
}
