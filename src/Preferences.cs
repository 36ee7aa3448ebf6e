/*
 * Holds the game's global settings as mutable static members of a single class: switches, key
 * bindings, scene and file names, tuning numbers, colours and depths. It also has properties that
 * build resource and disk paths each time they are read. Plain fields get their values once, at
 * type initialization, and several are built from fields declared above them. Their textual order
 * therefore matters, and a later edit to a source field does not reach values already built from
 * it. Paired min/max properties clamp each write against the partner value, so the order of writes
 * matters. Path properties chain through each other and branch on the platform that SystemUtil
 * reports.
 */
using UnityEngine;

/// <summary>
/// Static and never instantiated; every member is reached through the class name, so a value
/// written by any caller is the value every other caller sees for the rest of the session.
/// </summary>
public static class Preferences
{
	public static bool debugMode = false;
	public static bool debugConsoleAllowed = false;
	public static bool loadWithoutMapBg = false;
	/// <summary>
	/// The debug key defaults to F1, separate from the F11 and F12 screenshot keys further down, so
	/// the three function keys do not overlap.
	/// </summary>
	public static KeyCode debugKeyCode = KeyCode.F1;
	
	/// <summary>
	/// gameName and gameVersion are read again on every access to the gameInfos banner near the end
	/// of the class, so changing them at runtime changes the next banner.
	/// </summary>
	public static string gameName = "Colonial Conquest";
	public static string gameURL = "http://www.publisher.example/colonial-conquest.html";
	public static string gameVersion = "1.160210";
	public static string developerName = "Example Studio";
	public static string developerURL = "http://studio.example";
	public static string publisherName = "Example Publishing";
	public static string publisherURL = "http://www.publisher.example";
	
	/// <summary>
	/// The rules address is kept as three separate pieces (root, page name, language suffix); how
	/// they are joined into one address is left to the callers.
	/// </summary>
	public static string rulesRootURL = "http://rules.example";
	public static string rulesPageName = "rules";
	public static string rulesLanguageSuffix = "lang=";
	
	/// <summary>
	/// Default map layer dimensions; 6792 by 3072 is a width-to-height ratio of about 2.21 to 1.
	/// </summary>
	public static int defaultMapLayerWidth = 6792;
	public static int defaultMapLayerHeight = 3072;
	/// <summary>
	/// defaultPlayerCount is a uint while nbPlayers further down is an int; both start at 6 but are
	/// separate fields, so writing one leaves the other unchanged.
	/// </summary>
	public static uint defaultPlayerCount = 6;
	
	public static bool seaFrontierEnabled = false;
	
	/// <summary>
	/// gameInfos reports enableSteam as a platform name and enableStatsAndAchievements as a plain
	/// true or false; the Game Center and Google Play flags do not appear in that banner.
	/// </summary>
	public static bool enableAI = true;
	public static bool enableSteam = false;
	public static bool enableGameCenter = false;
	public static bool enableGooglePlay = false;
	
	public static bool enableStatsAndAchievements = false;
	
	public static bool showFPS = false;
	public static bool showSoundNotFoundAlert = false;
	
	/// <summary>
	/// Shortcuts are Unity KeyCode values, each action on its own key; Escape is bound to jumping
	/// animations, so any shortcut added on Escape would share that key.
	/// </summary>
	public static KeyCode keyShortcutSpy = KeyCode.S;
	public static KeyCode keyShortcutBuild = KeyCode.B;
	public static KeyCode keyShortcutFortify = KeyCode.F;
	public static KeyCode keyShortcutMove = KeyCode.M;
	public static KeyCode keyShortcutSubversion = KeyCode.U;
	public static KeyCode keyShortcutEcoHelp = KeyCode.E;
	public static KeyCode keyShortcutInfoRegion = KeyCode.I;
	public static KeyCode keyShortcutScreenshot = KeyCode.F11;
	public static KeyCode keyShortcutScreenshotHD = KeyCode.F12;
	public static KeyCode keyShortcutJumpAnimations = KeyCode.Escape;
	
	/// <summary>
	/// Each scene name is a distinct string; Unity loads scenes by exact name, so renaming a scene
	/// means editing the matching field here.
	/// </summary>
	public static string sceneNameSplashScreen = "S_SplashScreen";
	public static string sceneNameMainGameScene = "S_GameScene";
	public static string sceneNameMainMenuScene = "S_MainMenu";
	public static string sceneNameLoadGameScene = "S_LoadGame";
	public static string sceneNameNewGameScene = "S_NewGame";
	public static string sceneNameTutorialScene = "S_Tutorial";
	public static string sceneNameRulesScene = "S_Rules";
	public static string sceneNameOptionsInGameScene = "S_OptionsInGame";
	public static string sceneNameOptionsMainMenuScene = "S_OptionsMainMenu";
	public static string sceneNameCreditsScene = "S_Credits";
	public static string sceneNameLoadingsScene = "S_Loading";
	public static string sceneNameRankScene = "S_RankScreen";
	public static string sceneNameWinGameScene = "S_WinGame";
	public static string sceneNameLoseGameScene = "S_LoseGame";
	public static string sceneNameStatisticsScene = "S_Statistics";
	public static string sceneNameScoresScene = "S_Scores";
	public static string sceneNameSaveGameScene = "S_SaveGame";
	
	/// <summary>
	/// Single folder-name segments that the path properties at the end of the class join together;
	/// gameDataDir sits under streaming assets through pathToGameData, and gameUserDir is the root
	/// that pathToGameUserDir picks per platform.
	/// </summary>
	public static string gameConfigDir = "Config";
	public static string gameAIDir = "AI";
	public static string gameSavesDir = "Saves";
	public static string gameDataDir = "Data";
	public static string gameUserDir = "ColonialConquestData";
	public static string gameMapsDir = "Scenarios";
	public static string gameSoundsDir = "Sounds";
	public static string gameSFXDir = "SFX";
	public static string gameMusicDir = "Music";
	public static string gameGraphicsDir = "Graphics";
	public static string gameLogsDir = "Logs";
	public static string gameCommonDir = "Common";
	public static string gameStatDir = "Stats";
	public static string gameRulesDir = "Rules";
	public static string gameFlashInfosDir = "FlashInfosRandomEvents";
	/// <summary>
	/// Takes the string held by gameFlashInfosDir when the class initializes, so both name the same
	/// folder; a later assignment to gameFlashInfosDir does not change this field.
	/// </summary>
	public static string gameRandomEventsDir = gameFlashInfosDir;
	/// <summary>
	/// Every data file name below appends this extension at type initialization, so it must stay
	/// declared before them, and a runtime change to it does not rename the files already built.
	/// </summary>
	public static string dataFileExt = ".json";
	
	public static string regionsDataFilename = "regions" + dataFileExt;
	public static string nationsDataFileName = "nations" + dataFileExt;
	public static string unitsDataFileName = "units" + dataFileExt;
	public static string playersDataFileName = "players" + dataFileExt;
	public static string scenarioDataFileName = "scenario" + dataFileExt;
	public static string configDataFileName = "cfg" + dataFileExt;
	public static string ordersDataFileName = "orders" + dataFileExt;
	public static string loadingTipsDataFileName = "tipsandtricks" + dataFileExt;
	/// <summary>
	/// The game and scenario localization files share the name localization.json, so they can only
	/// be told apart by the folder each is read from.
	/// </summary>
	public static string localizationGameDataFileName = "localization" + dataFileExt;
	public static string localizationScenarioDataFileName = "localization" + dataFileExt;
	public static string flashREventDataFilename = "flashRandomEvent" + dataFileExt;
	public static string rulesFilename = "rules" + dataFileExt;
	public static string scoresFilename = "scores" + dataFileExt;
	/// <summary>
	/// Like the names above, this is fixed at initialization as the base name plus ".json".
	/// </summary>
	public static string debugCmdFilename = "debugCmd" + dataFileExt;
	
