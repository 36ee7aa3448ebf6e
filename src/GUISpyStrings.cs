/*
 * Sets the spy dialog's static labels, for cost, treasury and the press-to-spy prompt, to
 * localized text once at start. It skips any label that is not assigned.
 */
using UnityEngine;

public class GUISpyStrings : MonoBehaviour
{
    public UILabel spyPriceLabel;
    public UILabel pressToSpy;
    public UILabel treasuryLabel;

	// Use this for initialization
	void Start () 
    {
	    if(treasuryLabel != null)
	    {
            treasuryLabel.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Treasury);
	    }

        if (spyPriceLabel != null)
        {
            spyPriceLabel.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Cost);
        }

        if (pressToSpy != null)
        {
            pressToSpy.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GUISpy_PressToSpy);
        }
	}
}
