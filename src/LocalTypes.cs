/*
 * Converts the game's enumerations to and from int and string forms, and adds a few helpers built
 * on those conversions: random picks, cyclic stepping, dice rolls and a '|'-joined text form for
 * combinable land types. The int2... methods use Enum.ToObject, so an int that matches no declared
 * member passes through as an unnamed value instead of failing. Most str2... parsers catch any
 * parse failure and return a per-enum fallback, so a caller that needs to detect bad input must
 * compare against that fallback. Besides the two shared constants the class keeps no state, so its
 * methods can be called in any order.
 */
using System;

public static class LocalTypes
{
	/// <summary>
	/// Shared sentinel meaning that no identifier is set.
	/// </summary>
	public static int noID = -1;
	/// <summary>
	/// regionLandType2Str joins land type names with this character and str2RegionLandType splits
	/// on it, so both always agree on the separator.
	/// </summary>
	public static char defaultStrSeparator = '|';
	//////////////////////////////////////////////////////////////////////
	// Enumeration
	//////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Type de connection entre deux région
	/// </summary>
	public static int regionConnectionType2Int(RegionConnectionType c)
	{
		return (int)c;
	}

	public static RegionConnectionType int2RegionConnectionType(int c)
	{
		// Enum.ToObject does not validate, so an int with no matching member yields an unnamed
		// RegionConnectionType instead of throwing; every int2... method below behaves the same
		// way.
		return (RegionConnectionType)System.Enum.ToObject(typeof(RegionConnectionType), c);
	}
	
	public static RegionConnectionType str2RegionConnectionType(string c)
	{
		// Enum.Parse is case-sensitive and also accepts numeric text such as "2"; a null, empty or
		// unknown name throws, and the catch maps all of these to Undefined. The other str2...
		// methods follow this pattern, each with its own fallback.
		try
		{
			return (RegionConnectionType)System.Enum.Parse(typeof(RegionConnectionType), c);
		}
		catch
		{
			return RegionConnectionType.Undefined;
		}
	}

	public static bool isAdjacent(RegionConnectionType c)
	{
		// Only these two kinds count as adjacent; every other connection type, including
		// Undefined, returns false.
		return c == RegionConnectionType.AdjacentGround || c == RegionConnectionType.AdjacentSeaGround;
	}

	/// <summary>
	/// Type d'une commande/d'une action.
	/// </summary>
	public static int orderType2Int(OrderType o)
	{
		return (int)o;
	}

	public static OrderType int2OrderType(int o)
	{
		return (OrderType)System.Enum.ToObject(typeof(OrderType), o);
	}
	
	public static OrderType str2OrderType(string o)
	{
		try
		{
			return (OrderType)System.Enum.Parse(typeof(OrderType), o);
		}
		catch
		{
			return OrderType.Undefined;
		}
	}

	/// <summary>
	/// Type d'epoque d'un scénario
	/// </summary>
	public static int scenarioEraTypee2Int(ScenarioEraType s)
	{
		return (int)s;
	}

	public static ScenarioEraType int2ScenarioEraType(int s)
	{
		return (ScenarioEraType)System.Enum.ToObject(typeof(ScenarioEraType), s);
	}
	
	public static ScenarioEraType str2ScenarioEraType(string s)
	{
		try
		{
			return (ScenarioEraType)System.Enum.Parse(typeof(ScenarioEraType), s);
		}
		catch
		{
			return ScenarioEraType.None;
		}
	}

	/// <summary>
	/// Type de relation possible entre deux nation/faction
	/// </summary>
	public static int nationRelationType2Int(NationRelationType n)
	{
		return (int)n;
	}

	public static NationRelationType int2NationRelationType(int n)
	{
		return (NationRelationType)System.Enum.ToObject(typeof(NationRelationType), n);
	}
	
	public static NationRelationType str2NationRelationType(string n)
	{
		try
		{
			return (NationRelationType)System.Enum.Parse(typeof(NationRelationType), n);
		}
		catch
		{
			return NationRelationType.Undefined;
		}
	}

	/// <summary>
	/// Type des etats de conflit entre deux nations
	/// </summary>
	/// <param name="n"></param>
	/// <returns></returns>
	public static int nationConflictStateType2Int(NationConflictStateType n)
	{
		return (int)n;
	}

	public static NationConflictStateType int2NationConflictStateType(int n)
	{
		return (NationConflictStateType)System.Enum.ToObject(typeof(NationConflictStateType), n);
	}
	
