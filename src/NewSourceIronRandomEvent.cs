/*
 * Adds a permanent flat income bonus of pBonusIncome to the current player's nation. randomDrawing
 * records the player's nation in pTargetNation and rolls once per region of that nation,
 * succeeding as soon as one roll passes. execute adds the Income bonus, and endExecute removes a
 * bonus built the same way; both act on the current player's nation at call time, not on
 * pTargetNation. The dictionary methods carry the nation and the income amount.
 */
using System.Collections.Generic;

public class NewSourceIronRandomEvent : TallenorFlashInfo
{
    protected ulong pBonusIncome;
    /// <summary>
    /// Set in randomDrawing before the region checks, so it holds the player's nation even when the
    /// draw fails.
    /// </summary>
    protected NationId pTargetNation = TallenorId.noID;

    public NewSourceIronRandomEvent(int turnBegin) : base(turnBegin)
    {
        // The threshold is 0.04 on the 0 to 100 roll scale, so a region's roll passes only when it
        // is at most 0.04.
        chanceOfOccuring = 4f / 100f;

        pBonusIncome = 500000;

        type = FlashInfoType.NewSourceIron;
        background = type.ToString();
        title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_NewSourceIron_Title);
        // The description is built once here from the default income; fromDictionary does not
        // rebuild it.
        description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_NewSourceIron_Description), LocalizeManager.formatLocalDevise(pBonusIncome));
        
        // Marked permanent instead of being given a turn count.
        setPermanent();
    }

    public override void execute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.players.current == null || !sController.players.current.nationId.valid())
            return;
        base.execute(sController);

        Nation targetNation = sController.players.current.nationId.toNation();
        if (targetNation == null)
            return;
        // The event type name labels the bonus, matching the bonus endExecute builds for removal.
        Bonus bonus = new Bonus(BonusType.Income, pBonusIncome, false, type.ToString());
        targetNation.addBonus(bonus);
    }

    public override void endExecute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.players.current == null || !sController.players.current.nationId.valid())
            return;
        base.endExecute(sController);

        Nation targetNation = sController.players.current.nationId.toNation();
        if (targetNation == null)
            return;
        Bonus bonus = new Bonus(BonusType.Income, pBonusIncome, false, type.ToString());
        targetNation.removeBonus(bonus);
    }

    public override bool randomDrawing(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.regions == null)
            return false;
        base.randomDrawing(sController);

        Player player = sController.players.current;
        if (player == null)
            return false;
        pTargetNation = player.nationId;

        RegionId[] regions = sController.regions.regionsForNation(player.nationId);
        // An empty region list fails the draw, which also keeps a size of zero from meaning
        // success below.
        if (regions == null || regions.Length == 0)
            return false;

        int size = regions.Length;
        float value = 0f;

        for (int i = 0; i < size; ++i)
        {
            value = SystemUtil.randomRange(0f, 100f);
            if (value > chanceOfOccuring)
                continue;
            // Zeroing size ends the loop and also serves as the success flag.
            size = 0x00;
        }

        // Here size is zero only after a passing roll, since an empty list already returned false.
        return size == 0x00;
    }

    public override Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> parser = base.toDictionary();

        parser["targetNation"] = pTargetNation;
        parser["bonusIncome"] = pBonusIncome;
        
        return parser;
    }

    public override void fromDictionary(Dictionary<string, object> parser)
    {
        base.fromDictionary(parser);

        // A missing key gives TallenorId.noID rather than the current value; the income keeps its
        // current value.
        pTargetNation = ParserUtil.getNationIdFromDict(parser, "targetNation", TallenorId.noID);
        pBonusIncome = ParserUtil.getUInt64FromDict(parser, "bonusIncome", pBonusIncome);
    }
}
