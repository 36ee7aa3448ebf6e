// The program's start and the scene navigation: windows pushed over a scene,
// onInFrontEvent, pop, queued pushes, loading tips.
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	/// <summary>Counts the onInFrontEvent messages its scene root gets.</summary>
	public class InFrontProbe : MonoBehaviour
	{
		public int inFront;

		void onInFrontEvent()
		{
			inFront++;
		}
	}

	static SceneLoaderController loader
	{
		get { return GameController.Instance.sceneLoader; }
	}

	/// <summary>Every scene root gets a probe as it is built; the program starts to the main menu.</summary>
	static GameObject startToMainMenu()
	{
		// Keeps the current scene builder and wraps it: the old one builds the scene, then the
		// root object, which carries the scene's name, gets a probe, so the main menu is probed as
		// it loads.
		Action<string> table = Engine.sceneTable;
		Engine.sceneTable = name =>
		{
			table(name);
			GameObject.Find(name).AddComponent<InFrontProbe>();
		};
		Application.LoadLevel(Preferences.sceneNameSplashScreen);
		// Waiting for loader.loading to drop as well as for the menu to be listed means the menu
		// is fully pushed before the caller counts its onInFrontEvent messages.
		runUntil(() => Engine.loadedScenes.Contains(Preferences.sceneNameMainMenuScene) && !loader.loading);
		return GameObject.Find(Preferences.sceneNameMainMenuScene);
	}

	/// <summary>
	/// Throws if the root was built before startToMainMenu wrapped the builder, since such a root
	/// has no probe.
	/// </summary>
	static int inFront(GameObject root)
	{
		return root.GetComponent<InFrontProbe>().inFront;
	}

	/// <summary>The tips of a language as the data file holds them.</summary>
	internal static HashSet<string> tipsIn(string language)
	{
		// The file holds one object per language name, each with a "tipsandtricks" object whose
		// values are the tip texts; the keys are dropped, and equal texts merge into one set
		// entry.
		string text = System.IO.File.ReadAllText(SystemUtil.combinePath(Preferences.pathToGameDefaultConfigDir, Preferences.localizationGameDataFileName));
		Dictionary<string, object> tips = (Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)Json.Deserialize(text))[language])["tipsandtricks"];
		HashSet<string> result = new HashSet<string>();
		foreach (object tip in tips.Values)
			result.Add((string)tip);
		return result;
	}

	[Fact]
	public void splashFadesInAndOutThenLoadsTheMainMenu()
	{
		Application.LoadLevel(Preferences.sceneNameSplashScreen);
		Assert.NotNull(GameObject.Find("S_SplashScreen").GetComponent<SplashScreen>());

		runUntil(() => Engine.loadedScenes.Contains(Preferences.sceneNameMainMenuScene));

		Assert.Null(GameObject.Find("S_SplashScreen"));
		Assert.NotNull(GameObject.Find("S_MainMenu"));
	}

	[Fact]
	public void guiWindowOpensOverTheMainMenuAndClosingItBringsTheMenuBack()
	{
		GameObject menu = startToMainMenu();
		// The menu's single onInFrontEvent comes from its own load; pushing the window raises the
		// window's count, and the menu is deactivated instead of counted.
		Assert.Equal(1, inFront(menu));
		Assert.False(loader.visibleSceneIsGUI());

		loader.pushScene("S_GUI_LanguageBox");
		runUntil(() => !loader.loading);

		GameObject window = GameObject.Find("S_GUI_LanguageBox");
		Assert.Equal(1, inFront(window));
		Assert.False(menu.activeSelf);
		Assert.True(loader.visibleSceneIsGUI());

		// A single step after onClose is enough to pop the window, reactivate the menu and send it
		// a second onInFrontEvent.
		window.GetComponent<GUILanguageBox>().onClose();
		Engine.Step();

		Assert.True(menu.activeSelf);
		Assert.Equal(2, inFront(menu));
		Assert.Null(GameObject.Find("S_GUI_LanguageBox"));
		Assert.False(loader.visibleSceneIsGUI());
	}

	[Fact]
	public void pushesWhileLoadingWaitTheirTurnAndClosingTheWindowsPopsThemAll()
	{
		GameObject menu = startToMainMenu();
		int loads = Engine.loadedScenes.Count;

		// The alert is requested while the language box is still loading, so it waits its turn:
		// the last loaded scene is still the language box.
		loader.pushScene("S_GUI_LanguageBox", true, false);
		GameController.Instance.showAlert("Title", "Message");
		Assert.Equal("S_GUI_LanguageBox", Engine.loadedScenes[Engine.loadedScenes.Count - 1]);

		runUntil(() => !loader.loading && Engine.loadedScenes.Contains("S_GUI_MessageBox"));
		// A second push of the language box while it is already open loads nothing new within five
		// frames, so only the two windows follow the count taken before.
		loader.pushScene("S_GUI_LanguageBox");
		Engine.Run(5);

		Assert.Equal(new[] { "S_GUI_LanguageBox", "S_GUI_MessageBox" }, Engine.loadedScenes.GetRange(loads, Engine.loadedScenes.Count - loads));
		Assert.Equal(1, inFront(GameObject.Find("S_GUI_MessageBox")));
		// The waiting message box goes over the language box, which stays active under it, unlike
		// the menu.
		Assert.True(GameObject.Find("S_GUI_LanguageBox").activeSelf);
		Assert.True(loader.visibleSceneIsGUI());

		// One call and one step close both windows and bring the menu back with its second
		// onInFrontEvent.
		GameController.Instance.hideVisibleGUI();
		Engine.Step();

		Assert.Null(GameObject.Find("S_GUI_MessageBox"));
		Assert.Null(GameObject.Find("S_GUI_LanguageBox"));
		Assert.Equal(2, inFront(menu));
		Assert.False(loader.visibleSceneIsGUI());
	}

	[Fact]
	public void loadingTipsAreAllDrawnFromTheCurrentLanguage()
	{
		HashSet<string> drawn = new HashSet<string>();
		// 200 draws go into a set, and the test expects them to reach every tip of the language
		// and nothing else.
		for (int i = 0; i < 200; i++)
			drawn.Add(loader.getRandomLoadingTipText());
		Assert.Equal(tipsIn("English"), drawn);

		// Both the locale and the loader are told of the new language before drawing again.
		LocalizeManager.Instance.setLocale(SystemLanguage.French);
		loader.onChangeLocalization(SystemLanguage.French);
		drawn.Clear();
		for (int i = 0; i < 200; i++)
			drawn.Add(loader.getRandomLoadingTipText());
		Assert.Equal(tipsIn("French"), drawn);
	}
}
