/*
 * Flash info for a per-turn nation report. It reuses the theater-conquered icon and title, and
 * execute sets a fixed English description. It adds no fields of its own to saved data.
 */
using System.Collections.Generic;

public class TallenorFlashInfoNationReport : TallenorFlashInfo
{
    public TallenorFlashInfoNationReport(int turnBegin) : base(turnBegin)
    {
        this.prevIcon = "Evt_Icon_Theater_Completed";
        // flashInfoForType has no case for this type, so a loaded copy is rebuilt as a plain
        // TallenorFlashInfo.
        this.type = FlashInfoType.NationReport;
        this.title = LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_TheaterConquered_Title);
    }

    public string amountVPDesc { get; protected set; }
    public string amountIncomeDesc { get; protected set; }

    public override void execute(ScenarioController sController)
    {
        if ( sController == null || sController.players == null || sController.players.current == null ) { return; }
        base.execute(sController);
        this.description = string.Format("You've earned {0} VP this turn.", 20000);
    }

    public override Dictionary<string, object> toDictionary() {
        return base.toDictionary();
    }
    
    public override void fromDictionary(Dictionary<string, object> parser) {
        base.fromDictionary(parser);
    }
}
