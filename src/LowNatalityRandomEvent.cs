/*
 * Raises the current player's army and navy costs while the event lasts. execute adds one ArmyCost
 * and one NavyCost bonus, each worth pCostPercentBonus percent of the current cost but never less
 * than pRoundUpBonus. endExecute rebuilds bonuses with the same formula and label and removes
 * them. The draw is a plain percentage roll with no target, and the dictionary methods carry both
 * tuning values and rebuild the description.
 */
using System.Collections.Generic;
using UnityEngine;

public class LowNatalityRandomEvent : TallenorFlashInfo
{
    /// <summary>
    /// Percent of the unit cost used as the bonus amount; 10 means a tenth.
    /// </summary>
    protected float pCostPercentBonus;
    /// <summary>
    /// Minimum bonus amount: any computed value below it is raised to it.
    /// </summary>
    protected float pRoundUpBonus;

    public LowNatalityRandomEvent(int turnBegin) : base(turnBegin)
    {
        // Rolls strictly below 1 on the 0 to 100 range trigger the event.
        chanceOfOccuring = 1f;
        pCostPercentBonus = 10f;
        pRoundUpBonus = 1000;

        type = FlashInfoType.LowNatality;
        title = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_LowNatality_Title);
        background = type.ToString();

        setDuration(4);
    }

    public override void execute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.players.current == null || sController.nations == null)
            return;
        base.execute(sController);

        Nation nation = sController.players.current.nationId.toNation();
        if (nation == null)
            return;

        // Example: an army cost of 5000 gives 500, which is raised to the 1000 floor; a cost of
        // 20000 gives 2000, which is kept as is.
        double value = nation.army.cost * (pCostPercentBonus / 100.0);
        if (value < pRoundUpBonus)
            value = pRoundUpBonus;
        // The event type name is the bonus label, the same label endExecute uses when it builds
        // the bonus to remove.
        Bonus bonus = new Bonus(BonusType.ArmyCost, value, true, type.ToString());
        nation.addBonus(bonus);

        value = nation.navy.cost * (pCostPercentBonus / 100.0);
        if (value < pRoundUpBonus)
            value = pRoundUpBonus;
        bonus = new Bonus(BonusType.NavyCost, value, true, type.ToString());
        nation.addBonus(bonus);

        description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_LowNatality_Description), pCostPercentBonus);
    }

    public override void endExecute(ScenarioController sController)
    {
        if (sController == null || sController.players == null || sController.players.current == null || sController.nations == null)
            return;
        base.endExecute(sController);

        Nation nation = sController.players.current.nationId.toNation();
        if (nation == null)
            return;

        // Recomputes each amount from the costs at the time of the call, with the same percent and
        // floor as execute, then asks the nation to remove a bonus with those values.
        double value = nation.army.cost * (pCostPercentBonus / 100.0);
        if (value < pRoundUpBonus)
            value = pRoundUpBonus;
        nation.removeBonus(new Bonus(BonusType.ArmyCost, value, true, type.ToString()));

        value = nation.navy.cost * (pCostPercentBonus / 100.0);
        if (value < pRoundUpBonus)
            value = pRoundUpBonus;
        nation.removeBonus(new Bonus(BonusType.NavyCost, value, true, type.ToString()));
    }

    public override bool randomDrawing(ScenarioController sController)
    {
        // The roll must be strictly below chanceOfOccuring, and no game state is read.
        float value = SystemUtil.randomRange(0f, 100f);
        return value < chanceOfOccuring;
    }

    public override Dictionary<string, object> toDictionary()
    {
        Dictionary<string, object> parser = base.toDictionary();

        parser["costPercentBonus"] = pCostPercentBonus;
        parser["roundUpBonus"] = pRoundUpBonus;

        return parser;
    }

    public override void fromDictionary(Dictionary<string, object> parser)
    {
        base.fromDictionary(parser);

        // Each value keeps its current setting when its key is absent, and the description is
        // rebuilt with the loaded percent.
        pCostPercentBonus = ParserUtil.getFloatFromDict(parser, "costPercentBonus", pCostPercentBonus);
        pRoundUpBonus = ParserUtil.getFloatFromDict(parser, "roundUpBonus", pRoundUpBonus);
        
        description = string.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_LowNatality_Description), pCostPercentBonus);
    }
}
