// Stand-in for the engine's immediate-mode GUI (GUI, GUIStyle, GUIStyleState): styles hold their
// settings, GUI.Label draws nothing (OnGUI is not called by the frame loop).
namespace UnityEngine
{
	public class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
		}
	}

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}
}
