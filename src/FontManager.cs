/*
 * Keeps the bitmap fonts of the labels, loaded by name from the resources (Fonts/<name>), and
 * gives the font of the current language when that language has its own
 * (Fonts/Font_<SystemLanguage>, e.g. for alphabets the labels' fonts lack); without one, labels
 * keep their own font.
 */
using System.Collections.Generic;
using UnityEngine;

public class FontManager : MonoSingleton<FontManager>
{
	protected const string fontsDirName = "Fonts";
	protected const string localeFontPrefix = "Font_";

	protected Dictionary<string, UIFont> pLoadedFonts = new Dictionary<string, UIFont>();

	public void loadFont(string name)
	{
		if (string.IsNullOrEmpty(name) || pLoadedFonts.ContainsKey(name))
		{
			return;
		}
		UIFont font = null;
		GameObject fontObject = Resources.Load(SystemUtil.combineResourcesPath(fontsDirName, name, string.Empty)) as GameObject;
		if (fontObject != null)
		{
			font = fontObject.GetComponent<UIFont>();
		}
		pLoadedFonts[name] = font;
	}

	public UIFont getLoadedFont(string name)
	{
		UIFont font;
		if (string.IsNullOrEmpty(name) || !pLoadedFonts.TryGetValue(name, out font))
		{
			return null;
		}
		return font;
	}

	public UIFont getLocaleFont()
	{
		string name = localeFontPrefix + MonoSingleton<LocalizeManager>.Instance.currentLocale.ToString();
		loadFont(name);
		return getLoadedFont(name);
	}
}
