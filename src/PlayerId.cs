/*
 * Id of a player (TallenorId): a uint, or noID when none. Two ids are equal when they hold the same value
 * (noID equals noID), so they can be compared with == and used as dictionary keys. toPlayer finds the
 * player it names in the current game (GameController).
 */
using System;

public class PlayerId : TallenorId
{
	#region Fields
	// Id of the first player of the list (players are numbered from 0, like the nations they play).
	public static readonly PlayerId PlayerIdOne = new PlayerId(0u);
	#endregion

	#region Constructors
	public PlayerId(uint? val) : base(val)
	{
	}
	public PlayerId(uint val) : base(val)
	{
	}
	#endregion

	#region Public methods
	public Player toPlayer()
	{
		if (!valid())
		{
			return null;
		}
		PlayerList players = GameController.Instance.players;
		return players == null ? null : players.playerWithId(this);
	}

	public static PlayerId parse(string str)
	{
		return new PlayerId(uintNullableFromstr(str));
	}
	#endregion

	#region Equality
	public override bool Equals(object obj)
	{
		PlayerId other = obj as PlayerId;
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

	public static bool operator ==(PlayerId a, PlayerId b)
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

	public static bool operator !=(PlayerId a, PlayerId b)
	{
		return !(a == b);
	}
	#endregion

	#region Implicit operator PlayerId
	public static implicit operator PlayerId(uint val)
	{
		return new PlayerId(val);
	}
	public static implicit operator PlayerId(uint? val)
	{
		return new PlayerId(val);
	}
	#endregion
}
