/*
 * Fills one attacking group's detail row: army and navy life points before and after, losses,
 * origin region name and theater, and a background color chosen by whether the group was
 * annihilated.
 */
using UnityEngine;

public class WarReportEntryAttackDetails: MonoBehaviour
{	
	public UISprite background;
	
	public UILabel armyLost;
	public UILabel navyLost;
	
	public UILabel armyInitial;
	public UILabel navyInitial;
	
	public UILabel originRegionName;
	public UILabel originRegionTheater;
	
	void Start ()
	{
	}
	
	public void updateReport(UnitOffenseGroupInfos infos) {
		if (infos == null) return;
		
		// The origin may resolve to no region; the name and theater labels are then left unchanged
		// while the life point labels still update.
		Region originRegion = infos.fromRegionId.toRegion();
			
		if (armyInitial != null) {
			// Shows initial life points minus lost, e.g. 12 and 4 give "12 -> 8".
			armyInitial.text = string.Format("{0} -> {1}",
				infos.lifepointsInitial(UnitType.Army).ToString(),
				(infos.lifepointsInitial( UnitType.Army) - infos.lifepointsLost( UnitType.Army)).ToString());
		}
		
		if (navyInitial != null) {			
			navyInitial.text = string.Format("{0} -> {1}",
				infos.lifepointsInitial( UnitType.Navy).ToString(),
				(infos.lifepointsInitial( UnitType.Navy) - infos.lifepointsLost( UnitType.Navy)).ToString());
		}
		
		if (armyLost != null) {
			armyLost.text = string.Format("({0} {1})","{Dead}", infos.lifepointsLost( UnitType.Army).ToString());
		}
		
		if (navyLost != null) {
			navyLost.text = string.Format("({0} {1})","{Dead}", infos.lifepointsLost( UnitType.Navy).ToString());
		}
		
		
		if (originRegionName != null && originRegion != null) {
			originRegionName.text = originRegion.name;
		}
		
		if (originRegionTheater != null && originRegion != null) {
			originRegionTheater.text = MonoSingleton<LocalizeManager>.Instance.rmSpace(originRegion.theater);
		}
		
		if (background != null) {
			// An annihilated group gets the loss background, any other group the gain background.
			background.color = infos.annihilated ? Preferences.backgroundLossColor : Preferences.backgoundGainColor;
		}
	}
}
