/*
 * Fills the fortify command icon and button tooltips with localized text at Start, skipping
 * unassigned ones. Both tooltips use the same extended text, a description template filled with
 * Preferences.fortifiedShotsMultiplier.
 */
using System;
using UnityEngine;


public class GUIFortifyTooltipStrings : MonoBehaviour {
    
	public TallenorGUITooltip commandIcon;
	public TallenorGUITooltip fortifyButton;
	
	private void Start() {
		if(this.commandIcon != null) {
			this.commandIcon.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Fortification);
            // The description is a format template; its placeholder receives the shots multiplier
            // as a string.
            this.commandIcon.advText = String.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Fortification_Desc), Preferences.fortifiedShotsMultiplier.ToString());
        }
		
		if(this.fortifyButton != null) {
            this.fortifyButton.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIFortify_PressToFortify);
            this.fortifyButton.advText = String.Format(MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_Fortification_Desc), Preferences.fortifiedShotsMultiplier.ToString());
		}
    }
} // class GUIFortifyTooltipStrings
