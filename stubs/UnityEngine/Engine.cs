// The engine stand-in's frame loop: it keeps every scene object and script, runs the scripts'
// lifecycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnLevelWasLoaded),
// steps coroutines and Invoke timers, destroys objects at the end of the frame and loads scenes
// through the host's scene table. The host and the tests drive it: Step, Run, Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builds the named scene's objects; set by the host or a test.</summary>
		public static Action<string> sceneTable;
		/// <summary>Frames run so far.</summary>
		public static int frameCount;
		/// <summary>Overrides Application.persistentDataPath; null = a folder under the system temp dir.</summary>
		public static string persistentDataPath;
		public static List<string> openedURLs = new List<string>();
		/// <summary>The network state Application.internetReachability reports (none unless the host or a test says so).</summary>
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		/// <summary>Every scene name loaded, in order.</summary>
		public static List<string> loadedScenes = new List<string>();

		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<Object> sDestroyQueue = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> sTimedDestroys = new List<KeyValuePair<float, Object>>();
		static readonly List<KeyValuePair<string, bool>> sPendingLoads = new List<KeyValuePair<string, bool>>();
		/// <summary>Scene names in the order first loaded: a scene's place here is its level index.</summary>
		static readonly List<string> sLevels = new List<string>();
		static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool sInFrame;

		#region host API

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			sInFrame = true;
			Input.beginFrame();

			MonoBehaviour[] behaviours = sBehaviours.ToArray();
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.pEnabledState && !mb.pStarted && !mb.pDying)
				{
					mb.pStarted = true;
					callLifecycle(mb, "Start");
				}
			}
			runUpdate(behaviours, "Update");
			runInvokes();
			stepCoroutines();
			runUpdate(behaviours, "LateUpdate");

			runDestroys();
			while (sPendingLoads.Count > 0)
			{
				KeyValuePair<string, bool> load = sPendingLoads[0];
				sPendingLoads.RemoveAt(0);
				doLoadLevel(load.Key, load.Value);
			}

			Input.endFrame();
			Time.advance();
			frameCount++;
			sInFrame = false;
		}

		/// <summary>Steps until the frames run out, or until() is true; returns the frames run.</summary>
		public static int Run(int frames, Func<bool> until = null)
		{
			int run = 0;
			while (run < frames && (until == null || !until()))
			{
				Step();
				run++;
			}
			return run;
		}

		/// <summary>Destroys every object (kept ones too) and resets Time, Input and the lists; for tests.</summary>
		public static void Reset()
		{
			foreach (GameObject go in sObjects.ToArray())
			{
				if (go.transform.pParent == null)
					destroyGameObject(go);
			}
			sObjects.Clear();
			sBehaviours.Clear();
			sDestroyQueue.Clear();
			sTimedDestroys.Clear();
			sPendingLoads.Clear();
			sLevels.Clear();
			sInFrame = false;
			frameCount = 0;
			openedURLs = new List<string>();
			internetReachability = NetworkReachability.NotReachable;
			loadedScenes = new List<string>();
			Time.reset();
			Input.reset();
			Resources.reset();
		}

		#endregion

		#region registry

		internal static void register(GameObject go)
		{
			sObjects.Add(go);
		}

		internal static void register(MonoBehaviour mb)
		{
			sBehaviours.Add(mb);
		}

		internal static GameObject[] sceneObjects()
		{
			return sObjects.ToArray();
		}

		#endregion

		#region script calls

		/// <summary>The instance method of that name and parameter count, private ones and base classes' too (cached).</summary>
		internal static MethodInfo findMethod(Type type, string name, int paramCount)
		{
			(Type, string, int) key = (type, name, paramCount);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount)
					{
						found = m;
						break;
					}
				}
			}
			sMethods[key] = found;
			return found;
		}

		/// <summary>Calls a script method; an exception is logged and the frame goes on.</summary>
		internal static object call(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		static void callLifecycle(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo method = findMethod(mb.GetType(), name, args.Length);
			if (method == null)
				return;
			callScript(mb, method, args.Length == 0 ? null : args);
		}

		internal static bool sendMessage(MonoBehaviour mb, string methodName, object value)
		{
			Type type = mb.GetType();
			MethodInfo method = value != null ? (findMethod(type, methodName, 1) ?? findMethod(type, methodName, 0)) : findMethod(type, methodName, 0);
			if (method == null)
				return false;
			callScript(mb, method, method.GetParameters().Length == 1 ? new object[] { value } : null);
			return true;
		}

		/// <summary>Calls a script method; a coroutine it returns is started.</summary>
		static void callScript(MonoBehaviour mb, MethodInfo method, object[] args)
		{
			object result = call(mb, method, args);
			if (result is IEnumerator && mb.gameObject.activeInHierarchy)
				mb.StartCoroutine((IEnumerator)result);
		}

		static void runUpdate(MonoBehaviour[] behaviours, string name)
		{
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.pEnabledState && mb.pStarted && !mb.pDying)
					callLifecycle(mb, name);
			}
		}

		#endregion

		#region activation

		/// <summary>Brings a script's Awake/OnEnable/OnDisable up to date with its enabled flag and its object's active state.</summary>
		internal static void refresh(Behaviour behaviour)
		{
			MonoBehaviour mb = behaviour as MonoBehaviour;
			if (mb == null)
				return;
			bool live = !mb.pDying && mb.pGameObject != null && mb.pGameObject.activeInHierarchy;
			if (live && !mb.pAwoken)
			{
				mb.pAwoken = true;
				callLifecycle(mb, "Awake");
				live = !mb.pDying && mb.pGameObject.activeInHierarchy;
			}
			bool enable = live && mb.pEnabled;
			if (enable && !mb.pEnabledState)
			{
				mb.pEnabledState = true;
				callLifecycle(mb, "OnEnable");
			}
			else if (!enable && mb.pEnabledState)
			{
				mb.pEnabledState = false;
				callLifecycle(mb, "OnDisable");
			}
			if (!live && mb.pCoroutines.Count > 0)
				mb.StopAllCoroutines();
		}

		/// <summary>refresh for every script of an object and its children (after SetActive or a new parent).</summary>
		internal static void refreshTree(GameObject go)
		{
			foreach (Component c in go.pComponents.ToArray())
			{
				if (c is Behaviour)
					refresh((Behaviour)c);
			}
			foreach (Transform child in go.transform.pChildren.ToArray())
				refreshTree(child.pGameObject);
		}

		#endregion

		#region invoke and coroutines

		static void runInvokes()
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (mb.pDying || mb.pInvokes.Count == 0)
					continue;
				foreach (MonoBehaviour.InvokeEntry entry in mb.pInvokes.ToArray())
				{
					if (mb.pDying || !mb.pInvokes.Contains(entry) || Time.time < entry.time)
						continue;
					if (entry.repeatRate > 0f)
						entry.time += entry.repeatRate;
					else
						mb.pInvokes.Remove(entry);
					MethodInfo method = findMethod(mb.GetType(), entry.methodName, 0);
					if (method == null)
						Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + entry.methodName + " couldn't be called.");
					else
						call(mb, method, null);
				}
			}
		}

		static void stepCoroutines()
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (mb.pCoroutines.Count == 0)
					continue;
				foreach (Coroutine co in mb.pCoroutines.ToArray())
				{
					if (co.pDone || mb.pDying || !mb.gameObject.activeInHierarchy)
						continue;
					if (co.pLastStepFrame != frameCount && ready(co))
						stepCoroutine(co);
				}
			}
		}

		static bool ready(Coroutine co)
		{
			object wait = co.pWait;
			if (wait == null)
				return true;
			if (wait is WaitForSeconds)
				return Time.time >= co.pResumeTime;
			if (wait is Coroutine)
				return ((Coroutine)wait).pDone;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			// Any other yielded value resumes at the next frame's coroutine step, after Update.
			// Unity instead resumes WaitForEndOfFrame at the end of the same frame, and
			// WaitForFixedUpdate after a physics step.
			return true;
		}

		/// <summary>Runs a coroutine to its next yield and records what it waits for.</summary>
		internal static void stepCoroutine(Coroutine co)
		{
			co.pLastStepFrame = frameCount;
			bool more;
			try
			{
				more = co.pRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.pDone)
			{
				co.stop();
				return;
			}
			object yielded = co.pRoutine.Current;
			co.pWait = yielded;
			if (yielded is WaitForSeconds)
				co.pResumeTime = Time.time + ((WaitForSeconds)yielded).pSeconds;
			else if (yielded is IEnumerator)
			{
				Coroutine nested = new Coroutine(co.pOwner, (IEnumerator)yielded, null);
				co.pOwner.pCoroutines.Add(nested);
				co.pWait = nested;
				stepCoroutine(nested);
			}
		}

		#endregion

		#region destruction

		internal static void queueDestroy(Object obj, float t)
		{
			if (t > 0f)
				sTimedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			else if (!sDestroyQueue.Contains(obj))
				sDestroyQueue.Add(obj);
		}

		static void runDestroys()
		{
			List<Object> due = new List<Object>(sDestroyQueue);
			sDestroyQueue.Clear();
			for (int i = sTimedDestroys.Count - 1; i >= 0; i--)
			{
				if (sTimedDestroys[i].Key <= Time.time)
				{
					due.Add(sTimedDestroys[i].Value);
					sTimedDestroys.RemoveAt(i);
				}
			}
			foreach (Object obj in due)
				destroyNow(obj);
		}

		internal static void destroyNow(Object obj)
		{
			if (obj.pDestroyed)
				return;
			if (obj is GameObject)
				destroyGameObject((GameObject)obj);
			else if (obj is Component)
				destroyComponent((Component)obj);
			else
				obj.pDestroyed = true;
		}

		static void destroyGameObject(GameObject go)
		{
			if (go.pDestroyed)
				return;
			foreach (Transform child in go.transform.pChildren.ToArray())
				destroyGameObject(child.pGameObject);
			foreach (Component c in go.pComponents.ToArray())
			{
				if (!(c is Transform))
					destroyComponent(c);
			}
			Transform t = go.transform;
			if (t.pParent != null)
				t.pParent.pChildren.Remove(t);
			t.pParent = null;
			t.pDying = true;
			t.pDestroyed = true;
			go.pDestroyed = true;
			sObjects.Remove(go);
		}

		static void destroyComponent(Component c)
		{
			if (c.pDying || c is Transform)
				return;
			c.pDying = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				refresh(mb);
				mb.pInvokes.Clear();
				if (mb.pAwoken)
					callLifecycle(mb, "OnDestroy");
				sBehaviours.Remove(mb);
			}
			if (c.pGameObject != null)
				c.pGameObject.pComponents.Remove(c);
			c.pDestroyed = true;
		}

		#endregion

		#region instantiation

		internal static Object instantiate(Object original, Vector3? position = null, Quaternion? rotation = null)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (go == null)
				return original.cloneAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = cloneTree(go, null, map);
			copy.name = go.name + "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			foreach (Object clone in map.Values)
			{
				if (clone is MonoBehaviour)
					remapFields((MonoBehaviour)clone, map);
			}
			refreshTree(copy);
			return map[original];
		}

		static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.pActiveSelf = source.pActiveSelf;
			copy.layer = source.layer;
			map[source] = copy;
			Transform t = copy.transform;
			map[source.transform] = t;
			if (parent != null)
			{
				t.pParent = parent;
				parent.pChildren.Add(t);
			}
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.pComponents)
			{
				if (c is Transform || c.pDying)
					continue;
				Component clone = (Component)c.shallowCopy();
				clone.pGameObject = copy;
				clone.onCloned();
				copy.pComponents.Add(clone);
				map[c] = clone;
				if (clone is MonoBehaviour)
				{
					((MonoBehaviour)clone).resetRuntimeState();
					register((MonoBehaviour)clone);
				}
			}
			foreach (Transform child in source.transform.pChildren)
				cloneTree(child.pGameObject, t, map);
			return copy;
		}

		/// <summary>A script's references (and arrays of references) to objects of the cloned hierarchy point to their clones.</summary>
		static void remapFields(MonoBehaviour clone, Dictionary<Object, Object> map)
		{
			// Every instance field of the script's own classes is remapped, including private and
			// non-serialized ones, but only for single references and arrays of them. Unity remaps
			// serialized fields only, and it also remaps references held in serialized Lists.
			for (Type t = clone.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					// an array of references gets its own copy, holding the copies of the objects cloned
					Type element = f.FieldType.GetElementType();
					if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(element) && f.GetValue(clone) != null)
					{
						Array items = (Array)((Array)f.GetValue(clone)).Clone();
						for (int i = 0; i < items.Length; i++)
						{
							Object item;
							if (items.GetValue(i) != null && map.TryGetValue((Object)items.GetValue(i), out item))
								items.SetValue(item, i);
						}
						f.SetValue(clone, items);
						continue;
					}
					if (!typeof(Object).IsAssignableFrom(f.FieldType))
						continue;
					Object value = f.GetValue(clone) as Object;
					Object replacement;
					if (!ReferenceEquals(value, null) && map.TryGetValue(value, out replacement))
						f.SetValue(clone, replacement);
				}
			}
		}

		#endregion

		#region scenes

		internal static void loadLevel(string name, bool additive)
		{
			if (sInFrame)
				sPendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
			else
				doLoadLevel(name, additive);
		}

		static void doLoadLevel(string name, bool additive)
		{
			loadedScenes.Add(name);
			if (!sLevels.Contains(name))
				sLevels.Add(name);
			int level = sLevels.IndexOf(name);
			if (!additive)
			{
				foreach (GameObject go in sObjects.ToArray())
				{
					if (!go.pDestroyed && go.transform.pParent == null && !go.pDontDestroyOnLoad)
						destroyGameObject(go);
				}
			}
			if (sceneTable == null)
				Debug.LogError("Level '" + name + "' couldn't be loaded: no scene table");
			else
			{
				try
				{
					sceneTable(name);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			if (!additive)
			{
				foreach (MonoBehaviour mb in sBehaviours.ToArray())
				{
					if (mb.pEnabledState && !mb.pDying)
						callLifecycle(mb, "OnLevelWasLoaded", level);
				}
			}
		}

		#endregion
	}
}
