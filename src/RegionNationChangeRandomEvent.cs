/*
 * Holds no state of its own: execute checks the controller and then runs only the base class step,
 * and fromDictionary only defers to the base class. It sets no background, chance or duration.
 */
using System.Collections.Generic;

public class RegionNationChangeRandomEvent : TallenorFlashInfo
{
    public RegionNationChangeRandomEvent(int turnBegin) : base(turnBegin)
    {
        type = FlashInfoType.RegionNationChange;
        title = FlashInfoType.RegionNationChange.ToString();
    }

    public override void execute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.regions == null)
            return;
        base.execute(sController);
    }

    public override void fromDictionary(Dictionary<string, object> parser)
    {
        base.fromDictionary(parser);
    }
}
