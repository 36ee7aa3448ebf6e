// Stand-in for NGUI's UIEventListener: a component that forwards the events its object receives to
// delegates (here the key event, as OnKey(KeyCode)).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

	public KeyCodeDelegate onKey;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	void OnKey(KeyCode key)
	{
		if (onKey != null)
		{
			onKey(gameObject, key);
		}
	}
}
