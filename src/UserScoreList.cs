/*
 * Keeps the player's high-score list sorted by victory points, highest first, and stores it as
 * JSON. Scores come from two places: load rebuilds one Score per saved entry from the dictionary
 * that ParserUtil reads, and addCurrentScore reads the finished game's state. Both pass through
 * addScore, which sorts the whole list again every time. save turns the list back into a
 * dictionary with toDictionary and overwrites the scores file. Loading appends to whatever the
 * list already holds, so calling load twice puts every saved score in the list twice.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class UserScoreList
{
    public UserScoreList()
    {
        pScores = new List<Score>();
    }

    /// <summary>
    /// Backing list used by every member. The constructor creates it, and addScore and
    /// loadDefaultData create it again if it has been set to null.
    /// </summary>
    protected List<Score> pScores { get; set; }

 
    /// <summary>
    /// Returns the live list, not a copy, so items added through it are not sorted the way addScore
    /// sorts them.
    /// </summary>
    public List<Score> list
    {
        get { return pScores; }
    }

    public int count
    {
        get
        {
            if (pScores == null)
            {
                return 0;
            }
            return pScores.Count;
        }
    }

    /// <summary>
    /// Adds the score and then sorts the list again, so index 0 always holds the highest vp.
    /// List.Sort is not stable, so scores with equal vp may swap places.
    /// </summary>
    public void addScore(Score score)
    {
        if (pScores == null)
        {
            pScores = new List<Score>();
        }

        pScores.Add(score);

        sortByVP();
    }

    public void addPlayersScore(Player player)
    {

    }

    /// <summary>
    /// An index outside 0..count-1 returns default(Score) instead of throwing.
    /// </summary>
    public Score this[int index]  // Indexer declaration
    {
        get
        {
            if (pScores == null || index < 0 || index >= count)
            {
                return default(Score);

            }
            else
            {
                return pScores[index];
            }
        }
    }

    /// <summary>
    /// Builds {"scores": [ {vp, won, ...}, ... ]} in list order. With no scores it returns an empty
    /// dictionary with no "scores" key, and loadScoreData later rejects such a file as invalid.
    /// </summary>
    public Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> result = new Dictionary<string, object>();

        if (pScores == null || count == 0)
        {
            return result;
        }

        Dictionary<string, object> tmpDict = new Dictionary<string, object>();
        List<object> list = new List<object>(count);

        int countLoop = count;
        for (int i = 0; i < countLoop; i++)
        {
            // Each score needs its own dictionary; reusing one would make every list entry point
            // to the same, last-written values.
            tmpDict = new Dictionary<string, object>();

            tmpDict["vp"] = pScores[i].vp;
            tmpDict["won"] = pScores[i].won;
            tmpDict["scenarioName"] = pScores[i].scenarioName;
            tmpDict["nationName"] = pScores[i].nationName;
            tmpDict["turns"] = pScores[i].turns;
            tmpDict["lastTurnDate"] = pScores[i].lastTurnDate;
            tmpDict["humanPlayerCount"] = pScores[i].humanPlayerCount;
            tmpDict["date"] = pScores[i].date;

            list.Add(tmpDict);
        }

        result["scores"] = list;

        return result;
    }

    /// <summary>
    /// Only makes sure an empty list exists and always succeeds, so load reports true even when no
    /// scores file could be read.
    /// </summary>
    protected bool loadDefaultData()
    {
        if (pScores == null)
        {
            pScores = new List<Score>();
        }

        return true;
    }

    /// <summary>
    /// Returns false when the file can't be read or parsed, or has no "scores" key. Every other
    /// saved entry becomes a Score, with a fixed fallback value for each missing field.
    /// </summary>
    protected bool loadScoreData()
    {
        Dictionary<string, object> dict = null;
        List<object> list = null;

        try
        {
            dict = ParserUtil.load(Preferences.gameScoresFile);
        }
        catch
        {
            return false;
        }

        if (dict == null)
        {
            return false;
        }

        if (dict.ContainsKey("scores"))
        {
            list = dict["scores"] as List<object>;
            dict = null;
        }
        else
        {
            Debugger.LogWarning("[UserProfile] Fichier de scores non valide.");
            dict = null;
            return false;
        }

        int vp;
        bool won;
        string scenarioName, nationName;
        uint turns;
        string lastTurnDate;
        uint humanPlayerCount;
        string date;

        foreach (Dictionary<string, object> scoreDict in list)
        {
            vp = ParserUtil.getInt32FromDict(scoreDict, "vp", 0);
            won = ParserUtil.getBooleanFromDict(scoreDict, "won", false);
            scenarioName = ParserUtil.getStringFromDict(scoreDict, "scenarioName", "Standard");
            nationName = ParserUtil.getStringFromDict(scoreDict, "nationName", "France");
            turns = ParserUtil.getUInt32FromDict(scoreDict, "turns", 0);
            lastTurnDate = ParserUtil.getStringFromDict(scoreDict, "lastTurnDate", "Summer 1880");
            humanPlayerCount = ParserUtil.getUInt32FromDict(scoreDict, "humanPlayerCount", 1);
            date = ParserUtil.getStringFromDict(scoreDict, "date", "07/07/2015");

            Score newScore = new Score(vp, won, scenarioName, nationName, turns, lastTurnDate, humanPlayerCount, date);

            // Each entry goes through addScore, so the list is sorted again after every insert.
            addScore(newScore);
        }

        return true;
    }

    

    /// <summary>
    /// A failed read is not reported as an error: the list is left empty, or as it was, and true is
    /// returned.
    /// </summary>
    public bool load()
    {
        bool result = true;

        if (!loadScoreData())
        {
            result = loadDefaultData();
        }

        log("LOAD - ");

        return result;
    }

    /// <summary>
    /// force defaults to true, so an existing file is deleted and rewritten. Passing false makes
    /// ParserUtil.save throw when the file already exists.
    /// </summary>
    public bool save(bool force = true)
    {
        log("SAVE - ");

        return ParserUtil.save(toDictionary(), Preferences.gameScoresFile, force);
    }

    /// <summary>
    /// Comparing second to first gives descending order: vp 10, 40, 25 become 40, 25, 10.
    /// </summary>
    public void sortByVP()
    {
        pScores.Sort(
             delegate (Score first,
             Score second)
             {
                 return second.vp.CompareTo(first.vp);
             }
         );       
    }

    /// <summary>
    /// Builds one score for all human players together. vp is the best human score, won is true
    /// only when the first player returned by playerSortedByHigherScore is human, and nation names
    /// are joined with ", ". Example: humans at positions 0 and 2 with scores 120 and 80 give vp
    /// 120, won true and both nation names.
    /// </summary>
    public void addCurrentScore()
    {
        Score score = new Score();
        
        // -999 is replaced by the first human score found; with no human player the stored score
        // keeps vp -999, won false and an empty nation name.
        int scoreVP = -999;
        bool won = false;
        string scenarioName = string.Empty;
        string nationName = string.Empty;
        uint turns = 0;
        string lastTurnDate = string.Empty;
        uint humanPlayerCount = 0;
        string date = string.Empty;
        
        // Without a current scenario, the scenario name, turns, last turn date, human count and
        // date all stay empty or 0.
        if (GameController.Instance.scenario.current != null)
        {
            scenarioName = GameController.Instance.scenario.current.name;
            turns = (uint)GameController.Instance.scenario.current.turnCount;
            lastTurnDate = string.Format("{0} {1}", LocalizeManager.Instance.seasonType2LocalizedStr(GameController.Instance.scenario.current.season), GameController.Instance.scenario.current.year.ToString());
            humanPlayerCount = (uint)GameController.Instance.players.humanPlayerList.Length;
            date = DateTime.Now.ToLongDateString();
        }

        Player[] playerByScore = GameController.Instance.players.playerSortedByHigherScore(false);
        for (int i = 0; i < playerByScore.Length; i++)
        {
            Player p = playerByScore[i];
            if (p.playerType == PlayerType.Human)
            {
                if (i == 0)
                {
                    won = true;
                }
                if (p.score > scoreVP)
                {
                    scoreVP = p.score;
                }
                Nation n = GameController.Instance.nations.nationWithId(p.nationId);
                nationName += (nationName.Length > 0 ? ", " : string.Empty) + n.nameM;
            }
        }

        score.won = won;
        score.vp = scoreVP;
        score.nationName = nationName;

        addScore(new Score(scoreVP,won,scenarioName,nationName,turns,lastTurnDate,humanPlayerCount,date));

    }

    #region logger
    /// <summary>
    /// Returns the text without printing it, for example "LOAD - Total Score count 3".
    /// </summary>
    public virtual string log(string infos = "")
    {
        StringBuilder sb = new StringBuilder();

        sb.Append(infos + "Total Score count " + count);

        return sb.ToString();
    }
    
    #endregion
}
