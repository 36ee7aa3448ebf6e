using UnityEngine;

public class Test2D3D : MonoBehaviour {
	// Use this for initialization
	void Start () {
        Application.LoadLevelAdditive("S_GUI_SpyEcoSubFort");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
