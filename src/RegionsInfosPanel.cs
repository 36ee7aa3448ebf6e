/*
 * Mirrors this panel's enabled state onto tweeningPanel. Enabling plays its UIPlayTween forward
 * and disabling plays it back; without a UIPlayTween, the panel is simply activated or
 * deactivated.
 */
using UnityEngine;


public class RegionsInfosPanel : MonoBehaviour
{
	public GameObject tweeningPanel;
	
	void OnEnable()
	{
		Debugger.Log("OnEnable");
		if (tweeningPanel != null)
		{
			UIPlayTween playTween = tweeningPanel.GetComponent<UIPlayTween>();
			Debugger.Log("(playTween == null) ? "+(playTween == null));
			if (playTween == null) {	tweeningPanel.SetActive(true); }
			else { playTween.Play(true); }
		}
	}

	void OnDisable ()
	{
		Debugger.Log("OnDisable");
		if (tweeningPanel != null)
		{
			UIPlayTween playTween = tweeningPanel.GetComponent<UIPlayTween>();
			Debugger.Log("(playTween == null) ? "+(playTween == null));
			if (playTween == null) {	tweeningPanel.SetActive(false); }
			else { playTween.Play(false); }
		}
	}
}
