/*
 * Fills one move or attack order row of the war report from a MoveOrderResult: origin and
 * destination region names and theaters, moved army and navy life points, the destination nation's
 * flag, and an icon that marks the order as an attack or a move.
 */
using System;
using System.Linq;
using UnityEngine;

public class WarReportEntryMoveOrder: MonoBehaviour
{	
	public UISprite attackMoveSprite;
	public UISprite destNationFlag;
	public UISprite background;
	
	public UILabel armyMovedCount;
	public UILabel navyMovedCount;
	
	public UILabel originRegionName;
	public UILabel destRegionName;
	
	public UILabel originRegionTheaterName;
	public UILabel destRegionTheaterName;
	
	void Start ()
	{
	}
	
	public void updateReport(MoveOrderResult result) {
		if (result == null) return;
		
		// Each region block is skipped when its id resolves to no region, which leaves those
		// labels as they were.
		Region originRegion = result.originRegion.toRegion();
		if (originRegion != null) {
			if (originRegionName != null) {
				originRegionName.text = originRegion.name;
			}
			
			if (originRegionTheaterName != null) {
				originRegionTheaterName.text = MonoSingleton<LocalizeManager>.Instance.rmSpace(originRegion.theater);
			}
		}
		
		Region destRegion = result.destinationRegion.toRegion();
		if (destRegion != null) {
			if (destRegionName != null) {
				destRegionName.text = destRegion.name;
			}
			if (destRegionTheaterName != null) {
				destRegionTheaterName.text = MonoSingleton<LocalizeManager>.Instance.rmSpace(destRegion.theater);
			}
		}
		
		if (armyMovedCount != null) {
			armyMovedCount.text = result.movedArmyUnitLifePoints.ToString();
		}
		
		if (navyMovedCount != null) {
			navyMovedCount.text = result.movedNavyUnitLifePoints.ToString();
		}
		
		if (destNationFlag != null) {
			// The flag follows the destination nation stored in the result, and falls back to the
			// generic rounded flag when the atlas lacks that sprite.
			string spriteName = ResourceManager.flagRoundedNameForNation(result.destinationNation.toNation());
			var spriteNames = destNationFlag.atlas.GetListOfSprites();
			if ( spriteNames.Contains(spriteName) )
				destNationFlag.spriteName = spriteName ;
			else
				destNationFlag.spriteName = "Flag_Random_Rounded";
			
			destNationFlag.MakePixelPerfect();
		}
		
		if (attackMoveSprite != null) {
			// Only OrderType.Attack gets the attack icon; every other order type shows the move
			// icon.
			attackMoveSprite.spriteName = (result.orderType == OrderType.Attack ? "WarReport_AttackOrder" : "WarReport_MoveOrder");
		}
		
	}
}