	public static NationConflictStateType str2NationConflictStateType(string n)
	{
		try
		{
			return (NationConflictStateType)System.Enum.Parse(typeof(NationConflictStateType), n);
		}
		catch
		{
			return NationConflictStateType.Undefined;
		}
	}

	/// <summary>
	/// Type de FlashnInfo
	/// </summary>
	/// <param name="r"></param>
	/// <returns></returns>
	public static int randomEventType2Int(FlashInfoType r)
	{
		return (int)r;
	}

	public static FlashInfoType int2FlashInfoType(int r)
	{
		return (FlashInfoType)System.Enum.ToObject(typeof(FlashInfoType), r);
	}
	
	public static FlashInfoType str2FlashInfoType(string r)
	{
		// This parser has no try/catch: an unknown or empty name throws ArgumentException and null
		// throws ArgumentNullException to the caller, instead of returning a fallback.
		return (FlashInfoType)System.Enum.Parse(typeof(FlashInfoType), r);
	}

	/// <summary>
	/// Type de rank d'une region
	/// </summary>
	/// <param name="r"></param>
	/// <returns></returns>
	public static int regionRankTypeType2Int(RegionRankType r)
	{
		return (int)r;
	}

	public static RegionRankType int2RegionRankType(int r)
	{
		return (RegionRankType)System.Enum.ToObject(typeof(RegionRankType), r);
	}
	
	public static RegionRankType str2RegionRankType(string r)
	{
		try
		{
			return (RegionRankType)System.Enum.Parse(typeof(RegionRankType), r);
		}
		catch
		{
			// The fallback is an ordinary rank rather than an Undefined marker, so bad input
			// cannot be told apart from a stored Rank_0.
			return RegionRankType.Rank_0;
		}
	}

	/// <summary>
	/// Type des des dice
	/// </summary>
	/// <param name="d"></param>
	/// <returns></returns>
	public static int diceType2Int(DiceType d)
	{
		return (int)d;
	}
	
	public static DiceType int2DiceType(int d)
	{
		return (DiceType)System.Enum.ToObject(typeof(DiceType), d);
	}
	
	public static DiceType str2DiceType(string d)
	{
		try
		{
			return (DiceType)System.Enum.Parse(typeof(DiceType), d);
		}
		catch
		{
			return DiceType.DICE_Undefined;
		}
	}

	public static int diceRandomValue(DiceType d)
	{
		// Undefined returns 0 without drawing, so it never reaches the random call.
		if (d == DiceType.DICE_Undefined)
			return 0;

		// The member's integer value is the upper bound passed to SystemUtil.randomRange, with 1
		// as the lower bound, so each DiceType's number sets the range of its roll.
		return SystemUtil.randomRange(1, diceType2Int(d));
	}

	/// <summary>
	/// Type des flags d'une nation
	/// </summary>
	/// <param name="n"></param>
	/// <returns></returns>
	public static int nationFlagType2Int(NationFlagType n)
	{
		return (int)n;
	}
	
	public static NationFlagType int2NationFlagType(int n)
	{
		return (NationFlagType)System.Enum.ToObject(typeof(NationFlagType), n);
	}
	
	public static NationFlagType str2NationFlagType(string n)
	{
		try
		{
			return (NationFlagType)System.Enum.Parse(typeof(NationFlagType), n);
		}
		catch
		{
			return NationFlagType.Undefined;
		}
	}

	public static NationFlagType shiftNationFlagTypeFrom(NationFlagType n)
	{
		int nLen = System.Enum.GetValues(typeof(NationFlagType)).Length;
		// Steps to the next value and wraps by member count: with four members numbered 0 to 3,
		// value 3 gives (3 + 1) % 4 = 0. This relies on members being numbered contiguously from
		// 0; otherwise the result can be an unnamed value.
		int n2i = (nationFlagType2Int(n) + 1) % nLen;
		return int2NationFlagType(n2i);
	}

	/// <summary>
	/// Type des régions
	/// </summary>
	/// <param name="r"></param>
	/// <returns></returns>
	public static int regionType2Int(RegionType r)
	{
		return (int)r;
	}
	
	public static RegionType int2RegionType(int r)
	{
		return (RegionType)System.Enum.ToObject(typeof(RegionType), r);
	}
	
	public static RegionType str2RegionType(string r)
	{
		try
		{
			return (RegionType)System.Enum.Parse(typeof(RegionType), r);
		}
		catch
		{
			return RegionType.Undefined;
		}
	}