	/// <summary>
	/// This base name already ends in the extension, which the per-turn helpers below rely on when
	/// they build and take apart file names.
	/// </summary>
	public static string statisticsDataFileName = "stats" + dataFileExt;
	/// <summary>
	/// Appends an underscore, the turn number and the extension to the base name, which already
	/// ends in the extension: turn 3 gives "stats.json_3.json" and turn 12 gives
	/// "stats.json_12.json". A negative turn keeps its minus sign, so -1 gives
	/// "stats.json_-1.json".
	/// </summary>
	public static string statisticsDataFileNameForTurn(int turn) {
		return string.Format("{0}_{1}{2}", statisticsDataFileName, turn.ToString(), dataFileExt);
	}
	/// <summary>
	/// Reverses statisticsDataFileNameForTurn by removing the pieces in a fixed order and parsing
	/// what is left. It returns -1 for null or empty input, and also when the remainder is not an
	/// integer.
	/// </summary>
	public static int statisticsTurnForDataFileName(string filename) {
		if(string.IsNullOrEmpty(filename)) {
			return -1;
		}
		// Cuts from the last extension to the end; using LastIndexOf keeps the extension inside
		// the base name, so "stats.json_3.json" becomes "stats.json_3".
		filename = filename.Remove(filename.LastIndexOf(dataFileExt));
		// Deletes the first occurrence of the base name, so "stats.json_3" becomes "_3".
		filename = filename.Remove(filename.IndexOf(statisticsDataFileName), statisticsDataFileName.Length);
		// Deletes only the first underscore, so "_3" becomes "3"; "_-2" becomes "-2", which parses
		// back to -2.
		filename = filename.Remove(filename.IndexOf("_"), 1);
		// Starts at -1 so that a failed parse falls through the catch with the same sentinel that
		// empty input returns.
		int value = -1;
		try
		{
			// int.Parse throws on text such as "x3" or "3_4" and on values outside the int range;
			// the catch turns each of these into -1.
			value = int.Parse(filename);
		} 
		catch
		{
			return value;
		}
		return value;
	}
	
	/// <summary>
	/// Fade times come in in/out pairs; the main-screen pair (2.0 in, 0.5 out) and the default pair
	/// (4.0 in, 0.5 out) are uneven, while the others use the same time both ways.
	/// </summary>
	public static float guiAppearFadeInDurationTime = 0.5f;
	public static float guiAppearFadeOutDurationTime = 0.5f;
	public static float loadScreenAppearFadeInDurationTime = 0.25f;
	public static float loadScreenAppearFadeOutDurationTime = 0.25f;
	public static float mainScreenAppearFadeInDurationTime = 2.0f;
	public static float mainScreenAppearFadeOutDurationTime = 0.5f;
	public static float infoBoxAppearFadeInDurationTime = 0.1f;
	public static float infoBoxAppearFadeOutDurationTime = 0.1f;
	/// <summary>
	/// The two alphas are on a 0 to 1 scale; info-box command buttons at 0.9 stay more opaque than
	/// disabled HUD buttons at 0.75.
	/// </summary>
	public static float infoBoxCommandButtonAlpha = 0.9f;
	
	public static float defaultAppearFadeInDurationTime = 4.0f;
	public static float defaultAppearFadeOutDurationTime = 0.5f;
	public static float hudDisabledCommandButtonAlpha = 0.75f;
	
	/// <summary>
	/// The path properties combine these names: main folder first, then Map or Scenes, then either
	/// a prefab name or a further MoveArrow or Animations folder followed by the prefab name.
	/// </summary>
	public static string prefabsMainDirName = "Prefabs";
	public static string prefabsMapDirName = "Map";
	public static string prefabsSceneDirName = "Scenes";
	public static string prefabsAnimationDirName = "Animations";
	public static string prefabsMoveArrowDirName = "MoveArrow";
	public static string prefabsRegionViewName = "RegionView";
	public static string prefabsRegionAnchorName = "RegionAnchor";
	public static string prefabsRegionArmyAnchorName = "RegionArmyAnchor";
	public static string prefabsRegionArmyFortifiedAnchorName = "RegionArmyFortifiedAnchor";
	public static string prefabsRegionNavyAnchorName = "RegionNavyAnchor";
	public static string prefabsRegionGroundCounterUnitAnchorName = "RegionGroundUnitCounterAnchor";
	public static string prefabsRegionSeaCounterUnitAnchorName = "RegionSeaUnitCounterAnchor";
	public static string prefabsRegionEcoHelpAnchorName = "RegionEcoHelpAnchor";
	
	/// <summary>
	/// These names are used with prefabsMapDirName by the path properties, except the arrow names,
	/// which also take prefabsMoveArrowDirName.
	/// </summary>
	public static string prefabsUnitRetreatingFlagName = "UnitRetreatingFlag";
	public static string prefabsUnitMoralSliderName = "UnitMoralSlider";
	public static string prefabsRegionArmyArrowName = "ArmyArrow";
	public static string prefabsRegionArmyMultipleArrowName = "ArmyMultipleArrow";
	public static string prefabsRegionArmyArrow2Name = "ArmyArrow2";
	public static string prefabsRegionArmyMultipleArrow2Name = "ArmyMultipleArrow2";
	public static string prefabsRegionNavyArrowName = "NavyArrow";
	public static string prefabsRegionNavyMultipleArrowName = "NavyMultipleArrow";
	public static string prefabsRegionNavyArrow2Name = "NavyArrow2";
	public static string prefabsRegionNavyMultipleArrow2Name = "NavyMultipleArrow2";
	public static string prefabsMoveView = "RegionMoveView";
	
	public static string prefabsRegionConnectionName = "RegionConnectionView";
	public static string prefabsRegionConnectionsName = "RegionConnectionsView";
	public static string prefabMoveOrderUnitViewName = "MoveOrderUnitView";
	public static string prefabsMoveOrderArrowViewName = "MoveOrderArrowView";
	public static string prefabsMoveOrderArrowShadowName = "MoveOrderArrowShadow";
	public static string prefabsRegionGroundMoveViewName = "RegionGroundMoveView";
	public static string prefabsRegionSeaMoveViewName = "RegionSeaMoveView";
	public static string prefabsRegionSeaDestinationMoveViewName = "RegionSeaDestinationMoveView";
	
	/// <summary>
	/// The war report, war table, info event and cancel-move names are combined with
	/// prefabsSceneDirName instead of the map folder.
	/// </summary>
	public static string prefabsWarReportEntryAttackName = "WarReportEntry_Attack";
	public static string prefabsWarReportEntryDetailsAttackName = "WarReportEntry_AttackDetails";
	public static string prefabsWarReportEntryDefenseName = "WarReportEntry_Defense";
	public static string prefabsWarReportEntryMoveOrderName = "WarReportEntry_MoveOrder";
	/// <summary>
	/// Holds the same string as prefabsWarReportEntryAttackName, so both fields refer to the attack
	/// entry prefab.
	/// </summary>
	public static string prefabsWarReportEntryName = "WarReportEntry_Attack";
	public static string prefabsWarTableEntryName = "WarTableEntry";
	public static string prefabsInfoEventName = "InfosEvent";
	
	public static string prefabsCancelMoveEntryName = "CancelMoveEntry";
	public static string prefabsMapLayerName = "MapLayer";
	public static string prefabsAudioSource = "AudioSource";
	
	public static string prefabsAnimationArmyWeaponBulletName = "ArmyWeaponBullet";
	public static string prefabsAnimationArmyWeaponShotParticuleName = "ArmyWeaponShotParticule";
	public static string prefabsAnimationArmyWeaponExplosionParticuleName = "ArmyWeaponExplosionParticule";

	public static string prefabsAnimationNavyWeaponBulletName = "NavyWeaponBullet";
	public static string prefabsAnimationNavyWeaponShotParticuleName = "NavyWeaponShotParticule";
	public static string prefabsAnimationNavyWeaponExplosionParticuleName = "NavyWeaponExplosionParticule";
	
	/// <summary>
	/// Every sound file name below appends this extension at type initialization; changing it at
	/// runtime leaves those names as they were.
	/// </summary>
	public static string defaultSoundFileExtension = ".mp3";
	public static string musicMainThemeSoundFile = "Theme_Colonial" + defaultSoundFileExtension;
		
	/// <summary>
	/// Sound file names fall into groups by prefix: CMD for commands, EVT for game events, GUI for
	/// interface clicks, COM for combat and REG for region ambiences.
	/// </summary>
	public static string CMD_Build = "CMD_Build" + defaultSoundFileExtension;
	public static string CMD_BuildNavy = "CMD_BuildNavy" + defaultSoundFileExtension;
	public static string CMD_EconomicHelp = "CMD_EconomicHelp" + defaultSoundFileExtension;
	public static string CMD_PeaceRequest = "CMD_PeaceRequest" + defaultSoundFileExtension;
	public static string CMD_Fortify = "CMD_Fortify" + defaultSoundFileExtension;
	public static string CMD_NextTurn = "CMD_NextTurn" + defaultSoundFileExtension;
	public static string CMD_Spy = "CMD_Spy" + defaultSoundFileExtension;
	public static string CMD_SubvertFailed = "CMD_SubvertFailed" + defaultSoundFileExtension;
	public static string CMD_SubvertSuccess = "CMD_SubvertSuccess" + defaultSoundFileExtension;
	
