/*
 * Start and Update are empty, so the component sets no text.
 */
using UnityEngine;


public class GUIMessageBoxStrings : MonoBehaviour {
	#region Unity3d API functions
	private void Start() {
    } // Start()
	
	private void Update() {
    } // Update()
	#endregion
} // class GUIMessageBoxStrings
