/*
 * Fills one attack row of the war report from a BattleStats object: attacker army and navy counts
 * before and after, losses, a win or lose icon, victory points, the defender's flag and the button
 * colors. The region id stored by updateReport is what onDetails later passes to the registered
 * callback, so the row can open details for that region. Every gain or loss color and icon choice
 * follows attackerWonLastBattle.
 */
using System;
using System.Linq;
using UnityEngine;

public class WarReportEntryAttack: MonoBehaviour
{
	public UISprite winLose;
	public UISprite pvBackground;
	public UISprite attackedNationFlag;
	
	public UILabel attackArmyLost;
	public UILabel attackNavyLost;
	
	public UILabel attackArmyInitial;
	public UILabel attackNavyInitial;
	
	public UILabel attackPV;
	public UILabel attackedRegionName;
	public UILabel attackedRegionTheaterName;
	
	public UIButton detailsButton;
	
	public delegate void DetailsCallback( RegionId regionId);
	public DetailsCallback onDetailsCallback;
	
	/// <summary>
	/// Stays at noID until updateReport runs, so an earlier onDetails call reports noID.
	/// </summary>
	protected RegionId regionId = (RegionId)TallenorId.noID;
	
	void Start ()
	{
		
	}
	
	public void updateReport(Region attackedRegion, BattleStats battleStats)
	{
		if (attackedRegion == null || battleStats == null) return;
		
		regionId = attackedRegion.id;
		
		if (attackedRegionTheaterName != null) {
			attackedRegionTheaterName.text = MonoSingleton<LocalizeManager>.Instance.rmSpace(attackedRegion.theater);
		}
		
		if (attackedRegionName != null) {
			attackedRegionName.text = attackedRegion.name;
		}
		
		if (attackArmyInitial != null) {
			// Shows the initial total and what survived, e.g. 10 army units with 3 lost gives "10
			// -> 7".
			attackArmyInitial.text = string.Format("{0} -> {1}",
				battleStats.totalAttackerUnit(UnitType.Army).ToString(),
				(battleStats.totalAttackerUnit(UnitType.Army) - battleStats.totalAttackerUnitLost(UnitType.Army)).ToString());
		}
		
		if (attackNavyInitial != null) {
			attackNavyInitial.text = string.Format("{0} -> {1}",
				battleStats.totalAttackerUnit(UnitType.Navy).ToString(),
				(battleStats.totalAttackerUnit(UnitType.Navy) - battleStats.totalAttackerUnitLost(UnitType.Navy)).ToString());
		}
		
		if (attackArmyLost != null) {
			// "{Dead}" is passed as an argument rather than written into the format, so its braces
			// appear literally: 3 lost gives "({Dead} 3)".
			attackArmyLost.text = string.Format("({0} {1})","{Dead}", battleStats.totalAttackerUnitLost(UnitType.Army).ToString());
		}
		
		if (attackNavyLost != null) {
			attackNavyLost.text = string.Format("({0} {1})","{Dead}", battleStats.totalAttackerUnitLost(UnitType.Navy).ToString());
		}
		
		if (winLose != null) {
			winLose.spriteName = battleStats.attackerWonLastBattle() ? "Acquired" : "Battle";
			winLose.MakePixelPerfect();
		}
		
		// The defending nation is taken from the last battle round, so the flag and victory points
		// refer to whoever defended at the end.
		Nation attackedNation = battleStats.defenderRegionNationForRound(battleStats.lastBattleRound()).toNation();
		if (attackedNation != null) {
			if (attackPV != null) {
				attackPV.text = battleStats.attackerVP(attackedRegion.id, attackedNation.id).ToString();
				attackPV.color = battleStats.attackerWonLastBattle() ? Preferences.textGainColor : Preferences.textLossColor;
			}
			
			var spriteNames = attackedNationFlag.atlas.GetListOfSprites();
			string spriteName = ResourceManager.flagRoundedNameForNation(attackedNation);
			
			if (spriteNames.Contains(spriteName))
				attackedNationFlag.spriteName = spriteName;
			
			else
				attackedNationFlag.spriteName = "Flag_Random_Rounded";
			
			attackedNationFlag.MakePixelPerfect();
		}
		
		// The hover color is the win or loss background color plus the shared highlight color.
		var buttonColor = battleStats.attackerWonLastBattle() ? Preferences.backgoundGainColor : Preferences.backgroundLossColor;
		detailsButton.defaultColor = buttonColor;
		detailsButton.hover = buttonColor + Preferences.backgroundHighlightAdditonalColor;
	}
	
	public void onDetails() 
	{
		if (onDetailsCallback != null) onDetailsCallback( regionId);
	}
}
