/// <summary>
/// The four seasons of a year: one turn is one season. Spring opens the year (new incomes,
/// advanced commands); LocalTypes.shiftSeasonTypeFrom goes from one to the next.
/// </summary>
public enum SeasonType
{
	Spring = 0,
	Summer = 1,
	Autumn = 2,
	Winter = 3
}
