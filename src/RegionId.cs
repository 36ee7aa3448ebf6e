/*
 * Id of a region (TallenorId): a uint (regions.json "id", 1..N), or noID when none. Two ids are equal
 * when they hold the same value (noID equals noID), so they can be compared with == and used as
 * dictionary keys. toRegion finds the region it names in the current game (GameController).
 */
using System;

public class RegionId : TallenorId
{
	#region Constructors
	public RegionId(uint? val) : base(val)
	{
	}
	public RegionId(uint val) : base(val)
	{
	}
	public RegionId(int val) : base(val)
	{
	}
	#endregion

	#region Public methods
	public Region toRegion()
	{
		if (!valid())
		{
			return null;
		}
		RegionList regions = GameController.Instance.regions;
		return regions == null ? null : regions.regionWithId(this);
	}

	public static RegionId parse(string str)
	{
		return new RegionId(uintNullableFromstr(str));
	}
	#endregion

	#region Equality
	public override bool Equals(object obj)
	{
		RegionId other = obj as RegionId;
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

	public static bool operator ==(RegionId a, RegionId b)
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

	public static bool operator !=(RegionId a, RegionId b)
	{
		return !(a == b);
	}
	#endregion

	#region Implicit operator RegionId
	public static implicit operator RegionId(uint val)
	{
		return new RegionId(val);
	}
	public static implicit operator RegionId(uint? val)
	{
		return new RegionId(val);
	}
	#endregion
}
