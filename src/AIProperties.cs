/*
 * Holds AI tuning values as three immutable value types. AIThresholdProperties gives an unsigned
 * whole number for each of six spending categories, and AIDistKeyPercentProperties gives a float
 * for the same six categories. AIProperties bundles one of each with a per-region garrison count
 * and a protection coefficient. Every field is readonly and is set only by a constructor, so each
 * value is built once and then read through get-only properties.
 */
using UnityEngine;

public struct AIThresholdProperties
{
	private readonly uint pArmy;
	private readonly uint pNavy;
	private readonly uint pFortification;
	private readonly uint pEcoHelp;
	private readonly uint pSpy;
	private readonly uint pSubversion;
	
	/// <summary>
	/// Arguments are read by position as army, navy, fortification, ecoHelp, spy, subversion. The
	/// assignments below run in a different order, but each field takes the argument of its own
	/// name.
	/// </summary>
	public AIThresholdProperties(uint army,uint navy,uint fortification,uint ecoHelp,uint spy,uint subversion)
	{
		this.pArmy = army;
		this.pNavy = navy;
		this.pEcoHelp = ecoHelp;
		this.pSpy = spy;
		this.pFortification = fortification;
		this.pSubversion = subversion;
	}
	
	public uint army { get { return this.pArmy;} }	
	public uint navy { get { return this.pNavy; } }
	public uint fortification { get { return this.pFortification; } }
	public uint ecoHelp { get { return this.pEcoHelp; } }
	public uint spy { get { return this.pSpy; } }
	public uint subversion { get { return this.pSubversion; } }
}

public struct AIDistKeyPercentProperties
{
	private readonly float pArmy;
	private readonly float pNavy;
	private readonly float pFortification;
	private readonly float pEcoHelp;
	private readonly float pSpy;
	private readonly float pSubversion;
	
	/// <summary>
	/// Callers pass the six floats in the same army-to-subversion order, and no range check or
	/// normalisation is done, so nothing here makes them sum to any total.
	/// </summary>
	public AIDistKeyPercentProperties(float army,float navy,float fortification,float ecoHelp,float spy,float subversion)
	{
		pArmy = army;
		pNavy = navy;
		pEcoHelp = ecoHelp;
		pSpy = spy;
		pFortification = fortification;
		pSubversion = subversion;
	}
	
	public float army { get { return pArmy; } }
	public float navy { get { return pNavy; } }
	public float fortification { get { return pFortification; } }
	public float ecoHelp { get { return pEcoHelp; } }
	public float spy { get { return pSpy; } }
	public float subversion { get { return pSubversion; } }
}

public struct AIProperties
{
	private readonly AIDistKeyPercentProperties pDistKeyPercentProp;
	private readonly AIThresholdProperties pThresholdProp;
	private readonly uint pGarrisonLPPerRegions;
	private readonly float pProtectionCoeff;
	
	public AIProperties(AIDistKeyPercentProperties distKeyPercent,AIThresholdProperties threshold,uint garrisonLPPerRegions,float protectionCoeff)
	{
		pDistKeyPercentProp = distKeyPercent;
		pThresholdProp = threshold;
		pGarrisonLPPerRegions = garrisonLPPerRegions;
		pProtectionCoeff = protectionCoeff;
	}
	
	public AIDistKeyPercentProperties distKeyPercentProp { get { return pDistKeyPercentProp; } }
	public AIThresholdProperties thresholdProp { get { return pThresholdProp; } }
	public uint garrisonLPPerRegions { get { return pGarrisonLPPerRegions; } }
	public float protectionCoeff { get{ return pProtectionCoeff; }}
}
