/*
 * Shows the statistics log text on start and offers buttons that open the war report or close the
 * scene. The log is fetched once with fixed arguments, so it does not refresh while the scene
 * stays open.
 */
using UnityEngine;

public class Statistics : MonoBehaviour {
    public UILabel text;
    
	// Use this for initialization
	void Start () {
        if (text != null) {
            text.text = MonoSingleton<StatisticsManager>.Instance.logStr(0, PlayerId.PlayerIdOne);
        }
    }
    
    public void onShowWarReport() {
        MonoSingleton<GameController>.Instance.showGUIWarReport();
    }
    
    public void onClose() {
        MonoSingleton<GameController>.Instance.closeCurrentScene();
    }
}
