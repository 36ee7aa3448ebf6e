/*
 * Sets the spent-treasury caption to its localized text at start.
 */
using UnityEngine;

public class GUIBuildForcesStrings : MonoBehaviour {

	//	UI properties
	public UILabel treasurySpent;

	void Start () {
		
		if(treasurySpent != null){
			treasurySpent.text = LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_Spent);
		}
	}
	
}