	public static string EVT_TurnStart = "EVT_TurnStart" + defaultSoundFileExtension;
	public static string EVT_GameWon = "EVT_GameWon" + defaultSoundFileExtension;
	public static string EVT_GameLost = "EVT_GameLost" + defaultSoundFileExtension;
	public static string EVT_RandomEventShow = "EVT_RandomEventShow" + defaultSoundFileExtension;
	public static string EVT_RankScreenShow = "EVT_RankScreenShow" + defaultSoundFileExtension;
	public static string EVT_WarReportShow = "EVT_WarReportShow" + defaultSoundFileExtension;
	public static string EVT_TimeOver = "EVT_TimeOver" + defaultSoundFileExtension;
	public static string EVT_TimeWarning = "EVT_TimeWarning" + defaultSoundFileExtension;
	
	
	public static string GUI_DefaultClic = "GUI_DefaultClic" + defaultSoundFileExtension;
	public static string GUI_DefaultMenuClic = "GUI_DefaultMenuClic" + defaultSoundFileExtension;
	public static string GUI_DefaultCloseClic = "GUI_DefaultCloseClic" + defaultSoundFileExtension;
	public static string GUI_LaunchGame = "GUI_LaunchGame" + defaultSoundFileExtension;
	public static string GUI_LaunchGameLoop = "GUI_LaunchGameLoop" + defaultSoundFileExtension;

	public static string COM_CombatRoundStart = "COM_CombatRoundStart" + defaultSoundFileExtension;
	public static string COM_CombatRoundEnd = "COM_CombatRoundEnd" + defaultSoundFileExtension;
	public static string COM_CombatLost = "COM_CombatLost" + defaultSoundFileExtension;
	public static string COM_CombatWon = "COM_CombatWon" + defaultSoundFileExtension;
	public static string COM_LandBattleBackground = "COM_LandBattleBackground" + defaultSoundFileExtension;
	public static string COM_GroundAttack = "COM_GroundAttack" + defaultSoundFileExtension;
	public static string COM_GroundMove = "COM_GroundMove" + defaultSoundFileExtension;
	public static string COM_GroundCombatLost = "COM_GroundCombatLost" + defaultSoundFileExtension;
	public static string COM_AttackerRetreat = "COM_AttackerRetreat" + defaultSoundFileExtension;
	public static string COM_DefenderRetreat = "COM_DefenderRetreat" + defaultSoundFileExtension;
	
	public static string COM_SeaAttack = "COM_SeaAttack" + defaultSoundFileExtension;
	public static string COM_SeaMove = "COM_SeaMove" + defaultSoundFileExtension;
	public static string COM_SeaCombatLost = "COM_SeaCombatLost" + defaultSoundFileExtension;
	public static string COM_ArmyNoDamage = "COM_ArmyNoDamage" + defaultSoundFileExtension;
	public static string COM_ArmyWeaponShot = "COM_ArmyWeaponShot" + defaultSoundFileExtension;
	/// <summary>
	/// The variant counts stand beside their base names, which are stored with the extension only:
	/// army shot 3, army explosion 2, navy shot 1, navy explosion 2.
	/// </summary>
	public static int COM_ArmyWeaponShotSoundVariants = 3;
	public static string COM_ArmyWeaponExplosion = "COM_ArmyWeaponExplosion" + defaultSoundFileExtension;
	public static int COM_ArmyWeaponExplosionSoundVariants = 2;
	public static string COM_NavyNoDamage = "COM_NavyNoDamage" + defaultSoundFileExtension;
	public static string COM_NavyWeaponShot = "COM_NavyWeaponShot" + defaultSoundFileExtension;
	public static int COM_NavyWeaponShotSoundVariants = 1;
	public static string COM_NavyWeaponExplosion = "COM_NavyWeaponExplosion" + defaultSoundFileExtension;
	public static int COM_NavyWeaponExplosionSoundVariants = 2;
	
	/// <summary>
	/// Like the other combat names, this is "COM_ArmyDefeated" plus the extension, built once at
	/// initialization.
	/// </summary>
	public static string COM_ArmyDefeated = "COM_ArmyDefeated" + defaultSoundFileExtension;
	
	/// <summary>
	/// One ambience name for each terrain, plus an overtone for supply centres and, further down,
	/// sea-storm and snow names.
	/// </summary>
	public static string REG_Plain = "REG_Plain" + defaultSoundFileExtension;
	public static string REG_Desert = "REG_Desert" + defaultSoundFileExtension;
	public static string REG_Jungle = "REG_Jungle" + defaultSoundFileExtension;
	public static string REG_Mountain = "REG_Mountain" + defaultSoundFileExtension;
	public static string REG_Forest = "REG_Forest" + defaultSoundFileExtension;
	public static string REG_Savanah = "REG_Savanah" + defaultSoundFileExtension;
	public static string REG_Island = "REG_Island" + defaultSoundFileExtension;	
	public static string REG_SupplyCenterOvertone = "REG_SupplyCenterOvertone" + defaultSoundFileExtension;	
	
	public static string REG_Sea_Storm = "REG_Sea_Storm" + defaultSoundFileExtension;
	public static string REG_Snow = "REG_Snow" + defaultSoundFileExtension;
	
	/// <summary>
	/// Event names are matched as exact strings; onInFrontEvent starts in lower case while the
	/// pause and resume names start in upper case, so callers should use the fields rather than
	/// retyping the text.
	/// </summary>
	public static string onInFrontEvent = "onInFrontEvent";
	public static string autoSaveDirName = "autosave";
	/// <summary>
	/// The map image names are offset by one: mapLayer0Name is "Map.png", mapLayer1Name is
	/// "Layer0.png" and mapLayer2Name is "Layer1.png".
	/// </summary>
	public static string mapLayer0Name = "Map.png";
	public static string mapLayer1Name = "Layer0.png";
	public static string mapLayer2Name = "Layer1.png";
	
	/// <summary>
	/// Names of three check buttons, kept as strings so callers can look the buttons up by name.
	/// </summary>
	public static string checkButtonDifficulty = "CheckButtonDifficulty";
	public static string checkButtonScore = "CheckButtonScore";
	public static string checkButtonScreenplay = "CheckButtonScreenplay";
	
	public static string onGamePausedEvent = "OnGamePaused";
	public static string onGameResumeEvent = "OnGameResumed";
	
	/// <summary>
	/// The begin and end load-scene event names start in lower case, like onInFrontEvent.
	/// </summary>
	public static string onGameBeginLoadSceneEvent = "onGameBeginLoadSceneEvent";
	public static string onGameEndLoadSceneEvent = "onGameEndLoadSceneEvent";
	
	/// <summary>
	/// Volumes start at 50 against a maxSoundVolume of 100; unlike the min/max properties further
	/// down, nothing here clamps a written volume.
	/// </summary>
	public static bool enableSounds = true;
	public static bool enableMusics = true;
	public static int soundVolume = 50;
	public static int musicVolume = 50;
	public static int maxSoundVolume = 100;
	public static int nbPlayers = 6;
	public static int defaultWinningScore = 500;
	/// <summary>
	/// timerAlarmTimeSec is 30, a tenth of the 300 in playingTurnDuration.
	/// </summary>
	public static int playingTurnDuration = 300;
	/// <summary>
	/// Autosave and statistics saves both default to an interval of one turn.
	/// </summary>
	public static int turnBetweenAutoSave = 1;
	public static int turnBetweenStatSave = 1;
	public static int timerAlarmTimeSec = 30;
	public static bool inverseMapZoom = false;
	
	/// <summary>
	/// The difficulty starts at Easy and can be overwritten by any caller, like every other field
	/// here.
	/// </summary>
	public static DifficultyLevel gameDifficultyLevel = DifficultyLevel.Easy;
	
	/// <summary>
	/// defaultDevise holds the pound sign as a one-character string.
	/// </summary>
	public static string defaultDevise = "£";
	/// <summary>
	/// At the defaults one unit is worth one life point for both army and navy.
	/// </summary>
	public static uint armyUnitPerLifePoints = 1;
	public static uint navyUnitPerLifePoints = 1;
	/// <summary>
	/// The uint casts only make the literal types explicit; maxMovementsForUnitType below reads
	/// these two fields.
	/// </summary>
	public static uint armyMaxMovements = (uint)20;
	public static uint navyMaxMovements = (uint)0;
	public static uint moralRemovedPerRoundLost = 1;
	/// <summary>
	/// Generation caps are ints, while the movement fields above are uints; army allows 50 and navy
	/// 10.
	/// </summary>
	public static int armyMaxGenerated = 50;
	public static int navyMaxGenerated = 10;
	
	
	/// <summary>
	/// Returns a unit type's movement allowance through one branch per known type. Army returns
	/// armyMaxMovements (20 by default), Navy returns navyMaxMovements (0), and Vehicle or any
	/// other value returns 0. A new unit type therefore gets 0 unless a branch is added for it.
	/// </summary>
	public static uint maxMovementsForUnitType(UnitType type) {
		if(type == UnitType.Army) {
			return armyMaxMovements;
		}
		if(type == UnitType.Navy) {
			return navyMaxMovements;
		}
		// Vehicle has no field of its own; its explicit 0 is the same as the fallback after it.
		if(type == UnitType.Vehicle) {
			return 0;
		}
		return 0;
	}
	
