/// <summary>
/// Relation of a nation with another one (Nation relations, NationList.setRelation). Nations start
/// Neutral (Preferences.defaultNationRelation), an attack makes them Enemy, a peace treaty makes
/// them Neutral again.
/// </summary>
public enum NationRelationType
{
	Undefined,
	Neutral,
	Enemy
}
