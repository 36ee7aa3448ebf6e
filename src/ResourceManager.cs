using UnityEngine;
using System;

/**
 * A class manage all external resources like .mp3 or .svg file for de/serialize data
 * but could be extleded to all ressource used in the game
 */
public static class ResourceManager
{
	/**
	 * Return a unique flag name (for serialization/deserialization) for a specific nation
	 * @param nationId : a valid nation id
	 */
	public static string flagNameForNation(Nation nation)
	{
		if(nation == null)
		{
			return string.Empty;
		}

		return string.Format("Flag_{0}",(nation.isMinor ? "M1" : nation.alias));
	}

	/**
	* Return a unique rounded flag name (for serialization/deserialization) for a specific nation
	* @param nationId : a valid nation id
	*/
	public static string flagRoundedNameForNation(Nation nation)
	{
		if(nation == null)
		{
			return string.Empty;
		}
		
		return string.Format("Flag_{0}_Rounded",(nation.isMinor ? "M1" : nation.alias));
	}

    /**
     * Return a string recognized by the install font that contains a nation flag icon.
     * @param nationId a TallenorId with an invalid alias or an alias for a Minor nation will return the chosen default Minor flag symbol.
     */
    public static string fontsymbolFlagNameForNation(NationId nationId, bool useMinorFlag = true)
    {
        Nation n = nationId.toNation();
        return useMinorFlag && (n == null || n.isMinor) ? "{n6}" : String.Format("{0}n{1}{2}", "{", nationId.ToString(), "}");   
    }

	/**
	 * Return an unique name (for serialization/deserialization) for a specific theater 
	 * @param regionId the concerned region
	 */
	public static string theaterNameForRegion(Region region)
	{
		if(region == null)
		{
			return string.Empty;
		}

		return string.Format("Theater_{0}", region.theater);
	}
}
