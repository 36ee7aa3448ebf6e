/*
 * Builds a rules tooltip from the string code held by the ShowRulesButton on the same object, and
 * disables itself when that button or its code is absent.
 */
using System;
using UnityEngine;

public class RulesGUIButtonTooltip: TallenorGUITooltip
{
	private ShowRulesButton showRulesButton;
	
	private string wantedLocalizedStringCode = string.Empty;
	
	public RulesGUIButtonTooltip()
	{
	}
	
	void Awake()
	{
		PrepareStrings();
	}
	public void PrepareStrings()
	{
		showRulesButton = GetComponent<ShowRulesButton>();
		
		if (showRulesButton == null) { enabled = false; return; }
		
		wantedLocalizedStringCode = showRulesButton.wantedLocalizedStringCode;
		
		if (wantedLocalizedStringCode == string.Empty) { enabled = false; return; }
		
		// Enum.Parse turns the stored name into a LocalizedStrCode; a name that is not a member of
		// the enum throws ArgumentException.
		var locizedStrCode = (LocalizedStrCode)Enum.Parse(typeof(LocalizedStrCode), wantedLocalizedStringCode);
		
		// The localized Rules_TT_ClickToShow text is used as a format string, with the capitalized
		// localized name of that code as its first argument.
		this.text = string.Format( MonoSingleton<LocalizeManager>.Instance.strFor( LocalizedStrCode.Rules_TT_ClickToShow),
			locizedStrCode.ToString() != string.Empty ? LocalizeManager.firstCharToUpper( MonoSingleton<LocalizeManager>.Instance.strFor(locizedStrCode) ) : string.Empty );
	}
	
	public override void OnTooltip(bool show) {
		// Returns without showing anything when PrepareStrings found no code.
		if (string.IsNullOrEmpty(wantedLocalizedStringCode)) return;

		try {
			base.OnTooltip(show);
		}
		catch (ArgumentException argumentException)
		{
			Debugger.LogWarning( "localizedStringCode:" + 
				wantedLocalizedStringCode +
				" not found, ArgumentException:" +
				argumentException.ToString());
		}
	}
}
