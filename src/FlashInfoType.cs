/// <summary>
/// Kind of a flash info: a random event drawn at the start of a human turn (the pool of
/// TallenorFlashInfoManager and the events kept out of it), a flash info raised by the game itself
/// (elimination, theater completed, peace treaty, scenario intro, report) or a data-driven behavior
/// (FlashInfoBehavior). Saved by name in flashRandomEvent.json.
/// </summary>
public enum FlashInfoType
{
	None,
	// random events of the pool
	EconomicBoom,
	EconomicCrisis,
	NewSourceIron,
	NationalPride,
	LowNatality,
	EnthousiasmNavy,
	EnthousiasmArmy,
	CivilDefense,
	FortRuined,
	Desertion,
	MagazineExplosion,
	LocalUnrest,
	LocalRevolt,
	GeneralUprising,
	ExpansionProtectorat,
	SuperSpy,
	// random events out of the pool
	FalseReports,
	GreatGeneral,
	IndustrialDevelopment,
	NavalSuperiority,
	NewspaperLeak,
	PrivateSponsorship,
	SpyRevealsPlan,
	RegionEconomicChange,
	RegionNationChange,
	// flash infos
	NationEliminated,
	TheaterCompleted,
	PeaceTreaty,
	NationScenarioIntro,
	NationReport,
	// data-driven behaviors
	TreasuryChange,
	UnitForcesChange,
	UnitPropertiesChange
}
