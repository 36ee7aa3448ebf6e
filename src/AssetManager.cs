/*
 * Keeps the sounds loaded from the data folder, by path, so that a sound is read once.
 * loadSoundCoroutine reads one (a "file://" URL or a path) through WWW; a file that is not there
 * gives the stand-in's silent clip. getSound gives it back, or null when it is not loaded (or was
 * destroyed since).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetManager : MonoSingleton<AssetManager>
{
	protected Dictionary<string, AudioClip> pSounds = new Dictionary<string, AudioClip>();

	public AudioClip getSound(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		AudioClip clip;
		if (!pSounds.TryGetValue(path, out clip))
		{
			return null;
		}
		if (clip == null)
		{
			pSounds.Remove(path);
			return null;
		}
		return clip;
	}

	public IEnumerator loadSoundCoroutine(string path)
	{
		if (string.IsNullOrEmpty(path) || getSound(path) != null)
		{
			yield break;
		}

		WWW loader = new WWW(SystemUtil.ressourceFilePath(path));
		while (!loader.isDone)
		{
			yield return null;
		}

		if (!string.IsNullOrEmpty(loader.error))
		{
			Debugger.Log("AssetManager >> loadSoundCoroutine : no sound file, silent clip : " + path + ", Error : " + loader.error);
		}

		AudioClip clip = loader.GetAudioClip(false, false);
		loader.Dispose();
		if (clip == null)
		{
			yield break;
		}

		while (clip.loadState == AudioDataLoadState.Loading)
		{
			yield return null;
		}
		if (clip.loadState != AudioDataLoadState.Loaded)
		{
			Debugger.LogError("AssetManager >> loadSoundCoroutine : Sound Not Loaded : " + path);
			yield break;
		}

		pSounds[path] = clip;
	}
}
