/*
 * The game's scenes in build order: a scene's level index (as OnLevelWasLoaded gets it) is its
 * position in this list.
 */
public static class SceneUtil
{
	public static string[] scenes = new string[]
	{
		Preferences.sceneNameSplashScreen,
		Preferences.sceneNameMainMenuScene,
		Preferences.sceneNameLoadingsScene,
		Preferences.sceneNameNewGameScene,
		Preferences.sceneNameLoadGameScene,
		Preferences.sceneNameMainGameScene,
		Preferences.sceneNameTutorialScene,
		Preferences.sceneNameRulesScene,
		Preferences.sceneNameOptionsInGameScene,
		Preferences.sceneNameOptionsMainMenuScene,
		Preferences.sceneNameCreditsScene,
		"S_GUI_BuildForces",
		"S_GUI_CombatResult",
		"S_GUI_EconomicHelp",
		"S_GUI_Fortify",
		"S_GUI_MoveForces",
		"S_GUI_NationInfos",
		"S_GUI_Spy",
		"S_GUI_Subversion",
		"S_GUI_MessageBox",
		"S_GUI_RegionInfos",
		"S_GUI_WarTable",
		"S_GUI_WarReport",
		"S_GUI_LanguageBox",
		"S_GUI_CancelMoveForces",
		"S_GUI_SpyEcoSubFort"
	};
}
