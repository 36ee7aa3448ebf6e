/// <summary>
/// Economic or military rank of a region, from Rank_A (richest, strongest) to Rank_D, Rank_0 for none.
/// The rank picks the row of the Preferences tables (economicIncomeValueForRankX..., militaryDefenseValueForRankX...).
/// regions.json stores the name ("economicRank", "militaryRank").
/// </summary>
public enum RegionRankType
{
	Rank_0 = 0,
	Rank_A,
	Rank_B,
	Rank_C,
	Rank_D
}
