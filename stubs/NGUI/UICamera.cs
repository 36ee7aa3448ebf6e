// Stand-in for NGUI's UICamera: the event camera. Every UICamera in the scene is in the static list
// (the first one is the main one); the static touch state is what the input processing would
// leave, set by whoever feeds input (nothing is ray-cast here).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject current;
	}

	public delegate int GetTouchCountCallback();

	public static BetterList<UICamera> list = new BetterList<UICamera>();
	public static Vector2 lastEventPosition = Vector2.zero;
	public static List<MouseOrTouch> activeTouches = new List<MouseOrTouch>();
	public static GetTouchCountCallback GetInputTouchCount;

	public float tooltipDelay = 1f;

	/// <summary>
	/// The camera of the first UICamera, or null when there is none.
	/// </summary>
	public static Camera mainCamera
	{
		get
		{
			for (int i = 0; i < list.size; ++i)
			{
				UICamera cam = list[i];
				if (cam != null)
				{
					return cam.GetComponent<Camera>();
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Hides the tooltip box. No object is tracked under the pointer here, so the shown tooltip is
	/// the only thing to hide.
	/// </summary>
	public static void HideTooltip()
	{
		UITooltip.Show(null);
	}

	void Awake()
	{
		list.Add(this);
	}

	void OnDestroy()
	{
		list.Remove(this);
	}
}
