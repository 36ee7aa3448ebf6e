/*
 * Id of a unit (TallenorId): a uint, or noID when none. Two ids are equal when they hold the same value
 * (noID equals noID), so they can be compared with == and used as dictionary keys. toUnit finds the
 * unit it names in the current game (GameController).
 */
using System;

public class UnitId : TallenorId
{
	#region Constructors
	public UnitId(uint? val) : base(val)
	{
	}
	public UnitId(uint val) : base(val)
	{
	}
	#endregion

	#region Public methods
	public Unit toUnit()
	{
		if (!valid())
		{
			return null;
		}
		UnitList units = GameController.Instance.units;
		return units == null ? null : units.unitWithId(this);
	}

	public static UnitId parse(string str)
	{
		return new UnitId(uintNullableFromstr(str));
	}
	#endregion

	#region Equality
	public override bool Equals(object obj)
	{
		UnitId other = obj as UnitId;
		if (object.ReferenceEquals(other, null))
		{
			return false;
		}
		return pId == other.pId;
	}

	public override int GetHashCode()
	{
		return pId.HasValue ? pId.Value.GetHashCode() : -1;
	}

	public static bool operator ==(UnitId a, UnitId b)
	{
		if (object.ReferenceEquals(a, b))
		{
			return true;
		}
		if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null))
		{
			return false;
		}
		return a.pId == b.pId;
	}

	public static bool operator !=(UnitId a, UnitId b)
	{
		return !(a == b);
	}
	#endregion

	#region Implicit operator UnitId
	public static implicit operator UnitId(uint val)
	{
		return new UnitId(val);
	}
	public static implicit operator UnitId(uint? val)
	{
		return new UnitId(val);
	}
	#endregion
}
