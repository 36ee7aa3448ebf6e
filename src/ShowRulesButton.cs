/*
 * A button that opens the rules web page for its configured rule and sub-rule when clicked. It can
 * also set its own label from a localized string code given by name.
 */
using System;
using UnityEngine;

public class ShowRulesButton : MonoBehaviour
{
	public int wantedTabIndex = -1;
	public string wantedRule = string.Empty;
	public int wantedRuleIndex = -1;
	public string wantedSubRule = string.Empty;
	public string wantedLocalizedStringCode = string.Empty;

	void Awake ()
	{
		PrepareStrings (wantedLocalizedStringCode);
	}

	/// <summary>
	/// Converts the name with Enum.Parse; an empty name or a missing UILabel leaves the label
	/// unchanged.
	/// </summary>
	public void PrepareStrings (string wantedLocalizedStringCode)
	{
		this.wantedLocalizedStringCode = wantedLocalizedStringCode;
		if (string.IsNullOrEmpty(this.wantedLocalizedStringCode))
		{
			return ;
		}
		UILabel label = this.GetComponent<UILabel>();
		if (label == null)
		{
			return ;
		}
		try
		{
			LocalizedStrCode localizedStrCode = (LocalizedStrCode)Enum.Parse(typeof(LocalizedStrCode), this.wantedLocalizedStringCode);
			if (localizedStrCode.ToString() != string.Empty)
			{
				label.text = MonoSingleton<LocalizeManager>.Instance.strFor(localizedStrCode);
			}
		}
		catch (System.ArgumentException e) {
			// A name that matches no enum member throws ArgumentException, which is logged as a
			// warning.
			Debugger.LogWarning("localizedStringCode:" + this.wantedLocalizedStringCode + " not found, ArgumentException:" + e.ToString());
		}
	}

	public void OnClick ()
	{
		// Empty rule names leave their segments out of the URL.
		Rules.OpenWebRule(wantedRule, wantedSubRule);
	}
}
