/*
 * Displays a flash info or random event with a title, a description, a close hint and up to two
 * images. setInfosEvents fills the labels and works out the image paths, choosing the flash-info
 * or random-event graphics directory from the info type. The images load only in OnEnable, which
 * clears both textures and starts a loadGraphic coroutine for each non-empty path. Each loaded
 * texture fades in through its TweenAlpha. Start hides the window unless setInfosEvents has
 * already run.
 */
using System.Collections;
using UnityEngine;

public class InfosEventWindow : MonoBehaviour
{
	public UITexture backgroundMainImage;

	public UITexture foregroundMainImage;

	public UILabel description;

	public UILabel title;

	public UILabel closeLabel;

	public TweenAlpha backgroundTweenAlpha;

	public TweenAlpha foregroundTweenAlpha;

	/// <summary>
	/// Set by setInfosEvents so that Start does not hide a window that was filled before its first
	/// frame.
	/// </summary>
	private bool inited;

	private string sBackgroundMainPath;

	private string sForegroundMainPath;

	public void Start()
	{
		if (!inited)
		{
			show(false);
		}
	}

	public void setInfosEvents(TallenorFlashInfo fInfo)
	{
		if (fInfo == null)
		{
			show(false);
			return;
		}
		// Both paths are reset so that an info without a background or foreground shows no image
		// left over from the previous info.
		sBackgroundMainPath = string.Empty;
		sForegroundMainPath = string.Empty;
		if (title != null)
		{
			title.text = fInfo.title;
		}
		if (description != null)
		{
			description.text = fInfo.description;
		}
		if (closeLabel != null)
		{
			closeLabel.text = string.Format("{0}", MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GUIInfoBox_ClicToClose));
		}
		if (backgroundMainImage != null && !string.IsNullOrEmpty(fInfo.background))
		{
			// The background path uses fInfo.backgroundFilename(), while the foreground path uses
			// fInfo.foreground as given.
			string backgroundPath = SystemUtil.combineResourcesPath(Preferences.pathToGameGraphicsData, TallenorFlashInfoManager.isFlashInfo(fInfo.type) ? Preferences.gameFlashInfosDir : Preferences.gameRandomEventsDir, fInfo.backgroundFilename());
			if (!SystemUtil.isOnAndroidDevice())
			{
				backgroundPath = SystemUtil.ressourceFilePath(backgroundPath);
			}
			sBackgroundMainPath = backgroundPath;
		}
		if (foregroundMainImage != null && !string.IsNullOrEmpty(fInfo.foreground))
		{
			string foregroundPath = SystemUtil.combineResourcesPath(Preferences.pathToGameGraphicsData, TallenorFlashInfoManager.isFlashInfo(fInfo.type) ? Preferences.gameFlashInfosDir : Preferences.gameRandomEventsDir, fInfo.foreground);
			if (!SystemUtil.isOnAndroidDevice())
			{
				foregroundPath = SystemUtil.ressourceFilePath(foregroundPath);
			}
			sForegroundMainPath = foregroundPath;
		}
		inited = true;
	}

	public void show(bool show = true)
	{
		// Only toggles when the state differs, so OnEnable, and the loading it starts, runs only
		// when the window actually becomes active.
		if (base.gameObject.activeSelf != show)
		{
			base.gameObject.SetActive(show);
		}
	}

	public void close()
	{
		MonoSingleton<SoundManager>.Instance.playSFX(Preferences.GUI_DefaultCloseClic);
		show(false);
	}

	private void OnEnable()
	{
		backgroundMainImage.mainTexture = null;
		foregroundMainImage.mainTexture = null;
		if (!string.IsNullOrEmpty(sBackgroundMainPath))
		{
			StartCoroutine(loadGraphic(sBackgroundMainPath, backgroundMainImage, backgroundTweenAlpha));
		}
		if (!string.IsNullOrEmpty(sForegroundMainPath))
		{
			StartCoroutine(loadGraphic(sForegroundMainPath, foregroundMainImage, foregroundTweenAlpha));
		}
	}

	private IEnumerator loadGraphic(string path, UITexture destTexture, TweenAlpha tweenAlpha)
	{
		if (destTexture == null)
		{
			yield break;
		}
		string fullPath = SystemUtil.ressourceFilePath(path);
		WWW loader = new WWW(fullPath);
		float elapsedTime = 0f;
		// Waits up to 10 seconds of frame time; a load still running after that counts as failed
		// and is disposed.
		while (!loader.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= 10f)
			{
				break;
			}
			yield return null;
		}
		if (!loader.isDone || !string.IsNullOrEmpty(loader.error))
		{
			Debugger.LogError("Loading failed (" + loader.error + ") for image " + fullPath);
			loader.Dispose();
			yield break;
		}
		Debugger.Log("Loading success for image " + fullPath);
		destTexture.mainTexture = loader.texture;
		if (tweenAlpha != null)
		{
			// Restarts the fade from its first value each time a texture arrives.
			tweenAlpha.enabled = true;
			tweenAlpha.ResetToBeginning();
			tweenAlpha.PlayForward();
		}
		loader.Dispose();
		loader = null;
	}
}
