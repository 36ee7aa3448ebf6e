/// <summary>
/// Category of an achievement (TallenorAchievement.type): what it reads to decide, and so at which
/// moment of the game TallenorStatAndAchievementManager tests it.
/// </summary>
public enum AchievementType
{
	None,
	// counters of the user profile (games launched)
	UserProfileStatistics,
	// units, orders or treasury of the current nation
	NationStatistics,
	// regions or theaters held by the current nation
	RegionStatistics,
	// battles of the statistics
	CombatStatistics,
	// order results of the statistics
	OrdersStatistics,
	// a list of regions to hold
	RegionListToConquer,
	// a list of theaters to hold alone
	TheaterListToConquer,
	// every conquerable theater to fill
	WorldToConquer,
	// a list of other achievements to unlock
	AchievementsCollection
}
