/*
 * Id of an order (TallenorId): a uint, or noID when none. Two ids are equal when they hold the same value
 * (noID equals noID), so they can be compared with == and used as dictionary keys. toOrder finds the
 * order it names in the current game (GameController).
 */
using System;

public class OrderId : TallenorId
{
	#region Constructors
	public OrderId(uint? val) : base(val)
	{
	}
	public OrderId(uint val) : base(val)
	{
	}
	#endregion

	#region Public methods
	/// <summary>
	/// Orders are kept per player, so the player who gave the order is needed to find it.
	/// </summary>
	public Order toOrder(PlayerId pid)
	{
		if (!valid() || pid == null || !pid.valid())
		{
			return null;
		}
		OrderList orders = GameController.Instance.orders;
		Order[] playerOrders = orders == null ? null : orders.ordersForPlayer(pid);
		if (playerOrders == null)
		{
			return null;
		}
		for (int i = 0; i < playerOrders.Length; ++i)
		{
			if (playerOrders[i] != null && playerOrders[i].id == this)
			{
				return playerOrders[i];
			}
		}
		return null;
	}

	public static OrderId parse(string str)
	{
		return new OrderId(uintNullableFromstr(str));
	}
	#endregion

	#region Equality
	public override bool Equals(object obj)
	{
		OrderId other = obj as OrderId;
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

	public static bool operator ==(OrderId a, OrderId b)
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

	public static bool operator !=(OrderId a, OrderId b)
	{
		return !(a == b);
	}
	#endregion

	#region Implicit operator OrderId
	public static implicit operator OrderId(uint val)
	{
		return new OrderId(val);
	}
	public static implicit operator OrderId(uint? val)
	{
		return new OrderId(val);
	}
	#endregion
}
