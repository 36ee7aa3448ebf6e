/*
 * Sets each language label of the language box to a localized string at Start, skipping labels not
 * assigned in the scene. The text comes from LocalizeManager at the time Start runs, so the labels
 * show names in whatever language was active when the box opened.
 */
using UnityEngine;


public class GUILanguageBoxStrings : MonoBehaviour {
    
	public UILabel englishLabel;
	public UILabel frenchLabel;
	public UILabel germanLabel;
	public UILabel italianLabel;
	public UILabel spanishLabel;
	
	private void Start() {
		if(this.englishLabel != null) {
			this.englishLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Language_English);
        }
		if(this.frenchLabel != null) {
			this.frenchLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Language_French);
        }
		if(this.germanLabel != null) {
			this.germanLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Language_German);
        }
		if(this.italianLabel != null) {
            this.italianLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Language_Mandarin);
        }
		if(this.spanishLabel != null) {
			this.spanishLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Language_Spanish);
        }
    }
} // class GUILanguageBoxStrings
