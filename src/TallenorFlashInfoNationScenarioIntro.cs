/*
 * Intro screen for a nation's scenario that executes automatically and lasts one turn. setNation
 * replaces the placeholder title, description and background with the nation's own. It is never
 * persisted: toDictionary returns null and fromDictionary reads nothing.
 */
using System.Collections.Generic;

/// <summary>
/// Flash info introducing the scenario of a nation.
/// </summary>
public class TallenorFlashInfoNationScenarioIntro : TallenorFlashInfo
{
    public TallenorFlashInfoNationScenarioIntro(int turnBegin) : base(turnBegin)
    {
        this.type = FlashInfoType.NationScenarioIntro;
        this.title = "Nation Scenarion Introduction !";
        this.autoExecute = true;

        this.setDuration(1);
    }

    public void setNation(NationId nationId)
    {
        Nation n = nationId.toNation();
        // For an unknown nation the placeholder title and empty description remain.
        if ( n == null ) { return; }
        this.title = n.nameF;
        this.description = TextParserUtil.parse(n.introDescription);
        this.background = n.introMainImage;
    }

    public override string backgroundFilename()
    {
        return string.Format("Evt_Img_{0}.png", this.background);
    }
    
    public override Dictionary<string, object> toDictionary() {
        // A null result makes the manager's toDictionary leave this info out of saved data.
        return null;
    }
    
    public override void fromDictionary(Dictionary<string, object> parser) {
    }
}
