using UnityEngine;

public class GUICancelMoveForcesStrings : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
}
