/*
 * Keeps an array of flash infos for each player, draws new random events each turn, and saves or
 * loads them. updateFlashInfos is the per-turn path for the current player. It ends and drops
 * expired infos, asks every random event allowed in the current season to draw, keeps one
 * successful drawer at random, and then executes each info that is still new. Stored arrays are
 * never edited in place; every add, remove, clear or update stores a new array. On load, each info
 * is rebuilt as its own subclass through flashInfoForType, after reset has cleared the previous
 * contents.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main manager for the flash info component. 
/// </summary>
public class TallenorFlashInfoManager : MonoSingleton<TallenorFlashInfoManager>
{
    #region ================== Variables
    
    /// <summary>
    /// Null until the first add, update or reset. Maps each player to an array that is replaced
    /// wholesale on every change.
    /// </summary>
    protected Dictionary<PlayerId, TallenorFlashInfo[]> pFlashInfos;

    #endregion
    
    #region ================== Functions

    public TallenorFlashInfo flashInfosAtIndex(PlayerId playerId, int index)
    {
        // Returns null for an unknown player or a negative index.
        if ( pFlashInfos == null || index < 0 || !pFlashInfos.ContainsKey(playerId) ) { return null; }
        TallenorFlashInfo[] infos = this.pFlashInfos[playerId];
        // An out-of-range index also gives null: with 3 infos, index 3 fails because 3 > 2.
        if ( infos == null || infos.Length == 0 || index > (infos.Length - 1) ) { return null; }
		return infos[index];
	}

    public int flashInfosCount(PlayerId playerId)
    {
        if ( pFlashInfos == null || !pFlashInfos.ContainsKey(playerId) ) { return 0; }
        TallenorFlashInfo[] infos = this.pFlashInfos[playerId];
        if ( infos == null ) { return 0; }
        return infos.Length;
    }

    /// <summary>
    /// Null infos are ignored, and duplicates are not checked. The old array is copied into a list,
    /// extended and stored as a new array, so an array obtained earlier does not see the addition.
    /// </summary>
    public void addFlashInfo(PlayerId playerId, TallenorFlashInfo flashInfo)
    {
        if ( flashInfo == null ) { return; }
        List<TallenorFlashInfo> listInfo = null;
        if ( this.pFlashInfos == null ) { this.pFlashInfos = new Dictionary<PlayerId, TallenorFlashInfo[]>(); }
        if ( !this.pFlashInfos.ContainsKey(playerId) )
        {
            listInfo = new List<TallenorFlashInfo>();
        }
        else
        {
            listInfo = new List<TallenorFlashInfo>(this.pFlashInfos[playerId]);
        }
        listInfo.Add(flashInfo);
        this.pFlashInfos[playerId] = listInfo.ToArray();
    }

    /// <summary>
    /// Removes only the first entry equal to flashInfo, and does nothing for an unknown player.
    /// </summary>
    protected void removeFlashInfo(PlayerId playerId, TallenorFlashInfo flashInfo)
    {
        if ( flashInfo == null || this.pFlashInfos == null || !this.pFlashInfos.ContainsKey(playerId) ) { return; }
        List<TallenorFlashInfo> listInfo = new List<TallenorFlashInfo>(this.pFlashInfos[playerId]);
        listInfo.Remove(flashInfo);
        this.pFlashInfos[playerId] = listInfo.ToArray();
    }

    /// <summary>
    /// Drops every player's infos.
    /// </summary>
    public void reset() {
        this.pFlashInfos = new Dictionary<PlayerId, TallenorFlashInfo[]>();
    }

    /// <summary>
    /// Keeps the player key with an empty array, so infosEventsForPlayer then returns an empty
    /// array rather than null.
    /// </summary>
    public void clear(PlayerId playerId) {
        if ( this.pFlashInfos == null || !this.pFlashInfos.ContainsKey(playerId) ) { return; }
        this.pFlashInfos[playerId] = new List<TallenorFlashInfo>().ToArray();
    }

    public TallenorFlashInfo pickRandomFlashInfo()
    {
        TallenorFlashInfo[] events = TallenorFlashInfoManager.listEvents();
        if ( events == null ) { return null; }
        // The index is drawn between 0 and Length - 1 over all random events plus the three fixed
        // flash infos from listEvents.
        int index = SystemUtil.randomRange(0, events.Length - 1);
        return events[index];
    }

    /// <summary>
    /// Builds fresh event instances and keeps those whose seasons include forSeason; the list is
    /// created on the first match.
    /// </summary>
    public static TallenorFlashInfo[] updateRandomEventList(SeasonType forSeason)
    {
        TallenorFlashInfo[] lst = TallenorFlashInfoManager.updateRandomEventList();
        List<TallenorFlashInfo> lstSeason = null;
        for (int i = 0, count = lst.Length; i < count; i++)
        {
            if ( lst[i].hasSeason(forSeason) )
            {
                if ( lstSeason == null ) { lstSeason = new List<TallenorFlashInfo>(); }
                lstSeason.Add(lst[i]);
            }
        }
        return lstSeason.ToArray();
    }
    
    /// <summary>
    /// Lists the random event templates followed by the nation-eliminated, theater-conquered and
    /// peace-treaty infos, each constructed at turn 0.
    /// </summary>
    public static TallenorFlashInfo[] listEvents() {
        List<TallenorFlashInfo> events = new List<TallenorFlashInfo>(TallenorFlashInfoManager.updateRandomEventList());
        events.Add(new TallenorFlashInfoNationEliminated(0));
        events.Add(new TallenorFlashInfoTheaterConquered(0));
        events.Add(new TallenorFlashInfoPeaceTreaty(0));
        return events.ToArray();
    }

    public static bool isFlashInfo(FlashInfoType type)
    {
        // Only these two types count as flash infos, so PeaceTreaty, None and every other type are
        // treated as random events by isRandomEvent.
        return (type == FlashInfoType.NationEliminated || type == FlashInfoType.TheaterCompleted);
    }

    public static bool isRandomEvent(FlashInfoType type)
    {
        return (!TallenorFlashInfoManager.isFlashInfo(type));
    }

    public void updateFlashInfos(ScenarioController sController) {
        // Needs the scenario state for its season and a current player; the other players' infos
        // are not touched.
        if ( sController == null || sController.current == null || sController.players == null || sController.players.current == null ) { return; }
        Player player = sController.players.current;
        if ( this.pFlashInfos == null ) { this.pFlashInfos = new Dictionary<PlayerId, TallenorFlashInfo[]>(); }

        int count = 0;
        List<TallenorFlashInfo> flashInfoList = null;
        if ( this.pFlashInfos.ContainsKey(player.id) )
        {
            flashInfoList = new List<TallenorFlashInfo>(this.pFlashInfos[player.id]);
            count = flashInfoList.Count;
            // Iterates backwards so RemoveAt does not shift entries not yet visited. An info with
            // turnEnd 5 is ended and removed at turn 5, while permanent infos with turnEnd
            // int.MaxValue are never removed.
            for (int i = count - 1; i >= 0; i--)
            {
                if ( flashInfoList[i].turnEnd > sController.turnCount ) { continue; }
                flashInfoList[i].endExecute(sController);
                flashInfoList.RemoveAt(i);
            }
        }
        else
        {
            flashInfoList = new List<TallenorFlashInfo>();
        }

        // Fresh instances are created on each call, so state stored by randomDrawing does not
        // carry over between turns.
        TallenorFlashInfo[] events = TallenorFlashInfoManager.updateRandomEventList(sController.current.season);
        BetterList<TallenorFlashInfo> listPossible = null;
        count = events.Length;
        for (int i = 0; i < count; i++)
        {
            // Every event's draw runs, including its side effects such as choosing a target, even
            // though at most one event is kept.
            if ( events[i].randomDrawing(sController) ) {
                if ( listPossible == null ) { listPossible = new BetterList<TallenorFlashInfo>(); }
                // Each successful event is rescheduled to start now. For example, a duration of 4
                // at turn 10 gives begin 10 and end 14, so isActive holds for turns 10 to 13. A
                // permanent event keeps turnEnd int.MaxValue, and its duration becomes
                // int.MaxValue - turnCount.
                events[i].setTurnBeginEnd(sController.turnCount, events[i].isPermanent ? events[i].turnEnd : sController.turnCount + events[i].duration);
                listPossible.Add(events[i]); 
            }
        }
        if ( listPossible != null )
        {
            // At most one new event is added per call, and the other successful drawers are
            // discarded.
            int newEventId = SystemUtil.randomRange(0, listPossible.size - 1);
            flashInfoList.Add(listPossible[newEventId]);
        }

        count = flashInfoList.Count;
        for (int i = 0; i < count; i++)
        {
            // Executes both the newly added event and any older info that is not yet executed,
            // such as one whose execute returned early. Infos with a future turnBegin wait until
            // their turn.
            if ( flashInfoList[i].isNew(sController.turnCount) ) {
                flashInfoList[i].execute(sController);
            }
        }

        this.pFlashInfos[player.id] = flashInfoList.ToArray();
    }

	public TallenorFlashInfo[] infosEventsForPlayer(PlayerId player) {
		if ( pFlashInfos == null || !pFlashInfos.ContainsKey(player) ) { return null; }
		// Returns the stored array itself, not a copy, and null for an unknown player.
		return pFlashInfos[player];
	}

	public TallenorFlashInfo[] infosEventsNotShownForPlayer(PlayerId player, bool markAsShown = false) {
		if ( pFlashInfos == null || !pFlashInfos.ContainsKey(player) ) { return null; }
		List<TallenorFlashInfo> events = new List<TallenorFlashInfo>();
		TallenorFlashInfo[] fInfos = pFlashInfos[player];
		for (int i = 0, count = fInfos.Length; i < count; i++)
		{
			if ( !fInfos[i].shown )
			{
				// Passing markAsShown true makes the next call skip these infos; with the default
				// false the flag stays false.
				fInfos[i].shown = markAsShown;
				events.Add(fInfos[i]);
			}
		}
		return events.ToArray();
	}

	/// <summary>
	/// Selects infos with turnBegin &lt;= turnCount that are not executed, without executing them.
	/// </summary>
	public TallenorFlashInfo[] infosEventsNewForPlayer(PlayerId player, ScenarioController sController) {
        if ( pFlashInfos == null || !pFlashInfos.ContainsKey(player) || sController == null ) { return null; }
        List<TallenorFlashInfo> events = new List<TallenorFlashInfo>();
        TallenorFlashInfo[] fInfos = this.pFlashInfos[player];
        for (int i = 0, count = fInfos.Length; i < count; i++)
        {
            if ( fInfos[i].isNew(sController.turnCount) )
            {
                events.Add(fInfos[i]);
            }
        }
        return events.ToArray();
    }

    /// <summary>
    /// Private overload that builds the 16 random event templates at turn 0; their order is the
    /// order in which updateFlashInfos draws them.
    /// </summary>
    private static TallenorFlashInfo[] updateRandomEventList()
    {
        BetterList<TallenorFlashInfo> eventList = new BetterList<TallenorFlashInfo>();
        eventList.Add(new EconomicBoomRandomEvent(0));
        eventList.Add(new EconomicCrisisRandomEvent(0));
        eventList.Add(new NewSourceIronRandomEvent(0));
        eventList.Add(new NationalPrideRandomEvent(0));
        eventList.Add(new LowNatalityRandomEvent(0));
        eventList.Add(new EnthousiasmNavyRandomEvent(0));
        eventList.Add(new EnthousiasmArmyRandomEvent(0));
        eventList.Add(new CivilDefenseRandomEvent(0));
        eventList.Add(new FortRuinedRandomEvent(0));
        eventList.Add(new DesertionRandomEvent(0));
        eventList.Add(new MagazineExplosionRandomEvent(0));
        eventList.Add(new LocalUnrestRandomEvent(0));
        eventList.Add(new LocalRevoltRandomEvent(0));
        eventList.Add(new GeneralUprisingRandomEvent(0));
        eventList.Add(new ExpansionProtectoratRandomEvent(0));
        eventList.Add(new SuperSpyRandomEvent(0));
        return eventList.ToArray();
    }
    
    /// <summary>
    /// Maps a type to its subclass. Any unlisted type, including None, NationReport and
    /// NationScenarioIntro, comes back as a plain TallenorFlashInfo.
    /// </summary>
    protected TallenorFlashInfo flashInfoForType(FlashInfoType type, int executionTurn = 0)
    {
        switch (type)
        {
		case FlashInfoType.EconomicBoom:			return new EconomicBoomRandomEvent(executionTurn);
		case FlashInfoType.EconomicCrisis:			return new EconomicCrisisRandomEvent(executionTurn);
		case FlashInfoType.NewSourceIron:			return new NewSourceIronRandomEvent(executionTurn);
		case FlashInfoType.NationalPride:			return new NationalPrideRandomEvent(executionTurn);
		case FlashInfoType.LowNatality:				return new LowNatalityRandomEvent(executionTurn);
		case FlashInfoType.EnthousiasmNavy:			return new EnthousiasmNavyRandomEvent(executionTurn);
		case FlashInfoType.EnthousiasmArmy:			return new EnthousiasmArmyRandomEvent(executionTurn);
		case FlashInfoType.CivilDefense:			return new CivilDefenseRandomEvent(executionTurn);
		case FlashInfoType.FortRuined:				return new FortRuinedRandomEvent(executionTurn);
		case FlashInfoType.Desertion:				return new DesertionRandomEvent(executionTurn);
		case FlashInfoType.MagazineExplosion:		return new MagazineExplosionRandomEvent(executionTurn);
		case FlashInfoType.LocalUnrest:				return new LocalUnrestRandomEvent(executionTurn);
		case FlashInfoType.LocalRevolt:				return new LocalRevoltRandomEvent(executionTurn);
		case FlashInfoType.GeneralUprising:			return new GeneralUprisingRandomEvent(executionTurn);
		case FlashInfoType.ExpansionProtectorat:	return new ExpansionProtectoratRandomEvent(executionTurn);
		case FlashInfoType.SuperSpy:				return new SuperSpyRandomEvent(executionTurn);
		case FlashInfoType.NationEliminated:		return new TallenorFlashInfoNationEliminated(executionTurn);
		case FlashInfoType.TheaterCompleted:		return new TallenorFlashInfoTheaterConquered(executionTurn);
		case FlashInfoType.PeaceTreaty:             return new TallenorFlashInfoPeaceTreaty(executionTurn);
        default:
            return new TallenorFlashInfo(executionTurn);
        }
    }

    /// <summary>
    /// Keys are player id strings and values are lists of info dictionaries. Keys that
    /// PlayerId.parse rejects and values that are not lists are skipped. Infos are appended through
    /// addFlashInfo, so existing entries are kept unless load has reset them. Returns true for any
    /// non-null input, even if nothing was parsed.
    /// </summary>
    public bool fromDictionary(Dictionary<string, object> parser)
    {
        if ( parser == null ) { return false; }
        PlayerId playerId = TallenorId.noID;
        TallenorFlashInfo flashInfo = null;
        List<object> aInfo = null;
        FlashInfoType infoType = FlashInfoType.None;
        foreach(KeyValuePair<string, object> pair in parser)
        {
            try { playerId = PlayerId.parse(pair.Key); } catch { continue; }
            aInfo = pair.Value as List<object>;
            if ( aInfo == null ) { continue; }
            foreach (object info in aInfo)
            {
                // The type is read first to choose the subclass, and that subclass's
                // fromDictionary then fills the remaining fields.
                infoType = LocalTypes.str2EnumType(ParserUtil.getStringFromDict(info as Dictionary<string, object>, "type", FlashInfoType.None.ToString()), FlashInfoType.None);
                flashInfo = this.flashInfoForType(infoType);
                flashInfo.fromDictionary(info as Dictionary<string, object>);
                this.addFlashInfo(playerId, flashInfo);
            }
        }
        return true;
    }
    
    public Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<object> aInfo = null;
        
        // Player keys are written with ToString to match PlayerId.parse on load. save checks that
        // pFlashInfos is set before calling this.
        foreach (KeyValuePair<PlayerId, TallenorFlashInfo[]> pair in this.pFlashInfos)
        {
            if ( pair.Value == null ) { continue; }
            aInfo = new List<object>(pair.Value.Length);
            foreach (TallenorFlashInfo flInfo in pair.Value)
            {
                Dictionary<string, object> infoInfo = flInfo.toDictionary();
                // Infos whose toDictionary returns null, such as the scenario intro, are left out
                // of the saved data.
                if ( infoInfo == null ) { continue; }
                aInfo.Add(infoInfo);
            }
            data[pair.Key.ToString()] = aInfo;
        }
        
        return data;
    }
    
    /// <summary>
    /// Wraps the data under the "FlashInfos" key in a file inside the scenario folder. Returns
    /// false when nothing is stored or the path is empty.
    /// </summary>
    public bool save(string scenarioBasePath, bool overwrite = false) {
        if ( this.pFlashInfos == null || string.IsNullOrEmpty(scenarioBasePath) ) { return false; }
        string eventDataPath = SystemUtil.combinePath(scenarioBasePath, Preferences.flashREventDataFilename);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["FlashInfos"] = this.toDictionary();
        return ParserUtil.save(data, eventDataPath, overwrite);
    }
    
    public bool load(string scenarioBasePath) {
        string eventDataPath = SystemUtil.combinePath(scenarioBasePath, Preferences.flashREventDataFilename);
        Dictionary<string, object> data = null;
        data = ParserUtil.load(eventDataPath);
        // reset runs only after the file and its key are found, so a failed load leaves the
        // current infos intact.
        if ( data == null || !data.ContainsKey("FlashInfos") ) { return false; }
        this.reset();
        return this.fromDictionary(data["FlashInfos"] as Dictionary<string, object>);
    }

    #endregion
    
}
