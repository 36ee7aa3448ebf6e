/*
 * Immutable pairing of a NationRelationType with the turn number stored alongside it.
 */
using UnityEngine;

public struct NationRelation
{
	private readonly NationRelationType pType;
	private readonly int pTurn;
	
	public NationRelation(NationRelationType type, int turn)
	{
		pType = type;
		pTurn = turn;
	}
	
	public NationRelationType type { get { return pType; } }
	public int turn { get { return pTurn; } }
}
