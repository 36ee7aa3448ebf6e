/*
 * Fills three labels with three fixed localized messages when the scene starts. Unlike the other
 * text setters it assigns without null checks, so each label must be assigned in the scene.
 */
using UnityEngine;

public class Scene_Test_Fonts : MonoBehaviour {
    public UILabel label1;
    public UILabel label2;
    public UILabel label3;
    
	// Use this for initialization
	void Start () {
        label1.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Alert_ConfirmAbandonGame_Msg);
        label2.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Alert_NoHumanPlayerOnLaunchNewGame_Msg);
        label3.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.FlashInfo_REvent_LocalUnrest_Description);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
