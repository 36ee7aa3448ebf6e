/// <summary>
/// Online stat whose only setting is the API name STAT_COMBATCOUNT.
/// </summary>
public class CombatCountStat : TallenorOnlineStat {
	public CombatCountStat() {
		base.apiName = "STAT_COMBATCOUNT";
	}
}
