/*
 * Thrown by an order that costs more than the player's treasury holds.
 */
using System;

public class NotEnoughTreasuryException : Exception
{
	public NotEnoughTreasuryException() : base("Not enough treasury.")
	{
	}
}
