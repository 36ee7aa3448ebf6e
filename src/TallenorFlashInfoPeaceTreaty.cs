/*
 * Flash info for a peace treaty between nationA and nationB. Both ids must be set before execute,
 * which sets the two nations to a neutral relation from the current turn and writes the
 * description from their adjectives. The ids are saved as strings, and fromDictionary rebuilds the
 * description. The type is in listEvents but not among the drawn random events.
 */
using System.Collections.Generic;

/// <summary>
/// <para>
/// Flash info for a signed peace treaty.
/// </para>
/// </summary>
public class TallenorFlashInfoPeaceTreaty : TallenorFlashInfo
{
    public NationId nationA = TallenorId.noID;
    public NationId nationB = TallenorId.noID;

    public TallenorFlashInfoPeaceTreaty(int turnBegin) : base(turnBegin)
    {
        this.prevIcon = "Evt_Icon_Eliminated";
        this.type = FlashInfoType.PeaceTreaty;
        this.title = LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_PeaceTreatySigned_Title); 
        // The foreground is fixed at construction from the type name, giving
        // "Evt_Img_PeaceTreaty.png".
        this.foreground = string.Format("Evt_Img_{0}.png", this.type.ToString());
        // Lasts 2 turns; the manager's scheduling keeps this span.
        this.setDuration(2);
    }

    public override void execute(ScenarioController sController)
    {
        // Only the nation collection is required here, not a current player.
        if ( sController == null || sController.nations == null ) { return; }
        base.execute(sController);
        // The manager executes only infos not yet executed, so the relation change is applied once
        // per info.
        sController.nations.setRelation(nationA, nationB, NationRelationType.Neutral, sController.turnCount);
        // A nation that cannot be resolved contributes an empty name.
        this.description = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_PeaceTreatySigned_Msg), ((nationA.toNation() == null) ? string.Empty : nationA.toNation().nameAdjF), ((nationB.toNation() == null) ? string.Empty : nationB.toNation().nameAdjF));
    }
    
    public override Dictionary<string, object> toDictionary() {
        Dictionary<string, object> data = base.toDictionary();
        data["nationA"] = this.nationA.ToString();
        data["nationB"] = this.nationB.ToString();
        return data;
    }
    
    public override void fromDictionary(Dictionary<string, object> parser) {
        base.fromDictionary(parser);
        this.nationA = ParserUtil.getNationIdFromDict(parser, "nationA", this.nationA);
        this.nationB = ParserUtil.getNationIdFromDict(parser, "nationB", this.nationB);
        // These locals shadow the id fields of the same names and hold the resolved nations.
        Nation nationA = this.nationA.toNation();
        Nation nationB = this.nationB.toNation();
        this.description = string.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.Alert_PeaceTreatySigned_Msg), ((nationA == null) ? string.Empty : nationA.nameAdjF), ((nationB == null) ? string.Empty : nationB.nameAdjF));
    }
}