	/// <summary>
	/// Type de terrain d'une région
	/// </summary>
	/// <param name="l"></param>
	/// <returns></returns>
	public static int regionLandType2Int(RegionLandType l)
	{
		return (int)l;
	}
	
	public static RegionLandType int2RegionLandType(int l)
	{
		return (RegionLandType)System.Enum.ToObject(typeof(RegionLandType), l);
	}

	public static string regionLandType2Str(RegionLandType l)
	{
		// GetValues returns members sorted by value, so names in the output follow value order.
		RegionLandType[] possibleLandTypes = System.Enum.GetValues(typeof(RegionLandType)) as RegionLandType[];
		string result = string.Empty;
		// Undefined returns its own name directly, because the loop below uses Undefined as the
		// "no shared bit" result and would not name it.
		if (l == RegionLandType.Undefined)
			return System.Enum.GetName(typeof(RegionLandType), RegionLandType.Undefined);

		foreach (RegionLandType r_ in possibleLandTypes)
		{
			// A member is listed when it shares any bit with l, including a member that combines
			// several bits. Each name is followed by the separator, so a non-empty result always
			// ends with '|'.
			if ((r_ & l) != RegionLandType.Undefined) 
				result += r_.ToString() + LocalTypes.defaultStrSeparator;
		}
		return result;
	}
	
	public static RegionLandType str2RegionLandType(string l)
	{
		// l must not be null. Each piece is trimmed, so "Forest | Plain" parses the same as
		// "Forest|Plain".
		string[] cutedL = l.Split(LocalTypes.defaultStrSeparator);
		RegionLandType result = RegionLandType.Undefined;
		if (cutedL.Length == 0)
			return result;


		foreach (string s in cutedL)
		{
			try
			{
				RegionLandType r = (RegionLandType)System.Enum.Parse(typeof(RegionLandType), s.Trim());
				// Enum.Parse accepts numeric text, so this check drops numbers that match no named
				// member instead of OR-ing unknown bits into the result.
				if (System.Enum.IsDefined(typeof(RegionLandType), r))
				{
					// Pieces are OR-ed together, so two names give both flags set and a repeated
					// name changes nothing.
					result |= r;
				}
			}
			catch (System.ArgumentException)
			{
				// A piece that fails to parse, including the empty piece after a trailing '|', is
				// logged and skipped; the remaining pieces still count.
				Debugger.LogError("Error : " + s + " n'existe pas dans le type RegionLandType");
			}
		}
		return result;
	}

	public static int regionAnchorType2Int(RegionAnchorType r)
	{
		return (int)r;
	}

	public static RegionAnchorType int2RegionAnchorType(int r)
	{
		return (RegionAnchorType)System.Enum.ToObject(typeof(RegionAnchorType), r);
	}

	public static RegionAnchorType str2RegionAnchorType(string r)
	{
		try
		{
			return (RegionAnchorType)System.Enum.Parse(typeof(RegionAnchorType), r);
		}
		catch
		{
			return RegionAnchorType.Undefined;
		}
	}

	/// <summary>
	/// Type des unités
	/// </summary>
	/// <param name="u"></param>
	/// <returns></returns>
	public static int unitType2Int(UnitType u)
	{
		return (int)u;
	}
	
	public static UnitType int2UnitType(int u)
	{
		return (UnitType)System.Enum.ToObject(typeof(UnitType), u);
	}
	
	public static UnitType str2UnitType(string u)
	{
		try
		{
			return (UnitType)System.Enum.Parse(typeof(UnitType), u);
		}
		catch
		{
			return UnitType.None;
		}
	}

	/// <summary>
	/// Type des joueurs
	/// </summary>
	/// <param name="p"></param>
	/// <returns></returns>
	public static int playerType2Int(PlayerType p)
	{
		return (int)p;
	}
	
	public static PlayerType int2PlayerType(int p)
	{
		return (PlayerType)System.Enum.ToObject(typeof(PlayerType), p);
	}
	
	public static PlayerType str2PlayerType(string p)
	{
		try
		{
			return (PlayerType)System.Enum.Parse(typeof(PlayerType), p);
		}
		catch
		{
			return PlayerType.Disabled;
		}
	}

	/// <summary>
	/// Cycles player types in the same way as shiftNationFlagTypeFrom, by (value + 1) modulo the
	/// member count.
	/// </summary>
	public static PlayerType shiftPlayerTypeFrom(PlayerType p)
	{
		int pLen = System.Enum.GetValues(typeof(PlayerType)).Length;
		int p2i = (playerType2Int(p) + 1) % pLen;
		return int2PlayerType(p2i);
	}

