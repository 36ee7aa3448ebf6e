/*
 * Immutable stats for one unit type of a nation: attack and defence factors, morale, a cost and
 * the starting count, all set once by the constructor.
 */
using UnityEngine;

public struct NationUnitProperties
{
	private readonly int pOffensiveFactor;
	private readonly int pDefensiveFactor;
	private readonly int pMoral;
	private readonly double pCost;
	private readonly uint pInitialCount;
	
	/// <summary>
	/// Arguments run offensive, defensive, moral, cost, then initial count.
	/// </summary>
	public NationUnitProperties(int offFact,int defFact,int moral,double cost,uint initCnt)
	{
		pOffensiveFactor = offFact;
		pDefensiveFactor = defFact;
		pCost = cost;
		pMoral = moral;
		pInitialCount = initCnt;
	}
	
	public int offensiveFactor
	{ get { return pOffensiveFactor; } }
	
	public int defensiveFactor
	{ get { return pDefensiveFactor; } }
	
	public int moral
	{ get {return pMoral; } }
	
	public double cost
	{ get { return pCost; } }

	public uint initialCount
	{ get{ return pInitialCount; } }	
}
