/*
 * Defines an achievement earned when the current player's nation holds every region id listed in
 * regionIdsToConquer. testAchievement first requires the base test, then regionsConquered, and
 * then, only when exclusiveConquests is set, a comparison between the number of regions held and
 * the number of ids in the list.
 */
using System.Linq;
using System.Text;

public class RegionsToConquerAchievement : TallenorAchievement
{
    public uint[] regionIdsToConquer;
    public bool exclusiveConquests;

	public RegionsToConquerAchievement():
		base()
    {
		this.type =  AchievementType.RegionListToConquer ;
    }

	public override string log()
    {
		var sb = new StringBuilder();
        sb.AppendLine(base.log());
		sb.AppendFormat("\tRegionsToConquerAchievement, Count={0}: ", regionIdsToConquer.Length);
        foreach (uint i in regionIdsToConquer)
        {
            // Each stored id is cast to RegionId before it is printed; null and noID entries are
            // skipped, so they never appear in the log line.
            RegionId rId = (RegionId)i;
            if (rId == null || i==TallenorId.noID) 
			    continue;
			// Each region is printed as name(id); when toRegion finds no region, the name part is
			// left empty.
			sb.Append(string.Format("{0}({1})", rId.toRegion()!=null?rId.toRegion().name:string.Empty,i.ToString() ));
        }
        return sb.ToString();
    }

    //--------------------------------------------------------------------
    public override bool testAchievement(ScenarioController sController)
    {
        if (!base.testAchievement(sController))
            return false;
        if (!regionsConquered(sController))
            return false;
        if (exclusiveConquests)
        {
            // Because regionsConquered has already shown that every listed id is held, matching
            // counts mean the nation holds no other region. For example, with 3 listed ids and 4
            // held regions the test fails, and with 3 held regions it passes.
            RegionId[] nationRegions = sController.regions.regionsForNation(sController.players.current.nationId) ;
	    	if (nationRegions.Length==0)
				return false;
            if (regionIdsToConquer.Length != nationRegions.Length)
                return false;
        }
        return true;
    }
    //--------------------------------------------------------------------
    public bool regionsConquered(ScenarioController sController)
    {
        RegionId[] nationRegions = sController.regions.regionsForNation(sController.players.current.nationId) ;
    	// A nation with no regions fails even when every entry in the list is noID.
    	if (nationRegions.Length==0)
			return false;
        foreach (uint i in regionIdsToConquer)
        {
            RegionId rId = (RegionId)i;
            // Null and noID entries are not required, so they never cause a failure.
            if (rId == null || i==TallenorId.noID) continue;
            bool found=false;
			// This is a linear scan of the nation's regions for each listed id, and the first
			// match ends the inner loop.
			foreach (uint _u in nationRegions)
			{
				RegionId _r = (RegionId)_u;
				if (_r==rId) 
				{
					found=true;
					break;
				}
			}
            if (!found)
            {
                return false;
            }
        }
        return true;
    }
}
