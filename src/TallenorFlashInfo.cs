using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Abstraction of a flash information.
/// Only hold data.
/// </summary>
public class TallenorFlashInfo {
    
    #region ================== Variables

    public string title;
    public string description;
    public string prevIcon;
    public string prevIconBg;
    public string background;
    public string foreground;
    public FlashInfoType type;
    public SeasonType[] seasons;
    public float chanceOfOccuring;

    #endregion

    #region ================== Constructors
    
    public TallenorFlashInfo(int turnExecution)
    {
        // Some contants
        this.type = FlashInfoType.None;
        this.setSeasons(true, true, true, true);
        this.foreground = string.Empty;
        this.title = string.Empty;
        this.prevIcon = "Evt_Icon";
        this.prevIconBg = "Evt_Icon_Background";
        this.background = string.Empty;
        this.description = string.Empty;
        // Some default value
        this.turnBegin = turnExecution;
        this.duration = 1;
        this.turnEnd = this.turnBegin + this.duration;
        this.autoExecute = false;
        this.seasonDependant = false;
        this.chanceOfOccuring = 0.0f;
        this.done = false;
        this.executed = false;
        this.shown = false;
    }
    
    #endregion

    #region ================== Public

    public int turnBegin { get; protected set; }
    public int turnEnd { get; protected set; }
    public int duration { get; protected set; }
    public bool autoExecute { get; set; }
    public bool seasonDependant { get; set; }
    public bool shown { get;  set; }
    public bool executed { get; protected set; }
    public bool done { get; protected set; }

    public void setPermanent() {
        this.turnEnd = int.MaxValue;
    }

    public bool isPermanent {
        get {
            return (this.turnEnd == int.MaxValue);
        }
    }

    public void setTurnBeginEnd(int turnBegin, int turnEnd) {
        this.turnBegin = Mathf.Abs(turnBegin);
        this.turnEnd = Mathf.Abs(turnEnd);
        this.duration = this.turnEnd - this.turnBegin;
    }
    
    public void setTurnBegin(int turnBegin) {
        this.turnBegin = Mathf.Abs(turnBegin);
        this.turnEnd = this.turnBegin + this.duration;
    }

    public void setDuration(int duration) {
        this.duration = Mathf.Abs(duration);
        this.turnEnd = this.turnBegin + this.duration;
    }

    public void setSeasons(bool spring = true, bool summer = true, bool autumn = true, bool winter = true)
    {
        List<SeasonType> seasonL = new List<SeasonType>();
        if ( spring ) { seasonL.Add(SeasonType.Spring); }
        if ( summer ) { seasonL.Add(SeasonType.Summer); }
        if ( autumn ) { seasonL.Add(SeasonType.Autumn); }
        if ( winter ) { seasonL.Add(SeasonType.Winter); }
        this.seasons = seasonL.ToArray();
    }

    public bool hasSeason(SeasonType season) {
        for (int i = 0, count = this.seasons.Length; i < count; i++)
        {
            if ( this.seasons[i] == season ) { return true; }
        }
        return false;
    }

    public virtual string backgroundFilename() {
        return string.Format("Evt_Img_{0}.png", this.background);
    }
    
    /// <summary>
    /// Test if this flash info is currently active.
    /// </summary>
    /// <returns><c>true</c>, if active is active, <c>false</c> otherwise.</returns>
    /// <param name="turn">Turn.</param>
    public virtual bool isActive(int turn)
    {
        return (this.turnEnd > turn && this.turnBegin <= turn);
    }
    
    /// <summary>
    /// Test if this flash info is an older one (it has already been executed).
    /// </summary>
    /// <returns><c>true</c> if is old the specified turn; otherwise, <c>false</c>.</returns>
    /// <param name="turn">Turn.</param>
    public virtual bool isOld(int turn)
    {
        return this.executed;
    }
    
    /// <summary>
    /// Test if this flash info is a new one (The current turn has reached this.turnBegin and it is not executed yet).
    /// </summary>
    /// <returns><c>true</c> if is new the specified turn; otherwise, <c>false</c>.</returns>
    /// <param name="turn">Turn.</param>
    public virtual bool isNew(int turn)
    {
        return (this.turnBegin <= turn && !this.executed);
    }
    
    /// <summary>
    /// To be called when the process of this flash info is needed (Ex: someone have attained a limit of any type).
    /// </summary>
    public virtual void execute(ScenarioController sController) {
        if ( this.turnEnd == 0 )
        {
            this.setDuration(1);
        }
        this.executed = true;
    }

    /// <summary>
    /// To be called when the process of the flash info is terminated (Ex: this.turnEnd is now the current turn).
    /// </summary>
    public virtual void endExecute(ScenarioController sController) {
        if ( sController != null && this.turnEnd == 0 )
        {
            this.turnEnd = sController.turnCount;
        }
        this.done = true;
    }

    public virtual bool randomDrawing(ScenarioController sController) {
        return false;
    }

    public virtual Dictionary<string, object> toDictionary() {
        Dictionary<string, object> data = new Dictionary<string, object>();
        
        if ( !string.IsNullOrEmpty(this.prevIcon) ) { data["prevIcon"] = this.prevIcon; }
        if ( !string.IsNullOrEmpty(this.foreground) ) { data["foreground"] = this.foreground; }
        if ( this.turnBegin != 0 ) { data["turnBegin"] = this.turnBegin; }
        if ( this.turnEnd != 0 ) { data["turnEnd"] = this.turnEnd; }
        if ( this.duration != 0 ) { data["duration"] = this.duration; }
        if ( this.chanceOfOccuring != 0.0f ) { data["chanceOfOccuring"] = this.chanceOfOccuring; }
        if ( this.type != FlashInfoType.None ) { data["type"] = this.type.ToString(); }
        if ( this.autoExecute ) { data["autoExecute"] = this.autoExecute; }
        if ( this.shown ) { data["shown"] = this.shown; }
        if ( this.executed ) { data["executed"] = this.executed; }
        if ( this.seasonDependant ) { data["seasonDependant"] = this.seasonDependant; }

        return data;
    }
    
    public virtual void fromDictionary(Dictionary<string, object> parser)
    {
        this.prevIcon = ParserUtil.getStringFromDict(parser, "prevIcon", this.prevIcon);
        this.foreground = ParserUtil.getStringFromDict(parser, "foreground", this.foreground);
        this.turnBegin = ParserUtil.getInt32FromDict(parser, "turnBegin", this.turnBegin);
        this.turnEnd = ParserUtil.getInt32FromDict(parser, "turnEnd", this.turnEnd);
        this.duration = ParserUtil.getInt32FromDict(parser, "duration", this.duration);
        this.chanceOfOccuring = ParserUtil.getFloatFromDict(parser, "chanceOfOccuring", this.chanceOfOccuring);
        this.executed = ParserUtil.getBooleanFromDict(parser, "executed", this.executed);
        this.shown = ParserUtil.getBooleanFromDict(parser, "shown", this.shown);
        this.autoExecute = ParserUtil.getBooleanFromDict(parser, "autoExecute", this.autoExecute);
        this.seasonDependant = ParserUtil.getBooleanFromDict(parser, "seasonDependant", this.seasonDependant);
        this.type = LocalTypes.str2EnumType(ParserUtil.getStringFromDict(parser, "type", FlashInfoType.None.ToString()), FlashInfoType.None);
    }
    
    #endregion
    
}
