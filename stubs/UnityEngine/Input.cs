// Stand-in for UnityEngine.Input: no device; the host or a test sets the key and touch state.
// PressKey makes GetKeyDown/GetKey true during the next frame only; SetKey holds a key until
// released.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> sPending = new HashSet<KeyCode>();
		static HashSet<KeyCode> sDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
		static int sTouchCount;

		public static void PressKey(KeyCode key)
		{
			sPending.Add(key);
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
				sHeld.Add(key);
			else
				sHeld.Remove(key);
		}

		public static void SetTouchCount(int count)
		{
			sTouchCount = count;
		}

		public static bool GetKey(KeyCode key)
		{
			return sHeld.Contains(key) || sDown.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return sDown.Contains(key);
		}

		public static bool anyKey
		{
			get { return sHeld.Count > 0 || sDown.Count > 0; }
		}

		public static int touchCount
		{
			get { return sTouchCount; }
		}

		/// <summary>Start of a frame: the keys pressed since the last frame go down.</summary>
		internal static void beginFrame()
		{
			sDown = sPending;
			sPending = new HashSet<KeyCode>();
		}

		internal static void endFrame()
		{
			sDown.Clear();
		}

		internal static void reset()
		{
			sPending.Clear();
			sDown.Clear();
			sHeld.Clear();
			sTouchCount = 0;
		}
	}
}
