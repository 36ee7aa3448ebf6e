using UnityEngine;


public class GUILanguageBox : MonoBehaviour {
	public GUILanguageBox() {}
	
	#region Buttons behaviors
	public void onClose() {
        MonoSingleton<GameController>.Instance.closeCurrentScene();
    }
	#endregion
} // class GUILanguageBox
