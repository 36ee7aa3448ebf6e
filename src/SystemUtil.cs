/*
 * Paths, files, folders, platform checks and random draws for the whole game. The platform checks
 * describe a desktop build. The user folder (saves, user cfg.json, scores.json) is found under
 * userBaseDir, which defaults to the parent of the current directory and can be pointed
 * elsewhere (a test points it at a temporary folder).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace TallenorUnity.Global.Misc
{
	public static class SystemUtil
	{
		private const string fileUrlPrefix = "file://";

		private static string pUserBaseDir;

		#region Paths
		/// <summary>
		/// Folder holding the user folder. Unset, it is the parent of the current directory.
		/// </summary>
		public static string userBaseDir
		{
			get
			{
				if (string.IsNullOrEmpty(pUserBaseDir))
				{
					DirectoryInfo parent = Directory.GetParent(Directory.GetCurrentDirectory());
					return parent != null ? parent.FullName : Directory.GetCurrentDirectory();
				}
				return pUserBaseDir;
			}
			set { pUserBaseDir = value; }
		}

		public static string combinePath(string path1, string path2)
		{
			return combinePath(path1, path2, string.Empty, string.Empty);
		}

		public static string combinePath(string path1, string path2, string path3)
		{
			return combinePath(path1, path2, path3, string.Empty);
		}

		/// <summary>
		/// Joins the non-empty parts with the system separator; empty parts are skipped, so that
		/// no separator is left at the end.
		/// </summary>
		public static string combinePath(string path1, string path2, string path3, string path4)
		{
			string result = string.Empty;
			foreach (string part in new string[] { path1, path2, path3, path4 })
			{
				if (string.IsNullOrEmpty(part))
				{
					continue;
				}
				result = string.IsNullOrEmpty(result) ? part : Path.Combine(result, part);
			}
			return result;
		}

		public static string combineResourcesPath(string path1, string path2, string path3)
		{
			return combineResourcesPath(path1, path2, path3, string.Empty);
		}

		/// <summary>
		/// Resources paths always use '/', whatever the system.
		/// </summary>
		public static string combineResourcesPath(string path1, string path2, string path3, string path4)
		{
			List<string> parts = new List<string>();
			foreach (string part in new string[] { path1, path2, path3, path4 })
			{
				if (string.IsNullOrEmpty(part))
				{
					continue;
				}
				string trimmed = parts.Count == 0 ? part.TrimEnd('/', '\\') : part.Trim('/', '\\');
				if (!string.IsNullOrEmpty(trimmed))
				{
					parts.Add(trimmed);
				}
			}
			return string.Join("/", parts.ToArray());
		}

		public static string currentDirPath(string dirName)
		{
			return combinePath(Directory.GetCurrentDirectory(), dirName);
		}

		public static string currentDirPathParent(string dirName)
		{
			return combinePath(userBaseDir, dirName);
		}

		public static string persistentDataPath()
		{
			return Application.persistentDataPath;
		}

		public static string streamingAssetsPath()
		{
			return Application.streamingAssetsPath;
		}

		/// <summary>
		/// The path as the file system knows it (a "file://" URL loses its prefix).
		/// </summary>
		public static string filePath(string filename)
		{
			if (string.IsNullOrEmpty(filename))
			{
				return string.Empty;
			}
			if (filename.StartsWith(fileUrlPrefix, StringComparison.Ordinal))
			{
				return filename.Substring(fileUrlPrefix.Length);
			}
			return filename;
		}

		/// <summary>
		/// The path as a "file://" URL, the form WWW loads.
		/// </summary>
		public static string ressourceFilePath(string filename)
		{
			if (string.IsNullOrEmpty(filename))
			{
				return string.Empty;
			}
			if (filename.StartsWith(fileUrlPrefix, StringComparison.Ordinal))
			{
				return filename;
			}
			return fileUrlPrefix + reformatFilePath(filename);
		}

		/// <summary>
		/// Uses '/' between the folders of a path, whatever the system wrote.
		/// </summary>
		public static string reformatFilePath(string fullName)
		{
			return string.IsNullOrEmpty(fullName) ? string.Empty : fullName.Replace('\\', '/');
		}

		/// <summary>
		/// With isFilePath the folder holding the file, otherwise the path itself.
		/// </summary>
		public static string dirName(string path, bool isFilePath)
		{
			if (string.IsNullOrEmpty(path))
			{
				return string.Empty;
			}
			if (!isFilePath)
			{
				return path;
			}
			string dir = Path.GetDirectoryName(filePath(path));
			return dir ?? string.Empty;
		}

		/// <summary>
		/// The last name of the path: a file name, or a folder name for a folder path.
		/// </summary>
		public static string fileName(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return string.Empty;
			}
			return Path.GetFileName(filePath(path).TrimEnd('/', '\\'));
		}
		#endregion

		#region Files and folders
		public static bool fileExists(string path)
		{
			return !string.IsNullOrEmpty(path) && File.Exists(filePath(path));
		}

		public static bool dirExists(string path)
		{
			return !string.IsNullOrEmpty(path) && Directory.Exists(filePath(path));
		}

		/// <summary>
		/// A path under the streaming assets folder, given whole, as a "file://" URL or relative
		/// to that folder.
		/// </summary>
		public static bool streamingAssetFileExists(string relativepath)
		{
			return fileExists(streamingAssetFullPath(relativepath));
		}

		public static bool streamingAssetDirExists(string relativepath)
		{
			return dirExists(streamingAssetFullPath(relativepath));
		}

		public static void createDir(string path)
		{
			Directory.CreateDirectory(filePath(path));
		}

		public static void deleteDir(string path, bool recursive)
		{
			if (!dirExists(path))
			{
				return;
			}
			Directory.Delete(filePath(path), recursive);
		}

		public static void deleteFile(string path)
		{
			if (!fileExists(path))
			{
				return;
			}
			File.Delete(filePath(path));
		}

		public static void copyFile(string sourcePath, string destinationPath, bool overwrite)
		{
			createDir(dirName(destinationPath, true));
			File.Copy(filePath(sourcePath), filePath(destinationPath), overwrite);
		}

		/// <summary>
		/// The sub-folders of a folder, sorted by name; null when the folder does not exist.
		/// </summary>
		public static DirectoryInfo[] getAllDirNameFromPath(string path)
		{
			if (!dirExists(path))
			{
				return null;
			}
			return new DirectoryInfo(filePath(path)).GetDirectories().OrderBy(d => d.Name, StringComparer.Ordinal).ToArray();
		}

		/// <summary>
		/// The files of a folder (and of its sub-folders when recursive), sorted by path; null when
		/// the folder does not exist.
		/// </summary>
		public static FileInfo[] getAllFilesNameFromPath(string path, bool recursive)
		{
			if (!dirExists(path))
			{
				return null;
			}
			SearchOption option = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
			return new DirectoryInfo(filePath(path)).GetFiles("*", option).OrderBy(f => f.FullName, StringComparer.Ordinal).ToArray();
		}

		/// <summary>
		/// Every file under the folder whose extension is one of validExtensions (all files when
		/// null); empty when the folder does not exist.
		/// </summary>
		public static IEnumerable<FileInfo> getAllFilesNameFromPath(string path, string[] validExtensions)
		{
			FileInfo[] files = getAllFilesNameFromPath(path, true);
			if (files == null)
			{
				return new FileInfo[0];
			}
			return files.Where(f => hasValidExtension(f, validExtensions)).ToArray();
		}

		/// <summary>
		/// Same listing for a folder under the streaming assets; the engine's .meta files can be
		/// left out.
		/// </summary>
		public static IEnumerable<FileInfo> getAllFilesNameFromStreamingAssetsPath(string path, bool recursive, bool skipMetaFiles, string[] validExtensions)
		{
			FileInfo[] files = getAllFilesNameFromPath(streamingAssetFullPath(path), recursive);
			if (files == null)
			{
				return new FileInfo[0];
			}
			return files.Where(f => !(skipMetaFiles && f.Extension.Equals(".meta", StringComparison.OrdinalIgnoreCase))
			                        && hasValidExtension(f, validExtensions)).ToArray();
		}

		private static bool hasValidExtension(FileInfo file, string[] validExtensions)
		{
			if (validExtensions == null || validExtensions.Length == 0)
			{
				return true;
			}
			foreach (string extension in validExtensions)
			{
				if (file.Extension.Equals(extension, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		private static string streamingAssetFullPath(string path)
		{
			string plain = filePath(path);
			if (string.IsNullOrEmpty(plain) || Path.IsPathRooted(plain))
			{
				return plain;
			}
			return combinePath(streamingAssetsPath(), plain);
		}
		#endregion

		#region Platform
		public static bool isOnDesktopDevice()
		{
			return true;
		}

		public static bool isOnHandledDevice()
		{
			return false;
		}

		public static bool isOnAndroidDevice()
		{
			return false;
		}

		public static bool isOnIOSDevice()
		{
			return false;
		}

		public static bool isOnEditor()
		{
			return false;
		}

		public static bool isOnDevelopmentBuild()
		{
			return false;
		}
		#endregion

		#region Random and numbers
		public static float randomRange(float min, float max)
		{
			return UnityEngine.Random.Range(min, max);
		}

		/// <summary>
		/// Both bounds included: callers draw an index with randomRange(0, count - 1) and a dice
		/// with randomRange(1, faces).
		/// </summary>
		public static int randomRange(int min, int max)
		{
			if (max < min)
			{
				return min;
			}
			return UnityEngine.Random.Range(min, max + 1);
		}

		public static List<T> shuffleList<T>(List<T> list)
		{
			List<T> shuffled = new List<T>(list);
			for (int i = shuffled.Count - 1; i > 0; i--)
			{
				int j = randomRange(0, i);
				T tmp = shuffled[i];
				shuffled[i] = shuffled[j];
				shuffled[j] = tmp;
			}
			return shuffled;
		}

		/// <summary>
		/// The part of amount that can be taken from total: never more than total, so that
		/// total minus the result stays at zero or above.
		/// </summary>
		public static uint subConstraint(uint total, uint amount)
		{
			return amount > total ? total : amount;
		}
		#endregion
	}
}
