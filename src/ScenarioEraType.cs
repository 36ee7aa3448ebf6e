/// <summary>
/// Era of a scenario (ScenarioModel.eraYears, ScenarioController.scenarioEraByYear/ByMinorPercent).
/// None is what LocalTypes.str2ScenarioEraType gives for an unknown name.
/// </summary>
public enum ScenarioEraType
{
	None = 0,
	Imperialism,
	EmpireExtension,
	Colonialism
}
