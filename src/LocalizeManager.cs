/*
 * Holds the strings for the active language and formats numbers and currency for display.
 * setLocale stores the language and reloads the strings from the localization data file, where
 * each top-level key is a SystemLanguage name holding a "game" table of string codes. strFor then
 * looks codes up in that table, falling back to a given default or the code's name when nothing is
 * loaded or the code is absent. Awake picks the device language only if no locale was set earlier.
 * The static number and currency formatters keep no state and use the invariant culture, so their
 * digit grouping does not follow currentLocale.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine; // Don't forget the 'using UnityEngine;' line

/// <summary>
///  Permet de mettre à disposition les différentes chaines de caractères dépendants de la langue active
///  Permet d'effectuer à terme tous les changements de devise, unité de mesures, etc...
/// </summary>
public class LocalizeManager : MonoSingleton<LocalizeManager> {
	
	/// <summary>
	/// Null until the first load reaches the fill step; every file key that names no
	/// LocalizedStrCode lands in the single None entry.
	/// </summary>
	protected Dictionary<LocalizedStrCode, string> pLocalizedStrings;

	private static SystemLanguage defaultLocale = SystemLanguage.English;
	public SystemLanguage currentLocale {get; protected set;}

	private void Awake()
	{
		// An unassigned currentLocale holds the enum's zero value, which in Unity's SystemLanguage
		// is Afrikaans, so this branch runs only while no locale has been set before Awake.
		if (currentLocale == SystemLanguage.Afrikaans)
		{
			setLocale(Application.systemLanguage);
		}
	}

	public string rmSpace(string str)
	{
		// Underscores become spaces before trimming, so "_Hello_World_" gives "Hello World"; null
		// or empty input gives an empty string.
		return string.IsNullOrEmpty(str) ? string.Empty : str.Replace('_', ' ').Trim();
	}
	
	public string strFor(LocalizedStrCode strCode, string defaultStr = null)
	{
		// When nothing is loaded yet or the code is missing, the result is the caller's defaultStr
		// if one is given, else the enum name, such as "GeneralStrings_Season_Spring".
		if(pLocalizedStrings == null || 
		   !pLocalizedStrings.ContainsKey(strCode))
		{
			return defaultStr ?? strCode.ToString();
		}
		
		return pLocalizedStrings[strCode];
	}

	public static string formatLocalDevise(int value)
	{
		// Prefixes Preferences.defaultDevise and a space to the value grouped by the invariant N0
		// format, so 1234567 gives the prefix followed by "1,234,567". The overloads below differ
		// only in input type, and a null uint? is shown as 0.
		return Preferences.defaultDevise + " " + 
			value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string formatLocalDevise(uint value)
	{
		return Preferences.defaultDevise + " " + 
			value.ToString("N0", CultureInfo.InvariantCulture);
	}
	
	public static string formatLocalDevise(uint? value)
	{
		return Preferences.defaultDevise + " " + 
			(value ?? 0).ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string formatLocalDevise(long value)
	{
		return Preferences.defaultDevise + " " + 
			value.ToString("N0", CultureInfo.InvariantCulture);
	}
	
	public static string formatLocalDevise(ulong value)
	{
		return Preferences.defaultDevise + " " + 
			value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string formatLocalNumberThousand2K(int value)
	{
		// Values of 1000 and above are divided by 1000 with integer truncation, so 1999 gives "1K"
		// and 1234567 gives "1,234K"; values below 1000, negatives included, are printed in full.
		if(value >= 1000)
		{
			value /= 1000;
			return string.Format("{0}K", 
			                     value.ToString("N0", CultureInfo.InvariantCulture));
		}
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string formatLocalNumberThousand2K(uint value)
	{
		if(value >= 1000)
		{
			value /= 1000;
			return string.Format("{0}K", 
			                     value.ToString("N0", CultureInfo.InvariantCulture));
		}
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string formatLocalNumber(int value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string formatLocalNumber(uint value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string formatLocalNumber(double value)
	{
		// N2 rounds to two decimals with grouping, so 1234.567 gives "1,234.57".
		return value.ToString("N2", CultureInfo.InvariantCulture);
	}

	public string seasonType2LocalizedStr(SeasonType type)
	{
		if (type == SeasonType.Spring)
			return strFor(LocalizedStrCode.GeneralStrings_Season_Spring);
		if (type == SeasonType.Autumn)
			return strFor(LocalizedStrCode.GeneralStrings_Season_Autumn);
		if (type == SeasonType.Winter)
			return strFor(LocalizedStrCode.GeneralStrings_Season_Winter);
		if (type == SeasonType.Summer)
			return strFor(LocalizedStrCode.GeneralStrings_Season_Summer);
		// Any value other than the four seasons returns an empty string.
		return string.Empty;
	}
	public string regionLandType2LocalizedStr(RegionLandType regionLandType)
	{
		// Only exact matches count: a value combining several land flags matches none of these and
		// returns an empty string, while Undefined shows the impassable text.
		if(regionLandType == RegionLandType.Desert)
			return strFor(LocalizedStrCode.GeneralStrings_LandType_Desert);
		if(regionLandType == RegionLandType.Forest)
			return strFor(LocalizedStrCode.GeneralStrings_LandType_Forest);
		if(regionLandType == RegionLandType.Jungle)
			return strFor(LocalizedStrCode.GeneralStrings_LandType_Jungle);
		if(regionLandType == RegionLandType.Mountain)
			return strFor(LocalizedStrCode.GeneralStrings_LandType_Mountain);
		if(regionLandType == RegionLandType.Plain)
			return strFor(LocalizedStrCode.GeneralStrings_LandType_Plain);
		if(regionLandType == RegionLandType.Undefined)
			return strFor(LocalizedStrCode.GeneralStrings_LandType_Impassable);
		if(regionLandType == RegionLandType.Water)
			return strFor(LocalizedStrCode.GeneralStrings_LandType_Water);
		return string.Empty;
	}

	public static string firstCharToUpper(string str)
	{
		if (string.IsNullOrWhiteSpace(str))
			return string.Empty; 

		str = str.Trim();
		// The trimmed string keeps its first character upper-cased and the rest lower-cased, so "
		// hELLO wORLD " gives "Hello world"; ToUpper and ToLower use the current culture.
		str = string.Format("{0}{1}", 
		                    str.Substring(0,1).ToUpper(), 
		                    str.Substring(1).ToLower());
		return str;
	}

	public void setLocale(SystemLanguage newLocale)
	{	
		// Every call rereads the whole localization file, even when the language is unchanged.
		currentLocale = newLocale;
		loadLocalizedStrings();
	}

	protected static int localizedStrCode2Int(LocalizedStrCode l)
	{
		return (int)l;
	}
	
	protected static LocalizedStrCode int2LocalizedStrCode(int l)
	{
		return (LocalizedStrCode)System.Enum.ToObject(typeof(LocalizedStrCode), l);
	}
	
	protected static LocalizedStrCode str2LocalizedStrCode(string l)
	{
		try
		{
			return (LocalizedStrCode)System.Enum.Parse(typeof(LocalizedStrCode), l);
		}
		catch
		{
			return LocalizedStrCode.None;
		}
	}
	
	public static SystemLanguage strToSystemLanguage(string l)
	{
		// No fallback here: an unknown name throws ArgumentException.
		return (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), l);
	}

	protected bool loadLocalizedStrings()
	{
		string configDir = Preferences.pathToGameDefaultConfigDir;
		
		string filePath = SystemUtil.combinePath(
		                               configDir, 
		                               Preferences.localizationGameDataFileName,
		                               string.Empty,
		                               string.Empty);
		
		Dictionary<string, object> locales = ParserUtil.load(filePath);

		// A null result returns before pLocalizedStrings is touched, so any strings loaded earlier
		// stay in use.
		if (locales == null)
		{
			Debugger.LogError("LocalizeManager >> loadLocalizedStrings : error using 'ParserUtil.load' on file :" + filePath);
			return false;
		}

		if (!locales.ContainsKey(currentLocale.ToString()))
		{
			Debugger.LogError("LocalizeManager >> loadLocalizedStrings : can't find localString ('"+ currentLocale.ToString() +"') on file :" + filePath + 
			                  " ; switching to defaultLocale="+ defaultLocale);

			// setLocale switches to the default language and runs a nested full load. This call
			// then continues with the new currentLocale, so the default table is read again below.
			setLocale(defaultLocale);
		}

		// Each locale entry must itself be a dictionary holding a "game" table of code names
		// mapped to text.
		locales = locales[currentLocale.ToString()] as Dictionary<string, object>;

		if (!locales.ContainsKey("game"))
		{
			Debugger.LogError("LocalizeManager >> loadLocalizedStrings : can't find 'game' Key on dictionnary on file :" + filePath);
			return false;
		}

		locales = locales["game"] as Dictionary<string, object>;

		// récupération de la liste des strings contenu dans ce fichier qui sont utilisée pour le fonctionnement global du jeu
		if (pLocalizedStrings == null)
		{
			pLocalizedStrings = new Dictionary<LocalizedStrCode, string>();	
		}
		// Cleared before filling so that strings from a previous language never survive a switch.
		pLocalizedStrings.Clear();

		foreach(KeyValuePair<string, object> entry in locales)
		{
			// All keys that name no LocalizedStrCode map to None, so the last of them wins; each
			// value is turned into a string and passed through TextParserUtil.parse before it is
			// stored.
			pLocalizedStrings[str2LocalizedStrCode(entry.Key)] = TextParserUtil.parse(entry.Value.ToString());
		}

		return true;
	}
}