	/// <summary>
	/// Backing fields for the six minimum allowances, one for each pair of region kind (ground,
	/// sea) and unit type (army, navy, vehicle). These initial values are not checked; every later
	/// write should go through the clamping properties.
	/// </summary>
	private static uint pGroundRegionsMinArmyAllowedInLifePoints = 1;
	private static uint pGroundRegionsMinNavyAllowedInLifePoints = 0;
	private static uint pGroundRegionsMinVehicleAllowedInLifePoints = 0;
	private static uint pSeaRegionsMinArmyAllowedInLifePoints = 0;
	private static uint pSeaRegionsMinNavyAllowedInLifePoints = 0;
	private static uint pSeaRegionsMinVehicleAllowedInLifePoints = 0;
	
	/// <summary>
	/// Each min setter compares the new value with the matching max property and stores that max
	/// when the new value is larger. After a write, min is therefore never above max. For example,
	/// with the ground army max at 10, writing 15 stores 10.
	/// </summary>
	public static uint groundRegionsMinArmyAllowedInLifePoints {
		get { return pGroundRegionsMinArmyAllowedInLifePoints; }
		set { if(value > groundRegionsMaxArmyAllowedInLifePoints) { pGroundRegionsMinArmyAllowedInLifePoints = groundRegionsMaxArmyAllowedInLifePoints; } else { pGroundRegionsMinArmyAllowedInLifePoints = value; } }
	}
	public static uint groundRegionsMinNavyAllowedInLifePoints {
		get { return pGroundRegionsMinNavyAllowedInLifePoints; }
		set { if(value > groundRegionsMaxNavyAllowedInLifePoints) { pGroundRegionsMinNavyAllowedInLifePoints = groundRegionsMaxNavyAllowedInLifePoints; } else { pGroundRegionsMinNavyAllowedInLifePoints = value; } }
	}
	public static uint groundRegionsMinVehicleAllowedInLifePoints {
		get { return pGroundRegionsMinVehicleAllowedInLifePoints; }
		set { if(value > groundRegionsMaxVehicleAllowedInLifePoints) { pGroundRegionsMinVehicleAllowedInLifePoints = groundRegionsMaxVehicleAllowedInLifePoints; } else { pGroundRegionsMinVehicleAllowedInLifePoints = value; } }
	}
	/// <summary>
	/// The sea maxima start at 0, so any positive sea minimum written before its maximum is raised
	/// is stored as 0. Raise the maximum first, then the minimum.
	/// </summary>
	public static uint seaRegionsMinArmyAllowedInLifePoints {
		get { return pSeaRegionsMinArmyAllowedInLifePoints; }
		set { if(value > seaRegionsMaxArmyAllowedInLifePoints) { pSeaRegionsMinArmyAllowedInLifePoints = seaRegionsMaxArmyAllowedInLifePoints; } else { pSeaRegionsMinArmyAllowedInLifePoints = value; } }
	}
	public static uint seaRegionsMinNavyAllowedInLifePoints {
		get { return pSeaRegionsMinNavyAllowedInLifePoints; }
		set { if(value > seaRegionsMaxNavyAllowedInLifePoints) { pSeaRegionsMinNavyAllowedInLifePoints = seaRegionsMaxNavyAllowedInLifePoints; } else { pSeaRegionsMinNavyAllowedInLifePoints = value; } }
	}
	public static uint seaRegionsMinVehicleAllowedInLifePoints {
		get { return pSeaRegionsMinVehicleAllowedInLifePoints; }
		set { if(value > seaRegionsMaxVehicleAllowedInLifePoints) { pSeaRegionsMinVehicleAllowedInLifePoints = seaRegionsMaxVehicleAllowedInLifePoints; } else { pSeaRegionsMinVehicleAllowedInLifePoints = value; } }
	}
	
	/// <summary>
	/// 4294967295 is uint.MaxValue, which leaves ground regions with no practical upper allowance
	/// at the defaults; the sea maxima start at 0, matching their minima.
	/// </summary>
	private static uint pGroundRegionsMaxArmyAllowedInLifePoints = 4294967295;
	private static uint pGroundRegionsMaxNavyAllowedInLifePoints = 4294967295;
	private static uint pGroundRegionsMaxVehicleAllowedInLifePoints = 4294967295;
	private static uint pSeaRegionsMaxArmyAllowedInLifePoints = 0;
	private static uint pSeaRegionsMaxNavyAllowedInLifePoints = 0;
	private static uint pSeaRegionsMaxVehicleAllowedInLifePoints = 0;
	
	/// <summary>
	/// Max setters mirror the min setters: a value below the current minimum is replaced by that
	/// minimum. The ground army min starts at 1, so writing 0 stores 1.
	/// </summary>
	public static uint groundRegionsMaxArmyAllowedInLifePoints { 
		get { return pGroundRegionsMaxArmyAllowedInLifePoints; }
		set { if(value < groundRegionsMinArmyAllowedInLifePoints) { pGroundRegionsMaxArmyAllowedInLifePoints = groundRegionsMinArmyAllowedInLifePoints; } else { pGroundRegionsMaxArmyAllowedInLifePoints = value; } }
	} 
	public static uint groundRegionsMaxNavyAllowedInLifePoints { 
		get { return pGroundRegionsMaxNavyAllowedInLifePoints; }
		set { if(value < groundRegionsMinNavyAllowedInLifePoints) { pGroundRegionsMaxNavyAllowedInLifePoints = groundRegionsMinNavyAllowedInLifePoints; } else { pGroundRegionsMaxNavyAllowedInLifePoints = value; } }
	} 
	public static uint groundRegionsMaxVehicleAllowedInLifePoints { 
		get { return pGroundRegionsMaxVehicleAllowedInLifePoints; }
		set { if(value < groundRegionsMinVehicleAllowedInLifePoints) { pGroundRegionsMaxVehicleAllowedInLifePoints = groundRegionsMinVehicleAllowedInLifePoints; } else { pGroundRegionsMaxVehicleAllowedInLifePoints = value; } }
	} 
	/// <summary>
	/// For sea regions the min and max both start at 0, so writing 0 to a sea max is kept and
	/// raising it has no lower bound to meet.
	/// </summary>
	public static uint seaRegionsMaxArmyAllowedInLifePoints { 
		get { return pSeaRegionsMaxArmyAllowedInLifePoints; }
		set { if(value < seaRegionsMinArmyAllowedInLifePoints) { pSeaRegionsMaxArmyAllowedInLifePoints = seaRegionsMinArmyAllowedInLifePoints; } else { pSeaRegionsMaxArmyAllowedInLifePoints = value; } }
	} 
	public static uint seaRegionsMaxNavyAllowedInLifePoints { 
		get { return pSeaRegionsMaxNavyAllowedInLifePoints; }
		set { if(value < seaRegionsMinNavyAllowedInLifePoints) { pSeaRegionsMaxNavyAllowedInLifePoints = seaRegionsMinNavyAllowedInLifePoints; } else { pSeaRegionsMaxNavyAllowedInLifePoints = value; } }
	} 
	public static uint seaRegionsMaxVehicleAllowedInLifePoints { 
		get { return pSeaRegionsMaxVehicleAllowedInLifePoints; }
		set { if(value < seaRegionsMinVehicleAllowedInLifePoints) { pSeaRegionsMaxVehicleAllowedInLifePoints = seaRegionsMinVehicleAllowedInLifePoints; } else { pSeaRegionsMaxVehicleAllowedInLifePoints = value; } }
	} 
	
	/// <summary>
	/// Per-region caps on item counts: burning allows 3, units 2, and every other listed kind 1.
	/// </summary>
	public static uint regionMaxCity = 1;
	public static uint regionMaxPort = 1;
	public static uint regionMaxSupplyCenter = 1;
	public static uint regionMaxFortification = 1;	
	public static uint regionMaxBurning = 3;	
	public static uint regionMaxNewlyAcquired = 1;	
	public static uint regionMaxSeaPort = 1;
	public static uint regionMaxUnit = 2;
	public static uint regionMaxOthers = 1;
	
	/// <summary>
	/// Spying on a fortified region costs five times as much as on an unfortified one: 1000000
	/// against 200000.
	/// </summary>
	public static uint spyFortifiedRegionCost = 1000000;
	public static uint spyUnfortifiedRegionCost = 200000;
	
	/// <summary>
	/// Income min and max both start at 10, so the income range begins as a single value.
	/// </summary>
	private static int pSpyApproxPercentIncomeValueMin = 10;
	private static int pSpyApproxPercentIncomeValueMax = 10;
	
	/// <summary>
	/// The army count range starts at 10 to 20, the only pair here with a real gap at the defaults.
	/// </summary>
	private static int pSpyApproxPercentArmyCountMin = 10;
	private static int pSpyApproxPercentArmyCountMax = 20;
	
