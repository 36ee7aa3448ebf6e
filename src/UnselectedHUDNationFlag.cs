/*
 * Opens the war table GUI when its object is clicked.
 */
using UnityEngine;

public class UnselectedHUDNationFlag : MonoBehaviour
{
	
	private void OnClick()
	{
		GameController.Instance.showGUIWarTable();
	}
	
}
