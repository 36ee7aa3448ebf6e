// Stand-in for UnityEngine.Application: a desktop (Linux) player build. Paths are found from the
// checkout (the first folder up holding Assets/StreamingAssets); LoadLevel goes through the
// frame loop's scene loading (Engine.cs); OpenURL only records the URL.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>A 1x1 transparent PNG, written by CaptureScreenshot.</summary>
		internal static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

		static string sRoot;

		/// <summary>The project folder: the first one up from the program or the current directory holding Assets/StreamingAssets.</summary>
		static string root
		{
			get
			{
				if (sRoot == null)
					sRoot = findRoot(AppContext.BaseDirectory) ?? findRoot(Directory.GetCurrentDirectory()) ?? Directory.GetCurrentDirectory();
				return sRoot;
			}
		}

		static string findRoot(string start)
		{
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "StreamingAssets")))
					return dir.FullName;
			}
			return null;
		}

		#region paths

		public static string streamingAssetsPath
		{
			get { return Path.Combine(root, "Assets", "StreamingAssets"); }
		}

		public static string persistentDataPath
		{
			get
			{
				string path = Engine.persistentDataPath ?? Path.Combine(Path.GetTempPath(), "persistentDataPath");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		#endregion

		#region platform

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static NetworkReachability internetReachability
		{
			get { return Engine.internetReachability; }
		}

		#endregion

		#region levels

		public static void LoadLevel(string name)
		{
			Engine.loadLevel(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Engine.loadLevel(name, true);
		}

		#endregion

		public static void OpenURL(string url)
		{
			Engine.openedURLs.Add(url);
		}

		public static void CaptureScreenshot(string filename, int superSize)
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(filename));
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(filename, blankPng);
		}
	}
}
