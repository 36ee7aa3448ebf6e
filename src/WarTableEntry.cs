/*
 * Fills one war table row for a nation: flag, name, score and lead marker, plus a row of enemy
 * flags, each with the year war was declared. Enemy slots are filled in order, and any that are
 * left over are hidden.
 */
using UnityEngine;

public class WarTableEntry: MonoBehaviour
{
	public UISprite nationFlag;
	
	public UISprite nationVsFlagBg;
	public UISprite[] nationVsFlag;
	
	public UILabel[] nationVsDeclarationOfWarYearLabels;
	
	public UISprite leadSprite;
	public UILabel pvLabel;
	public UILabel nationLabel;
	
	void Start ()
	{
	}
	
	public void setNation(Nation nation, bool hasLead = false) {
		if (nation == null) return;
		
		if (nationFlag != null) {
			nationFlag.spriteName = ResourceManager.flagNameForNation(nation) + "_Normal";
		}
		
		if (nationLabel != null) {
			nationLabel.text = nation.nameM ;
		}
		
		if (pvLabel != null) {
			pvLabel.text = nation.pvScore.ToString();
		}
		
		if (leadSprite != null) {
			leadSprite.enabled = hasLead;
		}
		
		var otherNations = nation.nationsInRelationWith(NationRelationType.Enemy);
		if (otherNations == null) return;
		
		var otherNationsCount = otherNations.Length;
		if (nationVsFlag == null) return;
		
		int i;
		int enemyNationIndex = 0;
		// Invalid ids and minor nations are skipped without taking a slot. With four slots and
		// enemies A (minor), B and C, B goes into slot 0 and C into slot 1, and slots 2 and 3 are
		// hidden below.
		for (i = 0; i < otherNationsCount && enemyNationIndex < nationVsFlag.Length; i++) {
			if (!otherNations[i].valid() || 
				otherNations[i].toNation() == null ||
				otherNations[i].toNation().isMinor) continue;

			nationVsFlag[enemyNationIndex].gameObject.SetActive( true );
			nationVsFlag[enemyNationIndex].spriteName = ResourceManager.flagNameForNation(otherNations[i].toNation()) + "_Normal";
			
			var declareTurn = nation.relationTurnWithNation(otherNations[i]);
			declareTurn = MonoSingleton<GameController>.Instance.scenario.turn2Year(declareTurn);
			// Labels are indexed like the flags, so nationVsDeclarationOfWarYearLabels needs at
			// least as many entries as nationVsFlag.
			nationVsDeclarationOfWarYearLabels[enemyNationIndex].gameObject.SetActive( true );
			// A converted year of 0 leaves the label empty.
			nationVsDeclarationOfWarYearLabels[enemyNationIndex].text = declareTurn == 0 ? string.Empty : declareTurn.ToString();
			enemyNationIndex++;
		}
		
		for (; enemyNationIndex < nationVsFlag.Length; enemyNationIndex++) {
			nationVsFlag[enemyNationIndex].gameObject.SetActive( false );
			nationVsDeclarationOfWarYearLabels[enemyNationIndex].gameObject.SetActive( false );
		}
	}
}
