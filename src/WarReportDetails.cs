/*
 * Fills a war report detail panel with a region's nation flag, name and theater, and shows or
 * hides the panel through its alpha.
 */
using System;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class WarReportDetails: MonoBehaviour
{	
	public UISprite nationFlag;
	public UILabel destRegionName;
	public UILabel destRegionTheater;
	
	void Start ()
	{
	}
	
	public void update( RegionId regionId) {
		Region region = regionId.toRegion();
		if (region == null) return;
		
		if (nationFlag != null) {
			string spriteName = ResourceManager.flagRoundedNameForNation(region.nationId.toNation());
			var spriteNames = nationFlag.atlas.GetListOfSprites();
			// Falls back to a generic rounded flag when the atlas lacks this nation's sprite.
			if ( spriteNames.Contains(spriteName) )
				nationFlag.spriteName = spriteName;
			else
				nationFlag.spriteName = "Flag_Random_Rounded";
		}
		
		if (destRegionName != null) {
			destRegionName.text = region.name;
		}
		
		if (destRegionTheater != null) {
			destRegionTheater.text = MonoSingleton<LocalizeManager>.Instance.rmSpace(region.theater);
		}
	}
	
	public void show(Boolean show) {
		UIPanel panel = GetComponent<UIPanel>();
		// Alpha 0 hides the panel visually while it stays active.
		panel.alpha = show ? 1f : 0f;
	}
}
