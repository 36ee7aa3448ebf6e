/*
 * Has empty Start and Update methods, so it sets no text.
 */
using UnityEngine;

public class GUICombatResultStrings : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	
	}
}
