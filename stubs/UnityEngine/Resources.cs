// Stand-in for UnityEngine.Resources: the project ships no assets, so Load gives a blank
// placeholder of the asked type (a prefab is an empty template GameObject kept outside the scene,
// used through Instantiate). Never null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance == typeof(Object) ? guessType(path) : systemTypeInstance;
			string key = type.FullName + ":" + path;
			Object asset;
			if (sCache.TryGetValue(key, out asset) && asset != null)
				return asset;
			asset = create(type, Path.GetFileName(path));
			sCache[key] = asset;
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		internal static void reset()
		{
			sCache.Clear();
		}

		/// <summary>The asset type at a path when none is asked, told by the name (…_mat / …material: a material, …texture…: a texture), else a prefab.</summary>
		static Type guessType(string path)
		{
			string name = Path.GetFileName(path).ToLowerInvariant();
			if (name.EndsWith("_mat") || name.Contains("material"))
				return typeof(Material);
			if (name.Contains("texture"))
				return typeof(Texture2D);
			return typeof(GameObject);
		}

		static Object create(Type type, string name)
		{
			Object asset;
			if (type == typeof(GameObject))
				asset = new GameObject(name, true);
			else if (typeof(Component).IsAssignableFrom(type))
				asset = new GameObject(name, true).AddComponent(type);
			else if (type == typeof(Texture) || type == typeof(Texture2D))
				asset = new Texture2D(8, 8);
			else if (type == typeof(AudioClip))
				asset = new AudioClip(name, 0f);
			else
				asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
	}
}