	/// <summary>
	/// Type des saisons
	/// </summary>
	/// <param name="s"></param>
	/// <returns></returns>
	public static int seasonType2Int(SeasonType s)
	{
		return (int)s;
	}

	public static SeasonType int2SeasonType(int s)
	{
		return (SeasonType)System.Enum.ToObject(typeof(SeasonType), s);
	}

	public static SeasonType str2SeasonType(string s)
	{
		try
		{
			return (SeasonType)System.Enum.Parse(typeof(SeasonType), s);
		}
		catch
		{
			// Unlike most parsers here, the fallback is a real season, so bad input cannot be told
			// apart from a stored Spring.
			return SeasonType.Spring;
		}
	}

	/// <summary>
	/// Declared with this, so it can also be called as season.shiftSeasonTypeFrom(). It wraps like
	/// the other shift methods: the member with the highest value steps to value 0.
	/// </summary>
	public static SeasonType shiftSeasonTypeFrom(this SeasonType s)
	{
		int sLen = System.Enum.GetValues(typeof(SeasonType)).Length;
		int s2i = (seasonType2Int(s) + 1) % sLen;
		return int2SeasonType(s2i);
	}

	/// <summary>
	/// Niveaux de difficulté
	/// </summary>
	/// <param name="d"></param>
	/// <returns></returns>
	public static int difficultyLevel2Int(DifficultyLevel d)
	{
		return (int)d;
	}

	public static DifficultyLevel int2DifficultyLevel(int d)
	{
		return (DifficultyLevel)System.Enum.ToObject(typeof(DifficultyLevel), d);
	}

	public static DifficultyLevel str2DifficultyLevel(string d)
	{
		try
		{
			return (DifficultyLevel)System.Enum.Parse(typeof(DifficultyLevel), d);
		}
		catch
		{
			return DifficultyLevel.Easy;
		}
	}

	/// <summary>
	/// Facteur d'IA sur le nombre d'unité
	/// </summary>
	/// <param name="n"></param>
	/// <returns></returns>
	public static int nationAIUnitFactor2int(NationAIUnitFactor n)
	{
		return (int)n;
	}
	
	public static NationAIUnitFactor int2NationAIUnitFactor(int n)
	{
		return (NationAIUnitFactor)System.Enum.ToObject(typeof(NationAIUnitFactor), n);
	}

	/// <summary>
	/// Generic
	/// </summary>
	public static T random<T>() where T : struct, IConvertible
	{
		Array cfs_ = System.Enum.GetValues( typeof( T ) );
		// The index is drawn by SystemUtil.randomRange with bounds 0 and Length - 1, then the
		// member at that index is cast back to T.
		return (T) cfs_.GetValue( SystemUtil.randomRange(0, cfs_.Length - 1) );
	}

	public static int enumType2Int<T>(T v) where T : struct, IConvertible
	{
		// Convert.ToInt32 throws OverflowException when an enum's underlying value lies outside
		// the int range.
		return Convert.ToInt32(v);
	}

	public static T int2EnumType<T>(int v) where T : struct, IConvertible
	{
		return (T) System.Enum.ToObject(typeof(T), v);
	}

	/// <summary>
	/// Generic form of the str2... methods with a caller-chosen fallback: any parse exception
	/// returns defaultVal.
	/// </summary>
	public static T str2EnumType<T>(string v, T defaultVal) where T : struct, IConvertible
	{
		try
		{
			return (T) System.Enum.Parse(typeof(T), v);
		}
		catch
		{
			return defaultVal;
		}
	}

	public static System.Collections.Generic.Dictionary<int, string> enum2Dictionary<T>() where T : struct
	{
		System.Collections.Generic.Dictionary<int, string> result = new System.Collections.Generic.Dictionary<int, string>();
		foreach (object o in System.Enum.GetValues(typeof(T)))
		{
			try
			{
				// A member whose value does not fit an int is skipped by the empty catch, and
				// members that share one value collapse into a single key.
				int t = Convert.ToInt32(
					         o, 
					         System.Globalization.CultureInfo.InvariantCulture);
				result[t] = o.ToString();
			}
			catch 
			{
			}
		}
		return result;
	}

	public static T[] enum2ValuesArray<T>() where T : struct
	{
		// At runtime Enum.GetValues returns a T[], so the as-cast yields the typed array, sorted
		// by value.
		return System.Enum.GetValues(typeof(T)) as T[];
	}
}
