//------------------------------------------------------------------------------
// TalleNorStatAndAchievementController
//    Interface of the different stats and achievements management
// 
// Notes : This class must be inherited for each targeted platform
//------------------------------------------------------------------------------
using UnityEngine;
//--------------------------------------------------------------
// TalleNorStatAndAchievementController
//--------------------------------------------------------------
public class TalleNorStatAndAchievementController : MonoBehaviour
{
	public bool isReady=true;
	//==============================================================
	// INIT
	//==============================================================
	public virtual bool initialized
	{
	    // The base getter always reports false; a platform subclass overrides it to report its own
	    // setup state.
	    get
	    {
		    return false;
	    }
	}
	//==============================================================
	void Awake ()
	{	
		// The GameObject is kept across scene loads, so one controller instance outlives scene
		// changes.
		GameObject.DontDestroyOnLoad(this.gameObject);
	}
	//--------------------------------------------------------------
	void Start ()
	{
	}
	//--------------------------------------------------------------
	void Update ()
	{
	}
	//--------------------------------------------------------------
	protected bool initializable()
	{
		// Readiness depends only on NetUtil reporting that the internet is reachable; subclasses
		// can use this before setting themselves up.
		return NetUtil.isInternetReachable();
	}
	//--------------------------------------------------------------
	public virtual void	activate()
	{
	}

	/// <summary>
	/// The base does nothing and always reports success, whatever achievementsTo is set to.
	/// </summary>
	public virtual bool resetAllStats(bool achievementsTo = true)
	{
		return true;
	}	
	//==============================================================
	// ACHIEVEMENTS
	//==============================================================
	public virtual void updateAchievementList()
	{
		// The manager singleton provides the array. Each entry is refreshed in place through
		// updateAchievement, which does nothing in the base class, and then the same array is
		// handed back to the manager.
		TallenorAchievement[] achievements = MonoSingleton<TallenorStatAndAchievementManager>.Instance.listAchievements() ;
		// On a null or empty list the method returns early, so setAchievementList is never called
		// with nothing.
		if (achievements==null || achievements.Length==0)
			return ;
		foreach (TallenorAchievement achievement in achievements)
		{
			updateAchievement(achievement);
		}
		MonoSingleton<TallenorStatAndAchievementManager>.Instance.setAchievementList(achievements) ;
	}

	public virtual void	updateAchievement(TallenorAchievement achievement)
	{
	}

    public virtual void unlockAchievement(TallenorAchievement achievement)
    {
		// This only sets the flag on the object that was passed in; nothing else is notified here.
		achievement.achieved = true ;
    }

	//- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
    public virtual void showAchievementsHomePage()
    {
    }
	//==============================================================
	// STATS !
	//==============================================================
    public void updateStatsList()
    {
		// Stats follow the same pattern as achievements: read the list from the manager, refresh
		// each entry, then hand the array back. The value that updateFloatStat returns is not
		// stored on the stat here.
		TallenorOnlineStat[] stats = MonoSingleton<TallenorStatAndAchievementManager>.Instance.listStats() ;
		if (stats==null || stats.Length==0)
			return ;
		foreach (TallenorOnlineStat stat in stats)
		{
			updateFloatStat(stat);
		}
		MonoSingleton<TallenorStatAndAchievementManager>.Instance.setStatList(stats) ;
    }
	//- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	public float updateFloatStatWithName(string apiName)
	{
	    // The value -666.666 marks a stat that was not found. Since the base getStat always fails,
	    // the base class logs the miss and returns this value.
	    float fvalue = -666.666f;
	    if (!getStat(apiName,out fvalue))
	    	Debugger.Log("No stat found with APIName:"+apiName);
	    return fvalue ;
	}
	//- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - 
	public virtual bool getStat(string pchName, out float pData)
	{
	    // The out parameter must be assigned before returning, so the base fills in the same
	    // not-found value and reports failure.
	    pData = -666.666f;
	    return false;
	}
	//- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	public float updateFloatStat(TallenorOnlineStat stat)
	{
	    return updateFloatStatWithName(stat.apiName) ;
	}
	//- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	public virtual void setStat(TallenorOnlineStat stat, float value)
	{
	}
	//- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	public virtual void setAvgRateStat(TallenorOnlineStat stat, float value1, float value2)
	{
	    // value2 is passed as a float and widened to double. The stat is then read back through
	    // getStat after the update.
	    UpdateAvgRateStat(stat.apiName, value1, value2);
	    float newData = 0;
	    getStat(stat.apiName, out newData);
	}
	//- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	public virtual void UpdateAvgRateStat(string apiName, float value1, double value2)
	{
	}
	//==============================================================
	// OTHERS
	//==============================================================
	public virtual void logUserInfos()
	{
	}
	//- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	public virtual string getUserName()
	{
		// The base has no platform user, so it returns an empty name.
		return string.Empty ;
	}
    //==============================================================
}
