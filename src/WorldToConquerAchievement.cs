/*
 * Defines an achievement earned when the nation found by leaderNationAlias has filled at least as
 * many theaters as the scenario lists as conquerable. testAchievement requires the base test
 * before worldConquered, and worldConquered returns false as soon as any lookup comes back null or
 * empty.
 */
using System.Text;

public class WorldToConquerAchievement : TallenorAchievement
{
    public string leaderNationAlias;
    public string[] theaterNamesToConquer;

	public WorldToConquerAchievement():
		base()
	{
		this.type =  AchievementType.WorldToConquer ;
	}

	//--------------------------------------------------------------------
	public override string log()
    {
		var sb = new StringBuilder();
        sb.AppendLine(base.log());
		// Only the alias is added to the base log; the theater names are not printed.
		sb.AppendFormat("\tleaderNationAlias : {0}", leaderNationAlias) ;
        return sb.ToString();
    }
	//--------------------------------------------------------------------
    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
            return false;
        if (!worldConquered(sController))
            return false;
        return true;
    }
	//--------------------------------------------------------------------
    public bool worldConquered(ScenarioController sController)
    {
    	// Without region data, no theater can be counted.
    	if (sController.regions==null)
			return false ;
    	// An alias that matches no nation makes the check fail.
    	Nation leaderNation = sController.nations.nationsWithAlias(leaderNationAlias) ;
    	if (leaderNation==null)
			return false ;
		string[] fullTheaters = sController.regions.theatersFullForNation(leaderNation.id) ;
		if (fullTheaters==null || fullTheaters.Length==0)
			return false ;
        string[] conquerableTheaters =  sController.regions.listConquerableTheaters() ;
		if (conquerableTheaters==null || conquerableTheaters.Length==0)
			return false ;
		// Only the counts are compared, not the theater names. For example, 4 full theaters
		// against 4 conquerable theaters passes, and 3 against 4 fails.
		return fullTheaters.Length>=conquerableTheaters.Length ;
    }
}
