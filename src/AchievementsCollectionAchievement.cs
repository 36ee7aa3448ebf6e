/*
 * Defines an achievement that is earned only when every achievement named in a list of API names
 * has been unlocked, checked against the manager singleton. Unlike the region and world kinds,
 * testAchievement does not run the base test first; it only forwards to achievementsAllAchieved.
 */
using System.Text;

public class AchievementsCollectionAchievement : TallenorAchievement
{
    public string[] achievementsApiNamesToAchieve;

	public AchievementsCollectionAchievement():
		base()
	{
		this.type =  AchievementType.AchievementsCollection ;
	}

	public override string log()
    {
		var sb = new StringBuilder();
        sb.AppendLine(base.log());
		sb.AppendFormat("\tAchievementsCollectionAchievement, Count={0}: ", achievementsApiNamesToAchieve == null ? 0 : achievementsApiNamesToAchieve.Length);
        return sb.ToString();
    }
    //--------------------------------------------------------------------
    public override bool testAchievement(ScenarioController sController)
    {
        if (!achievementsAllAchieved(sController))
        {
            return false;
        }
        return true;
    }
    //--------------------------------------------------------------------
    public bool achievementsAllAchieved(ScenarioController sController)
    {
    	// A missing or empty list never counts as achieved, so an entry with no names configured
    	// can never unlock.
    	if (achievementsApiNamesToAchieve==null || achievementsApiNamesToAchieve.Length==0) 
			return false ;
		foreach (string apiName in achievementsApiNamesToAchieve)
		{
		    // The loop stops at the first name that is not yet unlocked, so a single locked entry
		    // fails the whole collection.
		    if (!MonoSingleton<TallenorStatAndAchievementManager>.Instance.isAchievementUnlocked(apiName))
		    {
		        return false;
		    }
		}
		return true;
    }
}
