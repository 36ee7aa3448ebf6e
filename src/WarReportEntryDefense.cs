/*
 * Fills one defense row of the war report from a BattleStats object: region name and theater,
 * defender victory points, army and navy counts, losses, a win or lose icon, gain or loss colors
 * and the defending nation's flag. Every color and icon choice follows defenderWonLastBattle.
 * Unlike the attack row, it keeps no region id and has no details callback.
 */
using System;
using System.Linq;
using UnityEngine;

public class WarReportEntryDefense: MonoBehaviour
{
	public UISprite winLose;
	public UISprite pvBackground;
	public UISprite attackedNationFlag;
	
	public UILabel defenseArmyLost;
	public UILabel defenseNavyLost;
	
	public UILabel defenseArmyInitial;
	public UILabel defenseNavyInitial;
	
	public UILabel defensePV;
	public UILabel defendedRegionName;
	public UILabel defendedRegionTheaterName;
	
	public UIButton background;
	
	void Start ()
	{
	}
	
	public void updateReport(Region defendedRegion, BattleStats battleStats)
	{
		if (defendedRegion == null || battleStats == null) return;
		
		if (defendedRegionTheaterName != null) {
			defendedRegionTheaterName.text = MonoSingleton<LocalizeManager>.Instance.rmSpace(defendedRegion.theater);
		}
		
		if (defendedRegionName != null) {
			defendedRegionName.text = defendedRegion.name;
		}
		
		if (defensePV != null) {
			defensePV.text = battleStats.totalDefenderVP().ToString();
			defensePV.color = battleStats.defenderWonLastBattle() ? Preferences.textGainColor : Preferences.textLossColor;
		}
		
		// Initial counts come from the first battle round, while losses are totals over all
		// rounds, so the arrow runs from the start of the battle to its end.
		var firstRound = battleStats.firstBattleRound();
		
		if (defenseArmyInitial != null) {
			// E.g. 8 initial army units and 5 lost in total give "8 -> 3".
			defenseArmyInitial.text = string.Format("{0} -> {1}",
				battleStats.initialDefenderUnitForRound(UnitType.Army, firstRound).ToString(),
			    (battleStats.initialDefenderUnitForRound(UnitType.Army, firstRound) - battleStats.totalDefenderUnitLost(UnitType.Army)));
		}
		
		if (defenseNavyInitial != null) {
			defenseNavyInitial.text = string.Format("{0} -> {1}",
				battleStats.initialDefenderUnitForRound(UnitType.Navy, firstRound).ToString(),
			    (battleStats.initialDefenderUnitForRound(UnitType.Navy, firstRound) - battleStats.totalDefenderUnitLost(UnitType.Navy)));
		}
		
		if (defenseArmyLost != null) {
			// The literal "{Dead}" is an argument, so 2 lost prints "({Dead} 2)".
			defenseArmyLost.text = string.Format("({0} {1})","{Dead}", battleStats.totalDefenderUnitLost(UnitType.Army).ToString());
		}
		
		if (defenseNavyLost != null) {
			defenseNavyLost.text = string.Format("({0} {1})","{Dead}", battleStats.totalDefenderUnitLost(UnitType.Navy).ToString());
		}
		
		if (winLose != null) {
			winLose.spriteName = battleStats.defenderWonLastBattle() ? "Acquired" : "Battle";
			winLose.MakePixelPerfect();
		}

		// background has no null check, so it must be assigned before updateReport is called.
		background.defaultColor = battleStats.defenderWonLastBattle() ? Preferences.backgoundGainColor : Preferences.backgroundLossColor;
		
		if (pvBackground != null)
		  pvBackground.color = battleStats.defenderWonLastBattle() ? Preferences.backgoundGainColor : Preferences.backgroundLossColor;
		
		if (attackedNationFlag != null) {
			// The flag shows the nation defending in the final round, using the same lookup as the
			// attack row.
			Nation attackedNation = battleStats.defenderRegionNationForRound(battleStats.lastBattleRound()).toNation();
			if (attackedNation != null) {
				if (defensePV != null) {
					defensePV.text = battleStats.totalDefenderVP().ToString();
				}
				
				var spriteNames = attackedNationFlag.atlas.GetListOfSprites();
				string spriteName = ResourceManager.flagRoundedNameForNation(attackedNation);
				
				// Falls back to the generic rounded flag when the atlas lacks this nation's
				// sprite.
				if (spriteNames.Contains(spriteName))
					attackedNationFlag.spriteName = spriteName;
				
				else
					attackedNationFlag.spriteName = "Flag_Random_Rounded";
			}
		}
	}
}
