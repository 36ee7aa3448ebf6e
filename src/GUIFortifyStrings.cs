/*
 * Sets the treasury, price and press-to-fortify labels of the fortify panel to localized text at
 * Start, skipping labels that are not assigned.
 */
using UnityEngine;


public class GUIFortifyStrings : MonoBehaviour {
	public UILabel treasuryLabel;
	public UILabel FortifyPriceLabel;
	public UILabel FortifyPressToFortify;
	
	private void Start() {
		if(this.treasuryLabel != null) {
			this.treasuryLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GeneralStrings_Treasury);
		}
		if(this.FortifyPriceLabel != null) {
			this.FortifyPriceLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GeneralStrings_Cost);
		}
		if(this.FortifyPressToFortify != null) {
			this.FortifyPressToFortify.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIFortify_PressToFortify);
		}
    }
} // class GUIFortifyStrings
