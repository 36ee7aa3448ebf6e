// Stand-in for UnityEngine.Time: the frame clock. Engine.Step advances it by a fixed step per
// frame (no sleeping), scaled by timeScale for the scaled values.
namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Real seconds per frame.</summary>
		internal const float frameStep = 1f / 30f;

		internal static float pTime;
		internal static float pUnscaledTime;
		internal static float pTimeScale = 1f;

		public static float time { get { return pTime; } }
		public static float deltaTime { get { return frameStep * pTimeScale; } }
		public static float unscaledTime { get { return pUnscaledTime; } }
		public static float unscaledDeltaTime { get { return frameStep; } }

		public static float timeScale
		{
			get { return pTimeScale; }
			set { pTimeScale = value < 0f ? 0f : value; }
		}

		internal static void advance()
		{
			pTime += deltaTime;
			pUnscaledTime += frameStep;
		}

		internal static void reset()
		{
			pTime = 0f;
			pUnscaledTime = 0f;
			pTimeScale = 1f;
		}
	}
}
