/*
 * Id of a nation (TallenorId): a uint, or noID when none. Two ids are equal when they hold the same value
 * (noID equals noID), so they can be compared with == and used as dictionary keys. toNation finds the
 * nation it names in the current game (GameController).
 */
using System;

public class NationId : TallenorId
{
	#region Constructors
	public NationId(uint? val) : base(val)
	{
	}
	public NationId(uint val) : base(val)
	{
	}
	#endregion

	#region Public methods
	public Nation toNation()
	{
		if (!valid())
		{
			return null;
		}
		NationList nations = GameController.Instance.nations;
		return nations == null ? null : nations.nationWithId(this);
	}

	public static NationId parse(string str)
	{
		return new NationId(uintNullableFromstr(str));
	}
	#endregion

	#region Equality
	public override bool Equals(object obj)
	{
		NationId other = obj as NationId;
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

	public static bool operator ==(NationId a, NationId b)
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

	public static bool operator !=(NationId a, NationId b)
	{
		return !(a == b);
	}
	#endregion

	#region Implicit operator NationId
	public static implicit operator NationId(uint val)
	{
		return new NationId(val);
	}
	public static implicit operator NationId(uint? val)
	{
		return new NationId(val);
	}
	#endregion
}
