/*
 * Handles the language box buttons: each sets a language on the GameController through
 * onChangeLocalization, and close closes the current scene. The box itself holds no state.
 */
using UnityEngine;


public class GUILanguageBox : MonoBehaviour {
	public GUILanguageBox() {}
	
	#region Buttons behaviors
	/// <summary>
	/// Closes the box through the GameController without a fade.
	/// </summary>
	public void onClose() {
        MonoSingleton<GameController>.Instance.closeCurrentScene();
    }

	// The language buttons, one for each language the box's labels name (GUILanguageBoxStrings).
	public void onEnglish() {
		MonoSingleton<GameController>.Instance.onChangeLocalization(SystemLanguage.English);
	}

	public void onFrench() {
		MonoSingleton<GameController>.Instance.onChangeLocalization(SystemLanguage.French);
	}

	public void onGerman() {
		MonoSingleton<GameController>.Instance.onChangeLocalization(SystemLanguage.German);
	}

	public void onItalian() {
		MonoSingleton<GameController>.Instance.onChangeLocalization(SystemLanguage.Italian);
	}

	public void onSpanish() {
		MonoSingleton<GameController>.Instance.onChangeLocalization(SystemLanguage.Spanish);
	}
	#endregion
} // class GUILanguageBox