	/// <summary>
	/// Uses the same clamping as the region allowances: min writes are capped at the current max,
	/// and max writes are raised to the current min. With income at 10 and 10, writing 15 to the
	/// min stores 10 unless the max is raised first.
	/// </summary>
	public static int spyApproxPercentIncomeValueMin { 
		get { return pSpyApproxPercentIncomeValueMin; } 
		set { if(value > spyApproxPercentIncomeValueMax) { pSpyApproxPercentIncomeValueMin = spyApproxPercentIncomeValueMax; } else { pSpyApproxPercentIncomeValueMin = value; } }
	}
	public static int spyApproxPercentIncomeValueMax { 
		get { return pSpyApproxPercentIncomeValueMax; } 
		set { if(value < spyApproxPercentIncomeValueMin) { pSpyApproxPercentIncomeValueMax = spyApproxPercentIncomeValueMin; } else { pSpyApproxPercentIncomeValueMax = value; } }
	}
	public static int spyApproxPercentArmyCountMin { 
		get { return pSpyApproxPercentArmyCountMin; } 
		set { if(value > spyApproxPercentArmyCountMax) { pSpyApproxPercentArmyCountMin = spyApproxPercentArmyCountMax; } else { pSpyApproxPercentArmyCountMin = value; } }
	}
	public static int spyApproxPercentArmyCountMax { 
		get { return pSpyApproxPercentArmyCountMax; }
		set { if(value < spyApproxPercentArmyCountMin) { pSpyApproxPercentArmyCountMax = spyApproxPercentArmyCountMin; } else { pSpyApproxPercentArmyCountMax = value; } }
	}
	/// <summary>
	/// The navy properties read and write the army count backing fields.
	/// spyApproxPercentNavyCountMin and Max therefore always equal the army values, and a write to
	/// either pair changes both.
	/// </summary>
	public static int spyApproxPercentNavyCountMin { 
		get { return spyApproxPercentArmyCountMin; } 
		set { if(value > spyApproxPercentArmyCountMax) { pSpyApproxPercentArmyCountMin = spyApproxPercentArmyCountMax; } else { pSpyApproxPercentArmyCountMin = value; } }
	}
	public static int spyApproxPercentNavyCountMax { 
		get { return spyApproxPercentArmyCountMax; } 
		set { if(value < spyApproxPercentArmyCountMin) { pSpyApproxPercentArmyCountMax = spyApproxPercentArmyCountMin; } else { pSpyApproxPercentArmyCountMax = value; } }
	}
	
	/* ARMY */
	public static string stringHiddenRegionInformation = " ? ";
	
	/* ECONOMIE */
	
	public static uint subversionAmountStep = 100000;
	/// <summary>
	/// The step fields are plain values: 100000 per subversion step, one army life point per step,
	/// and fortifyAmount at ten times the subversion step.
	/// </summary>
	public static uint subversionArmyLifePointsRemovedPerStep = 1;
	public static uint fortifyAmount = 1000000;
	
	/// <summary>
	/// Backing fields for the loan range, 300000 to 7900000, held as ulong through explicit casts
	/// of the literals.
	/// </summary>
	private static ulong pEconomicHelpMajorLoanMightEndWarMinRange = (ulong)300000;
	private static ulong pEconomicHelpMajorLoanMightEndWarMaxRange = (ulong)7900000;
	
	/// <summary>
	/// Uses the same clamping pair as above; writing a min above 7900000 stores 7900000 unless the
	/// max is raised first.
	/// </summary>
	public static ulong economicHelpMajorLoanMightEndWarMinRange { 
		get { return pEconomicHelpMajorLoanMightEndWarMinRange; } 
		set { if(value > economicHelpMajorLoanMightEndWarMaxRange) { pEconomicHelpMajorLoanMightEndWarMinRange = economicHelpMajorLoanMightEndWarMaxRange; } else { pEconomicHelpMajorLoanMightEndWarMinRange = value; } }
	}
	public static ulong economicHelpMajorLoanMightEndWarMaxRange { 
		get { return pEconomicHelpMajorLoanMightEndWarMaxRange; } 
		set { if(value < economicHelpMajorLoanMightEndWarMinRange) { pEconomicHelpMajorLoanMightEndWarMaxRange = economicHelpMajorLoanMightEndWarMinRange; } else { pEconomicHelpMajorLoanMightEndWarMaxRange = value; } }
	}
	
	/// <summary>
	/// 6000000 lies inside the default loan range of 300000 to 7900000, but it is a uint field with
	/// no clamping link to that range.
	/// </summary>
	public static uint economicHelpAILoanEndWar = 6000000;
	public static uint economicHelpLoanStep = 100000;
	public static uint economicHelpMinorBuildCountLifePointPerStep = 10;
	/// <summary>
	/// The division runs in float before the cast, so the double holds a float-rounded third, not
	/// the result of 1.0/3.0 computed in double.
	/// </summary>
	public static double economicHelpAILoanRatioPeaceMargin = (double)(1f/3f);//0.33333334326744080
	
	
	/* COMBAT */
	
	public static DiceType diceTypeForCombat = DiceType.DICE_1D10;
	/// <summary>
	/// Starts at 20 like armyMaxMovements, but it is a separate int field; changing one does not
	/// change the other.
	/// </summary>
	public static int maxMouvementPerRounds = 20;
	
	/// <summary>
	/// Winning and losing a battle each move pv by 1 at the defaults.
	/// </summary>
	public static int pvAmountWinBattle = 1;
	public static int pvAmountLoseBattle = 1;
	
	/// <summary>
	/// Terrain modifiers come as parallel defense and attack sets. Jungle gives attack +2 and
	/// defense 0, desert gives both +1, and plain gives both -1.
	/// </summary>
	public static int defenseModifierPlain = -1;
	public static int defenseModifierForest = -1;
	public static int defenseModifierMountain = -1;
	public static int defenseModifierDesert = 1;
	public static int defenseModifierJungle = 0;
	
	public static int attackModifierPlain = -1;
	public static int attackModifierForest = 0;
	public static int attackModifierMountain = 1;
	public static int attackModifierDesert = 1;
	public static int attackModifierJungle = 2;
	
	/// <summary>
	/// Both shot multipliers are 2 at the defaults; fortified regions and supply centres share the
	/// value but not the field.
	/// </summary>
	public static uint fortifiedShotsMultiplier = 2;
	public static uint supplyCenterShotsMultiplier = 2;
	
	
	/* INCOME */
	
	public static uint supplyCenterIncomeBonus = 2000000;
	/// <summary>
	/// Matches supplyCenterIncomeBonus at 2000000; the two are separate fields.
	/// </summary>
	public static uint theaterFullIncomeBonus = 2000000;
	
	/* AI MISALLEGIEANCE CALCULUS */
	
	public static int aiPresenceCountSameTheater = 2;
	/// <summary>
	/// The predilection-theatre count is higher in peace (3) than in war (2); the same-theatre
	/// count is 2 and the above-average garrison count is 5.
	/// </summary>
	public static int aiPresenceCountPredilectionTheaterPeace = 3;
	public static int aiPresenceCountPredilectionTheaterWar = 2;
	public static int aiPresenceCountAboveAvgGarrison = 5;
	/// <summary>
	/// An int penalty of 20, unlike the uint multipliers further down.
	/// </summary>
	public static int aiWarDeclarationPenalty = 20;
	
	/* AI PEACE */
	
	public static int aiStandardPeaceTurnDuration = 4;
	
	/* AI GARRISON */
	public static uint aiGarrisonSpyThreshold = 3;
	/// <summary>
	/// Garrison spy threshold and provision-centre multiplier both start at 3.
	/// </summary>
	public static uint aiProvisionCenterGarrisonMultiplier = 3;
	
	/* AI INTERNATIONAL DIPLOMACY */
	public static uint aiDefBasedAttackMultiplier = 2;
	/// <summary>
	/// The fortified multiplier (3) is one above the plain defence-based multiplier (2).
	/// </summary>
	public static uint aiFortifiedDefBasedAttackMultiplier = 3;
	
	/// <summary>
	/// A negative float ratio, unlike the double peace margin used for loans.
	/// </summary>
	public static float aiPeaceDeclarationPVRatio = -0.33f;
	
	/// <summary>
	/// Built once as "*" plus the extension, giving "*.json"; later changes to dataFileExt do not
	/// update it.
	/// </summary>
	public static string aiProfilsearchPattern = "*"+dataFileExt;
	
	/* RANKING EVALUATION */
	
	public static DiceType economicIncomeValueForRank0Dice = DiceType.DICE_Undefined;
	
	/// <summary>
	/// Economic rank 0 has an undefined dice and 0 for both factor and base. Ranks A to D each get
	/// a dice, factor and base, with factors falling 14, 6, 3, 0 while the base stays at 100000.
	/// </summary>
	public static uint economicIncomeValueForRank0Factor = (uint) 0;
	public static uint economicIncomeValueForRank0Base = (uint) 0;
	
