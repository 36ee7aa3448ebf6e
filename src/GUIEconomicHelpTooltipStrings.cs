/*
 * Fills the tooltips of the economic help panel with localized text at Start, skipping any tooltip
 * that is not assigned. The command icon, help button and cash amount all share the command's
 * description as their extended text, while the peace button gets only a short text. The help
 * button's short text puts the command name into the general press-to-action template.
 */
using System;
using UnityEngine;


public class GUIEconomicHelpTooltipStrings : MonoBehaviour {
    
	public TallenorGUITooltip commandIcon;
	public TallenorGUITooltip ecoHelpButton;
	public TallenorGUITooltip cashAmount;
	public TallenorGUITooltip peaceButton;
	
	private void Start() {
		if(this.commandIcon != null) {
			this.commandIcon.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp);
			this.commandIcon.advText = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp_Desc);
		}
		
		if(this.ecoHelpButton != null) {
            // The press-to-action string is a format template whose placeholder receives the
            // command name.
            this.ecoHelpButton.text = String.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GeneralStrings_PressToAction), MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp));
			this.ecoHelpButton.advText = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp_Desc);
		}
		
		if(this.cashAmount != null) {
            this.cashAmount.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIBuildForces_TT_EconomicHelpToSpend);
			this.cashAmount.advText = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_EconomicHelp_Desc);
		}
		
		if(this.peaceButton != null) {
            // The peace button tooltip sets no extended text, so it keeps whatever it already
            // held.
            this.peaceButton.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIEconomicHelp_TT_AskPeaceAmount);
        }
    }
} // class GUIEconomicHelpTooltipStrings
