/*
 * Shows a scenario's intro panel. setScenario fills year, season, title and parsed description and
 * remembers the intro image name. OnEnable loads that image in a coroutine each time the panel
 * becomes active, so setScenario must run before show(true) for the image to appear. The loader
 * gives up after ten seconds and fades the image in on success.
 */
using UnityEngine;
using System.Collections;

public class ScreenplayInfos : MonoBehaviour {
	public UILabel yearLabel;
	public UILabel seasonLabel;
	public UILabel titleLabel;
	public UILabel descLabel;
	public UITexture mainImage;
	
	/// <summary>
	/// Image name kept between setScenario and OnEnable, and resolved to a full path through the
	/// controller's scenario.
	/// </summary>
	string pImageToLoad;
	
	public void setScenario(ScenarioModel scenario) {	
		if (scenario == null)
			return;
		if (scenario != null) {
			if (yearLabel != null) {
				yearLabel.text = string.Format("{0} : {1}", MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.GeneralStrings_Year), scenario.year);
			}
			if (seasonLabel != null) {
				seasonLabel.text = MonoSingleton<LocalizeManager>.Instance.seasonType2LocalizedStr(scenario.season);
			}		
			if (titleLabel != null) {
				titleLabel.text = scenario.name;
			}
			if (descLabel != null) {
				descLabel.text = string.Format("{0}", TextParserUtil.parse(scenario.description));
			}	
			pImageToLoad = scenario.introImage;
		}
	}
	
	void OnEnable() {
		if (mainImage != null)
	    	mainImage.mainTexture = null;
		
		if (!string.IsNullOrEmpty(pImageToLoad) && MonoSingleton<GameController>.Instance.scenario != null) {
			string fullPath = MonoSingleton<GameController>.Instance.scenario.graphicDataFileFullPath(pImageToLoad);
			if (!string.IsNullOrEmpty(fullPath))
				StartCoroutine(loadGraphic(fullPath));
		}
	}
	
	public void show(bool show = true) {
		gameObject.SetActive(show);
	}
	public void onClose() {
		this.show(false);	
	}
	
	IEnumerator loadGraphic(string fullPath) {
		if (mainImage == null) {
			yield break;
		}
		WWW loader = new WWW(fullPath);
		// Time.deltaTime is added once per waiting frame, so the 10-second limit is measured in
		// scaled game time.
		float elapsedTime = 0.0f;
		while (!loader.isDone) 
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= 10.0f)
				break;
			yield return null;
		}
		// Covers both a timeout, where loading is not done, and a reported error; the loader is
		// disposed on either path.
		if (!loader.isDone || !string.IsNullOrEmpty(loader.error)) {
			Debugger.LogError("Loading failed (" + loader.error + ") for image " + fullPath);
			loader.Dispose();
			yield break;
		}
		Debugger.Log ("Loading success for image " + fullPath);
		mainImage.mainTexture = loader.texture;
		
		// An optional TweenAlpha on the image is replayed from its start to fade the new texture
		// in.
		TweenAlpha tweenAlpha = mainImage.GetComponent<TweenAlpha>();
		if (tweenAlpha != null) {
			tweenAlpha.enabled = true;
			tweenAlpha.ResetToBeginning ();
			tweenAlpha.PlayForward ();
		}
		
		loader.Dispose ();
		loader = null;
	}
}