	public static DiceType economicIncomeValueForRankADice = DiceType.DICE_1D5;
	
	public static uint economicIncomeValueForRankAFactor = (uint) 14;
	public static uint economicIncomeValueForRankABase = (uint) 100000;
	
	public static DiceType economicIncomeValueForRankBDice =DiceType.DICE_1D5;

	public static uint economicIncomeValueForRankBFactor = (uint) 6;
	public static uint economicIncomeValueForRankBBase = (uint) 100000;
	
	public static DiceType economicIncomeValueForRankCDice = DiceType.DICE_1D4;

	public static uint economicIncomeValueForRankCFactor = (uint) 3;
	public static uint economicIncomeValueForRankCBase = (uint) 100000;
	
	public static DiceType economicIncomeValueForRankDDice = DiceType.DICE_1D4;

	public static uint economicIncomeValueForRankDFactor = (uint) 0;
	public static uint economicIncomeValueForRankDBase = (uint) 100000;
	
	/// <summary>
	/// Both generated flags start false and are plain fields that any caller can set.
	/// </summary>
	public static bool economicRankGenerated = false;
	
	public static DiceType militaryDefenseValueForRank0Dice = DiceType.DICE_Undefined;
	
	/// <summary>
	/// Military rank 0 uses an undefined dice with factor 1 and base 1. Ranks A to C use base 10,
	/// and rank D uses base 1 with a 1D20 dice.
	/// </summary>
	public static uint militaryDefenseValueForRank0Factor = (uint) 1;
	public static uint militaryDefenseValueForRank0Base = (uint) 1;
	
	public static DiceType militaryDefenseValueForRankADice = DiceType.DICE_1D8;
	
	public static uint militaryDefenseValueForRankAFactor = (uint) 7;
	public static uint militaryDefenseValueForRankABase = (uint) 10;
	
	public static DiceType militaryDefenseValueForRankBDice = DiceType.DICE_1D4;

	public static uint militaryDefenseValueForRankBFactor = (uint) 5;
	public static uint militaryDefenseValueForRankBBase = (uint) 10;
	
	public static DiceType militaryDefenseValueForRankCDice = DiceType.DICE_1D3;

	public static uint militaryDefenseValueForRankCFactor = (uint) 3;
	public static uint militaryDefenseValueForRankCBase = (uint) 10;
	
	public static DiceType militaryDefenseValueForRankDDice = DiceType.DICE_1D20;

	public static uint militaryDefenseValueForRankDFactor = (uint) 5;
	public static uint militaryDefenseValueForRankDBase = (uint) 1;
	
	public static bool militaryRankGenerated = false;
	
	/// <summary>
	/// pvValueMax and pvValueMin are plain fields, not a clamped pair like those above, so nothing
	/// here stops a min being written above the max.
	/// </summary>
	public static uint pvValueMax = 50;
	public static uint pvValueMin = 13;

	
	/// <summary>
	/// Nation relations default to Neutral unless a caller assigns another value.
	/// </summary>
	public static NationRelationType defaultNationRelation = NationRelationType.Neutral;
	
	/// <summary>
	/// The era limits step down in thirds, from 0.666667 through 0.333334 to 0; all three era years
	/// start at 0.
	/// </summary>
	public static float scenarioEraColonialLimit = 0.666667f;
	public static float scenarioEraEmpireExtLimit = 0.333334f;
	public static float scenarioEraImperialLimit = 0f;
	
	public static int scenarioEraColonialYear = 0;
	public static int scenarioEraEmpireExtYear = 0;
	public static int scenarioEraImperialYear = 0;
	
	/// <summary>
	/// Colours are built once through ConvertUtil.HexToColor at type initialization. Unity's Color
	/// is a struct, so each field holds its own value and changing one does not change the others.
	/// </summary>
	public static Color seaRegionColor = ConvertUtil.HexToColor("AFAFAFFF");
	public static Color groundRegionColor = ConvertUtil.HexToColor("D6BBA7FF");
	
	/// <summary>
	/// The only colour set from a Unity constant rather than through ConvertUtil.HexToColor.
	/// </summary>
	public static Color impassableRegionColor = Color.white;
	public static Color highlightRegionAdditionalColor = ConvertUtil.HexToColor("0D0D0C00");
	public static Color highlightRegionFrontierAdditionalColor = ConvertUtil.HexToColor("0B0B0A00");
	public static Color shadowRegionColor = ConvertUtil.HexToColor("606060FF");
	public static Color shadowRegionAdditionalColor = ConvertUtil.HexToColor("50505000");
	public static Color shadowLayerColor = ConvertUtil.HexToColor("707070FF");
	public static Color selectRegionAdditionalColor = ConvertUtil.HexToColor("3B3B3B00");
	public static Color groundRegionFrontierDefaultColor = ConvertUtil.HexToColor("4B4B4BFF");
	public static Color selectRegionFrontierAdditionnalColor = ConvertUtil.HexToColor("50505000");
	public static Color groundRegionFrontierAdditionnalHoveredColor = ConvertUtil.HexToColor("50505000");
	public static Color seaRegionFrontierColor = ConvertUtil.HexToColor("4B4B4BFF");
	public static Color seaRegionHoveredColor = ConvertUtil.HexToColor("F0F0F0FF");
	public static Color textGainColor = ConvertUtil.HexToColor("214D08FF");
	public static Color textLossColor = ConvertUtil.HexToColor("8B2828FF");
	public static Color backgoundGainColor = ConvertUtil.HexToColor("00FF0060");
	public static Color backgroundLossColor = ConvertUtil.HexToColor("FF000060");
	public static Color backgroundHighlightAdditonalColor = ConvertUtil.HexToColor("B0B0B000");
	
	/// <summary>
	/// Depths rise in steps of 0.1 from background at 0.0 to fx at 1.3, with 0.9 unused between
	/// mapLayer3Depth and arrowDepth. A new layer keeps its place only if its value falls between
	/// its neighbours' values.
	/// </summary>
	public static float backgroundDepth = 0.0f;
	public static float mapLayer0Depth = 0.1f;
	public static float seaRegionMeshDepth = 0.2f;
	public static float seaRegionFrontierDepth = 0.3f;
	public static float groundRegionMeshDepth = 0.4f;
	public static float groundRegionFrontierDepth = 0.5f;
	public static float mapLayer1Depth = 0.6f;
	public static float mapLayer2Depth = 0.7f;
	public static float mapLayer3Depth = 0.8f;
	public static float arrowDepth = 1.0f;
	public static float unitDepth = 1.1f;
	public static float unitInfoDepth = 1.2f;
	public static float fxDepth = 1.3f;
	
	public static int seaRegionDefaultBoundsSize = 50;
	
	/// <summary>
	/// The simple tooltip delay (0.15) is far shorter than the advanced one (1).
	/// </summary>
	public static float tooltipSimpleDisplayDelay = 0.15f;
	public static float tooltipAdvancedDisplayDelay = 1f;
	
	public static int mobileLeftFingerStep = 50;
	/// <summary>
	/// Hovered frontier sizes are larger than the defaults: ground goes from 1800 to 5200 and sea
	/// from 500 to 4000.
	/// </summary>
	public static int groundRegionDefaultFrontierSize = 1800;
	public static int groundRegionHoveredFrontierSize = 5200;
	public static int seaRegionDefaultFrontierSize = 500;
	public static int seaRegionHoveredFrontierSize = 4000;
	
	/// <summary>
	/// The sea arrow maximum of 125 is only a little above moveArrowMinLength of 100, while the
	/// ground maximum is 1000.
	/// </summary>
	public static int groundMoveArrowMaxLength = 1000;
	public static int seaMoveArrowMaxLength = 125;
	
	public static int moveArrowWidth = 20000;
	public static float moveArrowHeight = 0.15f;
	public static int moveArrowMinLength = 100;
	public static int moveArrowSpacing = 25;
	
	/// <summary>
	/// zoomMapMin (300) and zoomMapMax (1536) are plain fields with no clamping between them.
	/// </summary>
	public static uint zoomMouseSensibility = 1000;
	public static uint zoomHandledReductor = 50;
	public static uint zoomMapMax = 1536;
	public static uint zoomMapMin = 300;
	public static float zoomKeySensibility = 1.7f;
	
	public static bool enableZoomAndFocusOnRegionViewOnDoubleClick = false;
	
	/// <summary>
	/// The LOD levels descend 1.0, 0.25, 0.125, 0, behind the enableLOD switch.
	/// </summary>
	public static bool enableLOD = true;
	public static float levelLOD_0 = 1.0f;
	public static float levelLOD_1 = 0.25f;
	public static float levelLOD_2 = 0.125f;
	public static float levelLOD_3 = 0f;
	
