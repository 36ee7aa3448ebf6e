/*
 * Fills the hover tooltips on the region-info panel's icons with localized text once, when the
 * component starts. Each tooltip is an optional inspector reference and is filled only if it is
 * assigned, so one prefab can carry any subset of the icons. Most entries take a single localized
 * string directly. A few use a localized format string, and the army and navy icons share one
 * template that differs only in its argument. Only the command icon also gets the longer advanced
 * description.
 */
using System;
using UnityEngine;

public class GUIRegionInfosTooltipStrings : MonoBehaviour
{
    public TallenorGUITooltip commandIcon;
    public TallenorGUITooltip incomeIcon;
    public TallenorGUITooltip vpIcon;
    public TallenorGUITooltip supplyCenterIncomeIcon;
    public TallenorGUITooltip ecoHelpCashAmountIcon;
    public TallenorGUITooltip theaterBonusIcon;
    public TallenorGUITooltip landTypeIcon;
    public TallenorGUITooltip armyIcon;
    public TallenorGUITooltip navyIcon;
    public TallenorGUITooltip fortifiedIcon;
    public TallenorGUITooltip portIcon;
    public TallenorGUITooltip supplyCenterDefenseIcon;
    public TallenorGUITooltip ecoHelpUnitAmountIcon;
    
	// Use this for initialization
	void Start () {	
	    // Unity calls Start once, before the first frame, so these texts are set once and are not
	    // refreshed afterwards.
	    if(commandIcon != null)
	    {
            commandIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Infos);
            commandIcon.advText = LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Infos_Desc);
	    }

        if (incomeIcon != null)
        {
            incomeIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_RegionIncome);
        }

        if(vpIcon != null)
        {
            vpIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_RegionVP);
        }
        if (supplyCenterIncomeIcon != null)
        {
            // The supply-center income icon uses the same localized string as the regional income
            // icon, so both show identical tooltips.
            supplyCenterIncomeIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_RegionIncome);
        }
        if (ecoHelpCashAmountIcon != null)
        {
            // The localized template is formatted with an empty string, so its placeholder drops
            // out and no amount appears in the tooltip text.
            ecoHelpCashAmountIcon.text = String.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_EconomicHelpCashAmount), "");
        }
        
        if (theaterBonusIcon != null)
        {
            // As with the cash amount, the theater bonus template is formatted with an empty
            // argument, giving only the template's surrounding wording.
            theaterBonusIcon.text = String.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_TheaterBonus), "");
        }
        

        if (landTypeIcon != null)
        {
            landTypeIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_TerrainCombatModifier);
        }
	    
        if (armyIcon != null)
        {
            // The unit-presence template takes the plural army word with its first letter
            // capitalised; the navy icon below uses the same template with the plural navy word.
            armyIcon.text = String.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_UnitPresence), LocalizeManager.firstCharToUpper(LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnitArmyMultiple)));
        }
        if (navyIcon != null)
        {
            navyIcon.text = String.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_UnitPresence), LocalizeManager.firstCharToUpper(LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_UnitNavyMultiple)));
        }
        if (fortifiedIcon != null)
        {
            fortifiedIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_FortCombatModifier);
        }
        if (portIcon != null)
        {
            portIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_PortPresence);
        }
        if (supplyCenterDefenseIcon != null)
        {
            supplyCenterDefenseIcon.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_TT_SupplyCenterCombatModifier);
        }

        if (ecoHelpUnitAmountIcon != null)
        {
            // The unit-amount template is formatted with an empty argument, just like the
            // cash-amount tooltip above.
            ecoHelpUnitAmountIcon.text = String.Format(LocalizeManager.Instance.strFor(LocalizedStrCode.GUIRegionInfos_EconomicHelpUnitAmount), "");
        }
	}
}
