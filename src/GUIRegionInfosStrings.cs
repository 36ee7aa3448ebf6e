/*
 * Sets the economy and military section headings to localized text when the component starts,
 * skipping any label not assigned; the title label is left untouched.
 */
using UnityEngine;

public class GUIRegionInfosStrings : MonoBehaviour {

    public UILabel title;
    public UILabel EconomyLabel;
    public UILabel MilitaryLabel;

	// Use this for initialization
	void Start () {
	

        if(EconomyLabel != null)
        {
            EconomyLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_EconomicInfo);
        }

        if(MilitaryLabel != null)
        {
            MilitaryLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIRegionInfos_MilitaryInfo);
        }
	}
}
