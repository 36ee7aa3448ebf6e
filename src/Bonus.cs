/*
 * One bonus (or malus) held by a nation or a region in its BonusList: what it changes (type), by
 * how much (value, added as it is: a cost malus is positive, a cost bonus negative) and the name
 * of what granted it. Two bonuses with the same type, value, malus flag and name are equal, so the
 * event that granted one can remove it later by building the same bonus again.
 */
using System;

public class Bonus
{
	#region Fields
	protected BonusType pType;
	protected double pValue;
	protected bool pIsMalus;
	protected string pName;
	#endregion

	#region Constructors
	public Bonus()
	{
		pType = BonusType.None;
		pValue = 0d;
		pIsMalus = false;
		pName = string.Empty;
	}

	public Bonus(BonusType type, double bonusValue, bool isMalus, string bonusName)
	{
		pType = type;
		pValue = bonusValue;
		pIsMalus = isMalus;
		pName = bonusName == null ? string.Empty : bonusName;
	}
	#endregion

	#region Public properties
	public BonusType type
	{
		get { return pType; }
	}

	public double value
	{
		get { return pValue; }
	}

	public bool isMalus
	{
		get { return pIsMalus; }
	}

	public string name
	{
		get { return pName; }
	}
	#endregion

	#region Equality
	public override bool Equals(object obj)
	{
		Bonus other = obj as Bonus;
		if (other == null)
		{
			return false;
		}
		return pType == other.pType && pValue == other.pValue && pIsMalus == other.pIsMalus && pName == other.pName;
	}

	public override int GetHashCode()
	{
		return pType.GetHashCode() ^ pValue.GetHashCode() ^ pIsMalus.GetHashCode() ^ (pName == null ? 0 : pName.GetHashCode());
	}
	#endregion
}
