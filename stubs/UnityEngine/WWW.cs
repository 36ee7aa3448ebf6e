// Stand-in for UnityEngine.WWW: no network; a local file (file:// URL or plain path) is read at
// once, so isDone is always true and error tells a missing file.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly string pUrl;
		readonly byte[] pBytes;
		readonly string pError;

		public WWW(string url)
		{
			pUrl = url;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				pError = "Cannot connect to destination host";
				return;
			}
			string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring("file://".Length) : url;
			if (File.Exists(path))
				pBytes = File.ReadAllBytes(path);
			else
				pError = "Couldn't open file " + path;
		}

		public bool isDone
		{
			get { return true; }
		}

		public string error
		{
			get { return pError; }
		}

		/// <summary>A new texture holding the file's bytes (blank when there is no file).</summary>
		public Texture2D texture
		{
			get
			{
				Texture2D texture = new Texture2D(8, 8);
				if (pBytes != null)
					texture.LoadImage(pBytes);
				texture.name = Path.GetFileNameWithoutExtension(pUrl);
				return texture;
			}
		}

		/// <summary>A silent clip as long as the sound file (0 when there is no file).</summary>
		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			return new AudioClip(Path.GetFileNameWithoutExtension(pUrl), pBytes == null ? 0f : AudioClip.lengthOf(pBytes));
		}

		public void Dispose()
		{
		}
	}
}
