/*
 * Sets the treasury label of the economic help panel to its localized text at Start.
 */
using UnityEngine;


public class GUIEconomicHelpStrings : MonoBehaviour {
    
	public UILabel treasuryLabel;
	
	private void Start() {
		if(this.treasuryLabel != null) {
			this.treasuryLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GeneralStrings_Treasury);
        }
    }
} // class GUIEconomicHelpStrings
