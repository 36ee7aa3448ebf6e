/*
 * Thrown by an order given on a region it can't apply to.
 */
using System;

public class UnvalidRegionException : Exception
{
	public UnvalidRegionException() : base("Region selected is not valid.")
	{
	}
}