	/// <summary>
	/// Horizontal and vertical scroll speeds are equal at 800.
	/// </summary>
	public static uint scrollSpeedH = 800;
	public static uint scrollSpeedV = 800;
	public static uint scrollPanZonePercentV = 3; ///< en pourcentage de l'écran utilisé pour activer le pan lors d'un passage de la souris vers le bord de l'écran
	public static uint scrollPanZonePercentH = 3;
	
	
	
	/// <summary>
	/// Several animation switches come in player, AI and forced forms; for moral, the player form
	/// is off, the AI form is on and the forced form is off.
	/// </summary>
	public static bool enableAIMoveAnimations = false;
	public static bool enableMoveAnimations = true;
	
	public static bool enableForcePlayerOffensiveAnimations = true;
	
	/// <summary>
	/// Defense-fire animations start on and instant projectile hits start off.
	/// </summary>
	public static bool enableDefenseFireAnimations = true;
	public static bool enableInstantProjectileHitAnimations = false;
	
	public static bool enableAllCameraZoomAnimations = false;
	
	/// <summary>
	/// Life-point animations start on for single player and off for multiplayer and AI.
	/// </summary>
	public static bool enableGainAndLossVariableAnimations = true;
	public static bool enableSinglePlayerUnitLifePointsAnimations = true;
	public static bool enableMultiPlayerUnitLifePointsAnimations = false;
	public static bool enableAIUnitLifePointsAnimations = false;
	
	/// <summary>
	/// Attacker-unit animations are on, while all three retreating-flag switches start off.
	/// </summary>
	public static bool enableAttackerUnitsAnimations = true;
	public static bool enableRetreatingFlagAnimations = false;
	public static bool enableAIRetreatingFlagAnimations = false;
	public static bool enableForceRetreatingFlagAnimations = false;
	public static bool enableMoralAnimations = false;
	public static bool enableAIMoralAnimations = true;
	public static bool enableForceMoralAnimations = false;
	
	/// <summary>
	/// Moving the attacking army onto the defender's ground and showing the attacker's travel both
	/// start on.
	/// </summary>
	public static bool enableMoveAttackerArmyOnDefenderGround = true;
	public static bool enableMoveAttackerTravelAnimations = true;
	
	public static bool enableSeaPortColorAnimations = false;
	
	public static bool enableUnitsStayAlive = true;//unités jamais éliminées pendant le combat (pour éviter de maquer)
	
	/// <summary>
	/// The remaining switches start on, apart from sea-port colour animations above.
	/// </summary>
	public static bool enableRegionViewHighlightAnimations = true;
	
	public static bool enableMultiRoundForSameUOG = true;
	
	public static bool enableAvoidEmptyCombatAnimations = true;
	
	public static string twitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
	public static string twitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
	/// <summary>
	/// The capture address carries one {0} format slot and sits beside onlineGameCaptureCount,
	/// which is 13.
	/// </summary>
	public static string onlineGameCaptureUrl = "http://rules.example/wp-content/uploads/Wallpaper_Tallenor_{0}.png";
	public static uint   onlineGameCaptureCount = 13;
	
	/// <summary>
	/// The last capture is saved under a fixed file name.
	/// </summary>
	public static string lastCaptureFileName = "lastCapture.png";
	/// <summary>
	/// Review prompts use a launch count of 2 and one hour between prompts.
	/// </summary>
	public static int askForReviewLaunchCount = 2;
	public static float askForReviewHoursBetweenPrompts = 1f;
	public static string askForReviewMessage = "Your review";
	public static string iTunesAppId = "YOUR_ITUNES_APP_ID";
    public static string googlePlayBase64PublicKey = "YOUR_GOOGLE_PLAY_BASE64_PUBLIC_KEY";
	
	/// <summary>
	/// Builds a three-line banner with string.Format on every read. The platform slot shows "Steam"
	/// when enableSteam is set and "None" otherwise. Device type, model and name are put together
	/// by a nested Format. SystemInfo is queried again on each read, including systemMemorySize.
	/// </summary>
	public static string gameInfos {
		get {
			return string.Format("*** Start Loading of \"{0}\" - Version: {1} ***\n*** Achievements support: {2}, Gaming platform: {3} ***\n*** Device: {4}, SystemMemorySize: {5} ***",
				gameName, gameVersion,
				Preferences.enableStatsAndAchievements, Preferences.enableSteam ? "Steam": "None",
				string.Format("(Type: {0}, Model: {1}, Name: {2})", SystemInfo.deviceType.ToString(), SystemInfo.deviceModel.ToString(), SystemInfo.deviceName.ToString()),
				SystemInfo.systemMemorySize
				);
		}
	}
	
	
	/* RESOURCE FOLDERS */
	
