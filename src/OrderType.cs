/*
 * Kind of an order given by a player. Move and Attack are the two outcomes of a move order (own or
 * free region / foreign region); the others are the Spring commands, each paid from the treasury.
 */
public enum OrderType
{
	Undefined = 0,
	Move,
	Attack,
	Build,
	Fortify,
	Spy,
	EconomicHelp,
	Subversion
}
