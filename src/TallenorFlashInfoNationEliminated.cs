/*
 * Flash info announcing that a nation has been eliminated. nationEliminated must be set before
 * execute, which builds the foreground image name from the nation's alias and the description from
 * its adjective. The nation id is saved as a string, and fromDictionary rebuilds the description;
 * the foreground is restored by the base class.
 */
using System.Collections.Generic;

/// <summary>
/// <para>
/// Flash info for a nation elimination.
/// </para>
/// </summary>
public class TallenorFlashInfoNationEliminated : TallenorFlashInfo
{
    public NationId nationEliminated = TallenorId.noID;

    public TallenorFlashInfoNationEliminated(int turnBegin) : base(turnBegin)
    {
        this.prevIcon = "Evt_Icon_Eliminated";
        this.type = FlashInfoType.NationEliminated;
        this.title = LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_NationEliminated_Title);
        // Lasts 2 turns; the manager's scheduling keeps this span.
        this.setDuration(2);
    }

    public override void execute(ScenarioController sController)
    {
        // Returning before base.execute leaves executed false, so the manager retries on its next
        // update.
        if ( sController == null || sController.players == null || sController.players.current == null ) { return; }
        base.execute(sController);
        Nation nation = nationEliminated.toNation();
        // An unknown nation still leaves the info marked executed but without an image or
        // description.
        if ( nation == null ) { return; }
        this.foreground = string.Format("Evt_Img_{0}_Eliminated.png", nation.alias);
        this.description = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_NationEliminated_Msg), nation.nameAdjF);
    }

    public override Dictionary<string, object> toDictionary() {
        Dictionary<string, object> data = base.toDictionary();
        data["nation"] = nationEliminated.ToString();
        return data;
    }
    
    public override void fromDictionary(Dictionary<string, object> parser) {
        base.fromDictionary(parser);
        this.nationEliminated = ParserUtil.getNationIdFromDict(parser, "nation", this.nationEliminated);
        Nation nation = this.nationEliminated.toNation();
        this.description = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_NationEliminated_Msg), ((nation == null) ? string.Empty : nation.nameAdjF));
    }
}
