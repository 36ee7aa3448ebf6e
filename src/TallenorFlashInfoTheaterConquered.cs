/*
 * Flash info for a completed theater. setTheaterCompleted stores the theater name and writes a
 * description that includes the theater income bonus formatted as currency. execute then chooses
 * foreground and background image names from the current player's nation alias and the theater.
 * The theater name is saved, and the description is rebuilt from it on load.
 */
using System.Collections.Generic;

/// <summary>
/// <para>
/// Flash info for a won theater.
/// </para>
/// </summary>
public class TallenorFlashInfoTheaterConquered : TallenorFlashInfo
{
    public TallenorFlashInfoTheaterConquered(int turnBegin) : base(turnBegin)
    {
        this.prevIcon = "Evt_Icon_Theater_Completed";
        this.type = FlashInfoType.TheaterCompleted;
        // No setDuration call here, so the base duration of 1 turn applies.
        this.title = LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_TheaterConquered_Title);
    }
    
    public string theaterCompleted { get; protected set; }
    
    public void setTheaterCompleted(string theater) {
        // A null or empty name is ignored, and the previous theater and description are kept.
        if ( string.IsNullOrEmpty(theater) ) { return; }
        this.theaterCompleted = theater;
        this.description = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_TheaterConquered_Msg), this.theaterCompleted, LocalizeManager.formatLocalDevise(Preferences.theaterFullIncomeBonus));
    }

    public override void execute(ScenarioController sController)
    {
        if ( sController == null || sController.players == null || sController.players.current == null ) { return; }
        base.execute(sController);
        // The frame image uses the current player's nation, not a nation stored with the info.
        Nation nation = sController.players.current.nationId.toNation();
        if ( nation == null ) { return; }
        this.foreground = string.Format("Evt_Img_{0}_Theater_Conquered_Frame", nation.alias);
        this.background = string.Format("Evt_Img_Theater_Conquered_Background_{0}", this.theaterCompleted);
    }

    public override Dictionary<string, object> toDictionary() {
        Dictionary<string, object> data = base.toDictionary();
        // The value is null if setTheaterCompleted was never called with a name.
        data["theater"] = theaterCompleted;
        return data;
    }
    
    public override void fromDictionary(Dictionary<string, object> parser) {
        base.fromDictionary(parser);
        this.theaterCompleted = ParserUtil.getStringFromDict(parser, "theater", this.theaterCompleted);
        // If the key is absent, the current theater name is kept and the description is rebuilt
        // from it.
        this.description = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_TheaterConquered_Msg), this.theaterCompleted, LocalizeManager.formatLocalDevise(Preferences.theaterFullIncomeBonus));
    }
}
