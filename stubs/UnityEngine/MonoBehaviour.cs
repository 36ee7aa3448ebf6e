// Stand-in for UnityEngine.MonoBehaviour: the base of every script. Its lifecycle methods (Awake,
// OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy ...) are found by reflection and called
// by the frame loop (Engine.cs); coroutines and Invoke timers are kept here and stepped by it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool pAwoken;
		internal bool pStarted;
		/// <summary>True between OnEnable and OnDisable.</summary>
		internal bool pEnabledState;
		internal List<Coroutine> pCoroutines = new List<Coroutine>();
		internal List<InvokeEntry> pInvokes = new List<InvokeEntry>();

		internal sealed class InvokeEntry
		{
			public string methodName;
			public float time;
			public float repeatRate;
		}

		/// <summary>Clears the runtime state copied by Instantiate.</summary>
		internal void resetRuntimeState()
		{
			pAwoken = false;
			pStarted = false;
			pEnabledState = false;
			pCoroutines = new List<Coroutine>();
			pInvokes = new List<InvokeEntry>();
		}

		#region coroutines

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return startCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = Engine.findMethod(GetType(), methodName, value != null ? 1 : 0) ?? Engine.findMethod(GetType(), methodName, value != null ? 0 : 1);
			if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = method.GetParameters().Length == 1 ? new object[] { value } : null;
			IEnumerator routine = (IEnumerator)Engine.call(this, method, args);
			return routine == null ? null : startCoroutine(routine, methodName);
		}

		Coroutine startCoroutine(IEnumerator routine, string methodName)
		{
			// A null routine returns null here with no message, where Unity's StartCoroutine
			// throws a NullReferenceException.
			if (routine == null)
				return null;
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine, methodName);
			pCoroutines.Add(coroutine);
			Engine.stepCoroutine(coroutine);
			return coroutine;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine coroutine in pCoroutines.ToArray())
			{
				if (coroutine.pMethodName == methodName)
					coroutine.stop();
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in pCoroutines.ToArray())
				coroutine.stop();
		}

		#endregion

		#region invoke

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			InvokeEntry entry = new InvokeEntry();
			entry.methodName = methodName;
			entry.time = Time.time + Math.Max(0f, time);
			entry.repeatRate = repeatRate;
			pInvokes.Add(entry);
		}

		public void CancelInvoke(string methodName)
		{
			pInvokes.RemoveAll(e => e.methodName == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return pInvokes.Exists(e => e.methodName == methodName);
		}

		#endregion
	}
}