	public static string prefabsRegionConnectionPath {
		// Passes an empty name slot, so only the main and map folder names are used;
		// prefabsRegionConnectionName is never passed here, while the plural path below passes its
		// name.
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, "", ""); }
	}
	
	public static string prefabsRegionConnectionsPath {
		// Map prefab paths pass the main folder, the map folder, the prefab name and an empty
		// fourth segment to SystemUtil.combineResourcesPath.
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionConnectionsName, ""); }
	}
	
	public static string prefabMoveOrderUnitViewPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabMoveOrderUnitViewName, ""); }
	}
	
	public static string prefabsMoveOrderArrowViewPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveOrderArrowViewName, ""); }
	}
	
	public static string prefabsMoveOrderArrowShadowPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveOrderArrowShadowName, ""); }
	}
	
	public static string prefabsRegionGroundMoveViewPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionGroundMoveViewName, ""); }
	}
	
	public static string prefabsRegionSeaMoveViewPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionSeaMoveViewName, ""); }
	}
	
	public static string prefabsRegionSeaDestinationMoveViewPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionSeaDestinationMoveViewName, ""); }
	}
	
	public static string prefabsRegionAnchorPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionAnchorName, ""); }
	}
	
	public static string prefabsRegionArmyAnchorPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionArmyAnchorName, ""); }
	}
	
	public static string prefabsRegionArmyFortifiedAnchorPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionArmyFortifiedAnchorName, ""); }
	}
	
	public static string prefabsRegionNavyAnchorPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionNavyAnchorName, ""); }
	}
	
	public static string prefabsRegionGroundUnitCounterAnchorPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionGroundCounterUnitAnchorName, ""); }
	}
	
	public static string prefabsRegionSeaUnitCounterAnchorPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionSeaCounterUnitAnchorName, ""); }
	}
	
	public static string prefabsRegionEcoHelpAnchorPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionEcoHelpAnchorName, ""); }
	}
	
	public static string prefabsUnitRetreatingFlagPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsUnitRetreatingFlagName, ""); }
	}
	
	public static string prefabsUnitMoralSliderPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsUnitMoralSliderName, ""); }
	}
	
	public static string prefabsRegionArmyArrowPath {
		// Arrow paths use all four segments: the main folder, the map folder, the MoveArrow folder
		// and the arrow name.
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveArrowDirName, prefabsRegionArmyArrowName); }
	}
	
	public static string prefabsRegionArmyMultipleArrowPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveArrowDirName, prefabsRegionArmyMultipleArrowName); }
	}
	
	public static string prefabsRegionArmyArrow2Path {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveArrowDirName, prefabsRegionArmyArrow2Name); }
	}
	
	public static string prefabsRegionArmyMultipleArrow2Path {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveArrowDirName, prefabsRegionArmyMultipleArrow2Name); }
	}
	
	public static string prefabsRegionNavyArrowPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveArrowDirName, prefabsRegionNavyArrowName); }
	}
	
	public static string prefabsRegionNavyMultipleArrowPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveArrowDirName, prefabsRegionNavyMultipleArrowName); }
	}
	
	public static string prefabsRegionNavyArrow2Path {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveArrowDirName, prefabsRegionNavyArrow2Name); }
	}
	
	public static string prefabsRegionNavyMultipleArrow2Path {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMoveArrowDirName, prefabsRegionNavyMultipleArrow2Name); }
	}
	
	public static string prefabsWarReportEntryAttackPath {
		// Scene UI prefab paths use the Scenes folder where map prefabs use Map, with the same
		// empty fourth segment.
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsSceneDirName, prefabsWarReportEntryAttackName, ""); }
	}
	
	public static string prefabsWarReportEntryDetailsAttackPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsSceneDirName, prefabsWarReportEntryDetailsAttackName, ""); }
	}
	
	public static string prefabsWarReportEntryDefensePath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsSceneDirName, prefabsWarReportEntryDefenseName, ""); }
	}
	
	public static string prefabsWarReportEntryMoveOrderPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsSceneDirName, prefabsWarReportEntryMoveOrderName, ""); }
	}
	
	public static string prefabsWarTableEntryPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsSceneDirName, prefabsWarTableEntryName, ""); }
	}
	
	public static string prefabsInfoEventPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsSceneDirName, prefabsInfoEventName, ""); }
	}
	
	public static string prefabsCancelMoveEntryPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsSceneDirName, prefabsCancelMoveEntryName, ""); }
	}
	
	public static string prefabsRegionViewPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsRegionViewName, "");	}
	}
	
	public static string prefabsMapLayerPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsMapLayerName, ""); }
	}
	
	public static string prefabsAudioSourcePath {
		// The audio source prefab is looked up under the map folder, not under Scenes.
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsAudioSource, ""); }
	}
	
	public static string prefabsAnimationArmyWeaponBulletPath {
		// Weapon effect paths put the Animations folder in the third slot and the effect name in
		// the fourth.
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsAnimationDirName, prefabsAnimationArmyWeaponBulletName); }
	}
	
	public static string prefabsAnimationArmyWeaponShotParticulePath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsAnimationDirName, prefabsAnimationArmyWeaponShotParticuleName); }
	}
	
	public static string prefabsAnimationArmyWeaponExplosionParticulePath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsAnimationDirName, prefabsAnimationArmyWeaponExplosionParticuleName); }
	}
	
	public static string prefabsAnimationNavyWeaponBulletPath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsAnimationDirName, prefabsAnimationNavyWeaponBulletName); }
	}
	
	public static string prefabsAnimationNavyWeaponShotParticulePath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsAnimationDirName, prefabsAnimationNavyWeaponShotParticuleName); }
	}
	
	public static string prefabsAnimationNavyWeaponExplosionParticulePath {
		get { return SystemUtil.combineResourcesPath(prefabsMainDirName, prefabsMapDirName, prefabsAnimationDirName, prefabsAnimationNavyWeaponExplosionParticuleName); }
	}
	
	/* LOCAL PLAYER FOLDERS */

	public static string pathToGameData {
		// The base for the desktop branches below: the streaming assets path followed by the data
		// folder. The Android branches skip it and build from the persistent data path, then
		// "assets", then the data folder.
		get { return SystemUtil.combinePath(SystemUtil.streamingAssetsPath(), gameDataDir, "", ""); }
	}
	public static string pathToGameDir {
		// Returns the current directory through SystemUtil.currentDirPath with an empty sub-path.
		get { return SystemUtil.currentDirPath(""); }
	}
	public static string pathToGameSoundData {
		get { 
			// On Android, sound data comes from the persistent data path under assets, then the
			// data folder, then Sounds; on any other platform it comes from pathToGameData plus
			// Sounds.
			if(SystemUtil.isOnAndroidDevice()) {
				return SystemUtil.combinePath(SystemUtil.persistentDataPath(), "assets", gameDataDir, gameSoundsDir);
			}
	    	return  SystemUtil.combinePath(pathToGameData, gameSoundsDir, "", ""); 
		}
	}
	
	/// <summary>
	/// Joins the sound folder, the SFX folder and the file name, then passes the result through
	/// SystemUtil.filePath on Android or SystemUtil.ressourceFilePath elsewhere. This matches the
	/// platform split in pathToGameSoundData, so "CMD_Spy.mp3" always resolves under Sounds, then
	/// SFX.
	/// </summary>
	public static string pathToGameSoundDataFile(string fileName) {
		string filename = SystemUtil.combinePath(pathToGameSoundData, gameSFXDir, fileName, "");
		if(SystemUtil.isOnAndroidDevice()) {
			filename = SystemUtil.filePath(filename);
		} else {
			filename = SystemUtil.ressourceFilePath(filename);
		}
		return filename;
	}
	
	public static string pathToGameGraphicsData {
		get { 
			// Uses the same Android split as the sound folder, with the graphics folder as the
			// last segment.
			if(SystemUtil.isOnAndroidDevice()) {
				return SystemUtil.combinePath(SystemUtil.persistentDataPath(), "assets", gameDataDir, gameGraphicsDir);
			}
	    	return  SystemUtil.combinePath(pathToGameData, gameGraphicsDir, "", ""); 
		}
	}
	public static string pathToGameDefaultConfigDir {
		get { 
			// The default config folder follows the same Android split; the AI folder and the
			// default nations, players, config and loading-tips files all build on it.
			if(SystemUtil.isOnAndroidDevice()) {
				return SystemUtil.combinePath(SystemUtil.persistentDataPath(), "assets", gameDataDir, gameConfigDir);
			}
	    	return  SystemUtil.combinePath(pathToGameData, gameConfigDir, "", ""); 
		}
	}
	
	/// <summary>
	/// Builds on pathToGameDefaultConfigDir, so on Android the AI folder sits under the persistent
	/// assets copy as well.
	/// </summary>
	public static string pathToGameAIDir {
		get { return SystemUtil.combinePath(pathToGameDefaultConfigDir, gameAIDir, "", ""); }
	}
	
	/// <summary>
	/// Chooses the user root in three ways: on Android, the persistent data path plus "assets" plus
	/// gameUserDir; on iOS, the persistent data path plus "raw" plus gameUserDir; on any other
	/// platform, currentDirPathParent with gameUserDir. Android is checked first.
	/// </summary>
	public static string pathToGameUserDir {
		get {
			if(SystemUtil.isOnAndroidDevice()) {
				return SystemUtil.combinePath(SystemUtil.persistentDataPath(), "assets", gameUserDir, "");
			} else if(SystemUtil.isOnIOSDevice()) {
		    	 return SystemUtil.combinePath(SystemUtil.persistentDataPath(), "raw", gameUserDir, "");
		    }
	    	return SystemUtil.currentDirPathParent(gameUserDir); 
		}
	}
	
	/// <summary>
	/// User graphics, sounds, saves and logs all derive from pathToGameUserDir, so each follows its
	/// platform choice.
	/// </summary>
	public static string pathToGameUserGraphicsData {
		get { 
	    	return  SystemUtil.combinePath(pathToGameUserDir, gameGraphicsDir, "", ""); 
		}
	}
	
	public static string pathToGameMapsDir {
		get { 
			// The scenarios folder also uses the Android split, ending in the maps folder name.
			if(SystemUtil.isOnAndroidDevice()) {
				return SystemUtil.combinePath(SystemUtil.persistentDataPath(), "assets", gameDataDir, gameMapsDir);
			}
	    	return  SystemUtil.combinePath(pathToGameData, gameMapsDir, "", ""); 
		}
	}
	
	
	/// <summary>
	/// The user config folder is the user root itself, so the user config and scores files sit at
	/// its top level.
	/// </summary>
	public static string pathToGameUserConfigDir {
		get { return pathToGameUserDir; }
	}
	
	public static string pathToGameUserSoundData {
		get { return SystemUtil.combinePath(pathToGameUserDir, gameSoundsDir, "", ""); }
	}
	
	public static string pathToUserSaveDir {
		get { return SystemUtil.combinePath(pathToGameUserDir, gameSavesDir, "", ""); }
	}
	
	/// <summary>
	/// Has no Android branch; the rules folder is always built from pathToGameData.
	/// </summary>
	public static string pathToGameRulesDir {
		get { return SystemUtil.combinePath(pathToGameData, gameRulesDir, "", ""); }
	}
	
	public static string pathToGameLogDir {
		get { return SystemUtil.combinePath(pathToGameUserDir, gameLogsDir, "", ""); }
	}
	
	/// <summary>
	/// The default data files are read from the default config folder, which is under shipped data,
	/// not the user root.
	/// </summary>
	public static string gameDefaultNationsDataFile {
		get { return SystemUtil.combinePath(pathToGameDefaultConfigDir, nationsDataFileName, "", ""); 
		}
	}
	
	public static string gameDefaultPlayersDataFile {
		get { return SystemUtil.combinePath(pathToGameDefaultConfigDir, playersDataFileName, "", ""); }
	}
	
	public static string gameDefaultConfigFile {
		get { return SystemUtil.combinePath(pathToGameDefaultConfigDir, configDataFileName, "", ""); }
	}

	
	/// <summary>
	/// Uses the same cfg.json name as gameDefaultConfigFile, so the two differ only by folder: the
	/// user root here, the default config folder there.
	/// </summary>
	public static string gameUserConfigFile {
		get { return SystemUtil.combinePath(pathToGameUserConfigDir, configDataFileName, "", ""); }
	}
	
	public static string gameLoadingTipsFile {
		get { return SystemUtil.combinePath(pathToGameDefaultConfigDir, loadingTipsDataFileName, "", ""); }
	}
	
	/// <summary>
	/// The rules file name is joined to the rules folder, which always comes from pathToGameData.
	/// </summary>
	public static string gameRulesFile {
		get { return SystemUtil.combinePath(pathToGameRulesDir, rulesFilename, "", ""); }
	}
	
	/// <summary>
	/// Scores are kept at the top of the user root, beside the user config file.
	/// </summary>
	public static string gameScoresFile {
		get { return SystemUtil.combinePath(pathToGameUserConfigDir, scoresFilename, "", ""); }
	}
}
