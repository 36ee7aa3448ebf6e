/*
 * Base of the game's managers: one object per type T, reached through T.Instance or
 * MonoSingleton<T>.Instance. The first instance that is built (one already placed in a scene, or
 * one created on first use) becomes the instance. An instance created on first use lives on a
 * GameObject named after T that is kept across scene loads.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T pInstance;

	public static T Instance
	{
		get
		{
			if (pInstance == null)
			{
				// Forgets a destroyed instance (it compares equal to null) so that the new one registers.
				pInstance = null;
				GameObject holder = new GameObject(typeof(T).Name);
				T created = holder.AddComponent<T>();
				if (pInstance == null)
				{
					pInstance = created;
				}
				DontDestroyOnLoad(holder);
			}
			return pInstance;
		}
	}

	/// <summary>
	/// Registers the instance as soon as it is built, before its own Awake runs, so that a
	/// subclass Awake (which hides any base Awake) can reach Instance without creating another one.
	/// </summary>
	protected MonoSingleton()
	{
		if (pInstance == null)
		{
			pInstance = (T)this;
		}
	}
}
