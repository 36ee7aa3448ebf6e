using UnityEngine;

public class GUINationInfosTooltipStrings : MonoBehaviour {

    public TallenorGUITooltip	commandIcon;

	// Use this for initialization
	void Start () {
	
	}
}
