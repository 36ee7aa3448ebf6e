/*
 * Builds the rules web page address from preferences, optional rule names and the user's language,
 * then opens it; also closes the rules scene.
 */
using UnityEngine;

public class Rules : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
	
		public void onClose ()
		{
				MonoSingleton<GameController>.Instance.closeCurrentScene ();
		}
	
		/// <summary>
		/// Each empty name drops its path segment, so rule X with an empty sub-rule gives
		/// root/page/X/?suffix followed by the language code.
		/// </summary>
		public static void OpenWebRule (string ruleName, string subRuleName)
		{
	 		string url = Preferences.rulesRootURL + "/" + Preferences.rulesPageName 
						+ ((ruleName != string.Empty) ? "/" + ruleName : string.Empty)
						+ ((subRuleName != string.Empty) ? "/" + subRuleName : string.Empty)
						+ "/?" + Preferences.rulesLanguageSuffix + systemLanguageToShortLanguageCode(MonoSingleton<GameController>.Instance.userProfile.language);
		Debugger.Log("OpenWebRule:url=" + url);
		if (string.IsNullOrEmpty(url)) {
			return;
		}
		NetUtil.openURL(url);
	}
	
	/// <summary>
	/// Maps six languages to two-letter codes, with Spanish giving "sp". Any other language gives
	/// an empty code, so the URL ends right after the suffix.
	/// </summary>
	static string systemLanguageToShortLanguageCode (SystemLanguage language)
		{
				switch (language) {
				case SystemLanguage.French:
						return "fr";
				case SystemLanguage.Russian:
						return "ru";
				case SystemLanguage.English:
						return "en";
				case SystemLanguage.German:
						return "de";
				case SystemLanguage.Italian:
						return "it";
				case SystemLanguage.Spanish:
						return "sp";
				default:
						return string.Empty;
				}
		}
}
