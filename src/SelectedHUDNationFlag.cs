/*
 * Opens the nations information GUI when its object is clicked.
 */
using UnityEngine;

public class SelectedHUDNationFlag : MonoBehaviour
{
	private void OnClick()
	{
		GameController.Instance.showGUINationsInfos();
	}
}
