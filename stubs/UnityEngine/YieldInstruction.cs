// Stand-in for the engine's coroutine yield values: YieldInstruction, WaitForSeconds,
// Coroutine (a running coroutine, stepped by Engine.cs) and AsyncOperation.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float pSeconds;

		public WaitForSeconds(float seconds)
		{
			pSeconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour pOwner;
		internal readonly IEnumerator pRoutine;
		internal readonly string pMethodName;
		internal bool pDone;
		/// <summary>What the routine last yielded; decides when it is stepped again.</summary>
		internal object pWait;
		internal float pResumeTime;
		internal int pLastStepFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			pOwner = owner;
			pRoutine = routine;
			pMethodName = methodName;
		}

		internal void stop()
		{
			pDone = true;
			pOwner.pCoroutines.Remove(this);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
	}
}
