// The host's scene table: it does Unity's part of building a scene and no more.
// Scenes are not written: each scene name gets one root GameObject named like the scene,
// holding the root script the code names for it and SceneCommon.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneTable
{
	static readonly Dictionary<string, Type> rootScripts = new Dictionary<string, Type>
	{
		{ "S_SplashScreen", typeof(SplashScreen) },
		{ "S_NewGame", typeof(NewGame) },
		{ "S_GameScene", typeof(GameScene) },
		{ "S_Rules", typeof(Rules) },
		{ "S_GUI_MoveForces", typeof(GUIMoveForces) },
		{ "S_GUI_BuildForces", typeof(GUIBuildForces) },
		{ "S_GUI_Fortify", typeof(GUIFortify) },
		{ "S_GUI_Spy", typeof(GUISpy) },
		{ "S_GUI_EconomicHelp", typeof(GUIEconomicHelp) },
		{ "S_GUI_Subversion", typeof(GUISubversion) },
		{ "S_GUI_CancelMoveForces", typeof(GUICancelMoveForces) },
		{ "S_GUI_RegionInfos", typeof(GUIRegionInfos) },
		{ "S_GUI_NationInfos", typeof(GUINationInfos) },
		{ "S_GUI_WarTable", typeof(GUIWarTable) },
		{ "S_GUI_WarReport", typeof(GUIWarReport) },
		{ "S_GUI_MessageBox", typeof(GUIMessageBox) },
		{ "S_GUI_LanguageBox", typeof(GUILanguageBox) },
		{ "S_RankScreen", typeof(RankScreen) },
		{ "S_Statistics", typeof(Statistics) },
		{ "S_MainMenu", typeof(MainMenu) },
		{ "S_LoadGame", typeof(LoadGame) },
		{ "S_Scores", typeof(Scores) },
		{ "S_SaveGame", typeof(SaveGame) },
		{ "S_OptionsInGame", typeof(OptionsInGame) },
		{ "S_WinGame", typeof(EndGameScreen) },
		{ "S_LoseGame", typeof(EndGameScreen) },
	};

	public static void register()
	{
		Engine.sceneTable = name => build(name);
	}

	public static GameObject build(string sceneName)
	{
		GameObject root = new GameObject(sceneName);
		Type script;
		if (!rootScripts.TryGetValue(sceneName, out script))
		{
			// Every scene has SceneCommon, whose Start tells the scene loader that the scene is up.
			root.AddComponent<SceneCommon>();
			return root;
		}
		if (script == typeof(SplashScreen))
		{
			// The splash scene's panel fades in; its on-finished starts the loading.
			root.AddComponent<UIPanel>();
			TweenAlpha fadeIn = root.AddComponent<TweenAlpha>();
			fadeIn.from = 0f;
			fadeIn.to = 1f;
			fadeIn.enabled = false;
			SplashScreen splash = (SplashScreen)root.AddComponent(script);
			fadeIn.SetOnFinished(new EventDelegate.Callback(splash.startLoading));
		}
		else
			root.AddComponent(script);
		root.AddComponent<SceneCommon>();
		return root;
	}
}
