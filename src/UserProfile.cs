/*
 * Holds the player's settings (volumes, language, tutorial and help-alert flags, animation
 * switches, last scenario and save, per-player control types, launch counters) and moves them to
 * and from a parsed dictionary. load tries the user configuration file first and falls back to the
 * defaultProfile section of the default file. Each loader reads every key with the current value
 * as fallback, so missing keys keep what the constructor or an earlier load set. save rebuilds the
 * dictionary through toDictionary and nests it under userProfile, the section loadUserData reads
 * back. Setting a volume or the language pushes the value straight to the sound and localisation
 * singletons.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UserProfile {
    /// <summary>
    /// Backing fields for soundVolume and musicVolume; the setters keep them between 0 and
    /// Preferences.maxSoundVolume.
    /// </summary>
    protected int pSoundVolume;
    protected int pMusicVolume;
    protected SystemLanguage  pLanguage;
    /// <summary>
    /// Created on the first setTypeForPlayer or setTypeForPlayers call; while null, every player
    /// reads as Computer and no playersType entry is saved.
    /// </summary>
    protected Dictionary<PlayerId, PlayerType> pPlayersType;


    /// <summary>
    /// Launch counters are read, written and persisted here, but nothing in this class increments
    /// them.
    /// </summary>
    public uint newGameLaunchedCount;
    public uint newMultiplayerGameLaunchedCount;


    /// <summary>
    /// Volumes are assigned through their properties, so constructing a profile already sends them
    /// to SoundManager and needs its singleton instance.
    /// </summary>
    public UserProfile() : base() {
        lastSave         = string.Empty;
        lastScenario     = string.Empty;
        lastWinningScore = Preferences.defaultWinningScore;
        soundVolume      = Preferences.soundVolume;
        musicVolume      = Preferences.musicVolume;
        showTutorial     = true;
        autoSave         = true;
        multiplayerPlayingTurnDuration = Preferences.playingTurnDuration;
        enableAnimations = true;
        enableAIAnimations = true;
        // This flag is set here because resetHelpAlerts does not touch it.
        showMoveWithoutArmyAlertHints = true;
        resetHelpAlerts();
        newGameLaunchedCount = 0;
        newMultiplayerGameLaunchedCount = 0;
    }


    public string    lastScenario     { get; set; }
    public string    lastSave         { get; set; }
    public bool      autoSave         { get; set; }
    public bool      showTutorial     { get; set; }
    public int       lastWinningScore { get; set; }
    public int       multiplayerPlayingTurnDuration { get; set; }
    public bool      showMoveWithoutArmyAlertHints { get; set; }
    public bool      showMoveForcesHelpAlert { get; set; }
    public bool      showBuildForcesHelpAlert { get; set; }
    public bool      showCancelMoveForcesHelpAlert { get; set; }
    public bool      showEconomicHelpHelpAlert { get; set; }
    public bool      showFortifyHelpAlert { get; set; }
    public bool      showRegionInfosHelpAlert { get; set; }
    public bool      showSpyHelpAlert { get; set; }
    public bool      showSubversionHelpAlert { get; set; }
    public bool      showWarReportHelpAlert { get; set; }
    public bool      showWarTableHelpAlert { get; set; }


    public int soundVolume {
        get { return pSoundVolume; }
        // Negative values clamp to 0; other values are reduced modulo maxSoundVolume + 1, which
        // keeps the stored value within 0 and the maximum.
        set {
            if ( value < 0 ) {
                pSoundVolume = 0;
            } else {
                pSoundVolume = value % (Preferences.maxSoundVolume + 1); 
            }
            // SoundManager receives a fraction: with a maximum of 10, a stored volume of 5 gives
            // 0.5. The float cast stops the division from truncating to 0.
            MonoSingleton<SoundManager>.Instance.changeSoundVolume( pSoundVolume / (float)( Preferences.maxSoundVolume ) );
        }
    }


    public int musicVolume {
        get { return pMusicVolume; }
        set {
            if ( value < 0 ) {
                pMusicVolume =  0;
            } else {
                pMusicVolume = value % ( Preferences.maxSoundVolume + 1 );
            }
            // Same scaling as soundVolume, using the same maximum for music.
            MonoSingleton<SoundManager>.Instance.changeMusicVolume( pMusicVolume / (float)( Preferences.maxSoundVolume ) );
        }
    }


    public SystemLanguage language {
        get { return pLanguage; }
        // Every assignment, including those made while loading, calls setLocale on LocalizeManager
        // at once.
        set {
            pLanguage = value;
            MonoSingleton<LocalizeManager>.Instance.setLocale( pLanguage );
        }
    }


    public bool enableAnimations   { get; set; }
    public bool enableAIAnimations { get; set; }


    /// <summary>
    /// Keys written here must match those read in loadUserData, including lastWiningScore exactly
    /// as written, or the value is not read back.
    /// </summary>
    public Dictionary<string, object> toDictionary() {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict[ "soundVolume" ]                          = soundVolume;
        dict[ "musicVolume" ]                          = musicVolume;
        dict[ "language" ]                             = language;
        dict[ "tutorial" ]                             = showTutorial;
        dict[ "showMoveWithoutArmyAlertHints" ]        = showMoveWithoutArmyAlertHints;
        dict[ "showMoveForcesHelpAlert" ]              = showMoveForcesHelpAlert;
        dict[ "showBuildForcesHelpAlert" ]             = showBuildForcesHelpAlert;
        dict[ "showCancelMoveForcesHelpAlert" ]        = showCancelMoveForcesHelpAlert;
        dict[ "showEconomicHelpHelpAlert" ]            = showEconomicHelpHelpAlert;
        dict[ "showFortifyHelpAlert" ]                 = showFortifyHelpAlert;
        dict[ "showRegionInfosHelpAlert" ]             = showRegionInfosHelpAlert;
        dict[ "showSpyHelpAlert" ]                     = showSpyHelpAlert;
        dict[ "showSubversionHelpAlert" ]              = showSubversionHelpAlert;
        dict[ "showWarReportHelpAlert" ]               = showWarReportHelpAlert;
        dict[ "showWarTableHelpAlert" ]                = showWarTableHelpAlert;
        dict[ "autoSave" ]                             = autoSave;
        dict[ "lastScenario" ]                         = lastScenario;
        dict[ "lastSave" ]                             = lastSave;
        dict[ "lastWiningScore" ]                      = lastWinningScore;
        dict[ "multiplayerPlayingTurnDuration" ]       = multiplayerPlayingTurnDuration;
        // The theme file and difficulty come from the static Preferences, so the profile file also
        // carries these global settings; difficulty is stored as an integer and turned back into
        // the enum on load.
        dict[ "MainTheme" ]                            = Preferences.musicMainThemeSoundFile;
        dict[ "difficultyLevel" ]                      = LocalTypes.enumType2Int<DifficultyLevel>( Preferences.gameDifficultyLevel );
        dict[ "animations" ]                           = enableAnimations;
        dict[ "aiAnimations" ]                         = enableAIAnimations;
        dict[ "newGameLaunchedCount" ]                 = newGameLaunchedCount;
        dict[ "newMultiplayerGameLaunchedCount" ]      = newMultiplayerGameLaunchedCount;
        // The debug console flag is written only when true, so a false value leaves the key out
        // and loading then keeps the current setting.
        if ( Preferences.debugConsoleAllowed ) {
            dict[ "debugConsoleAllowed" ] = Preferences.debugConsoleAllowed;
        }
        // Player ids and types are stored as strings; loading turns them back with PlayerId.parse
        // and str2PlayerType.
        if ( pPlayersType != null ) {
            Dictionary<string, object> tmpPlayerTypes = new Dictionary<string, object>( pPlayersType.Count );
            foreach( KeyValuePair<PlayerId, PlayerType> pair in pPlayersType ) {
                tmpPlayerTypes[ pair.Key.ToString() ] = pair.Value.ToString();
            }
            dict[ "playersType" ] = tmpPlayerTypes;
        }
        


        // Nesting under userProfile matches the section loadUserData looks for.
        Dictionary<string, object> preferences = new Dictionary<string, object>();
        preferences[ "userProfile" ] = dict;
        return preferences;
    }


    /// <summary>
    /// Reads the defaultProfile section of the default configuration file. Returns false if loading
    /// throws, yields nothing, or lacks the section. It sets fewer values than loadUserData: last
    /// scenario, last save, winning score, difficulty and multiplayer turn duration are left as
    /// they are.
    /// </summary>
    protected bool loadDefaultData() {
        Dictionary<string, object> parser = null;
        try {
            parser = ParserUtil.load( Preferences.gameDefaultConfigFile );
        } catch {
            return false;
        }
        if ( parser == null ) {
            Debugger.LogWarning( "[UserProfile] Fichier de preference par défaut non trouvé : " + Preferences.gameDefaultConfigFile );
            return false;
        }
        if ( parser.ContainsKey( "defaultProfile" ) ) {
            parser = parser[ "defaultProfile" ] as Dictionary<string, object>;
        } else {
            Debugger.LogWarning( "[UserProfile] Fichier de preference par défaut non trouvé." );
            return false;
        }


        soundVolume          = ParserUtil.getInt32FromDict  ( parser,   "soundVolume",  soundVolume );
        musicVolume          = ParserUtil.getInt32FromDict  ( parser,   "musicVolume",  musicVolume );
        // The active locale, as a string, is the fallback, so a missing language key keeps the
        // current language while still calling setLocale again.
        language             = LocalizeManager.strToSystemLanguage( ParserUtil.getStringFromDict ( parser, "language", MonoSingleton<LocalizeManager>.Instance.currentLocale.ToString() ) );
        showTutorial         = ParserUtil.getBooleanFromDict( parser,   "tutorial",      showTutorial );
        autoSave             = ParserUtil.getBooleanFromDict( parser,   "autoSave",      autoSave );
        showMoveWithoutArmyAlertHints        = ParserUtil.getBooleanFromDict( parser,   "showMoveWithoutArmyAlertHints",         showMoveWithoutArmyAlertHints );
        showMoveForcesHelpAlert              = ParserUtil.getBooleanFromDict( parser,   "showMoveForcesHelpAlert",               showMoveForcesHelpAlert );
        showBuildForcesHelpAlert             = ParserUtil.getBooleanFromDict( parser,   "showBuildForcesHelpAlert",              showBuildForcesHelpAlert );
        showCancelMoveForcesHelpAlert        = ParserUtil.getBooleanFromDict( parser,   "showCancelMoveForcesHelpAlert",         showCancelMoveForcesHelpAlert );
        showEconomicHelpHelpAlert            = ParserUtil.getBooleanFromDict( parser,   "showEconomicHelpHelpAlert",             showEconomicHelpHelpAlert );
        showFortifyHelpAlert                 = ParserUtil.getBooleanFromDict( parser,   "showFortifyHelpAlert",                  showFortifyHelpAlert );
        showRegionInfosHelpAlert             = ParserUtil.getBooleanFromDict( parser,   "showRegionInfosHelpAlert",              showRegionInfosHelpAlert );
        showSpyHelpAlert                     = ParserUtil.getBooleanFromDict( parser,   "showSpyHelpAlert",                      showSpyHelpAlert );
        showSubversionHelpAlert              = ParserUtil.getBooleanFromDict( parser,   "showSubversionHelpAlert",               showSubversionHelpAlert );
        showWarReportHelpAlert               = ParserUtil.getBooleanFromDict( parser,   "showWarReportHelpAlert",                showWarReportHelpAlert );
        showWarTableHelpAlert                = ParserUtil.getBooleanFromDict( parser,   "showWarTableHelpAlert",                 showWarTableHelpAlert );
        // These two lines write the static Preferences rather than the profile itself.
        Preferences.debugConsoleAllowed      = ParserUtil.getBooleanFromDict( parser,   "debugConsoleAllowed",                   Preferences.debugConsoleAllowed );
        Preferences.musicMainThemeSoundFile  = ParserUtil.getStringFromDict ( parser,   "MainTheme",                             Preferences.musicMainThemeSoundFile );
        enableAnimations                     = ParserUtil.getBooleanFromDict( parser,   "animations",                            enableAnimations );
        enableAIAnimations                   = ParserUtil.getBooleanFromDict( parser,   "aiAnimations",                          enableAIAnimations );
        newGameLaunchedCount                 = ParserUtil.getUInt32FromDict ( parser,   "newGameLaunchedCount",                  newGameLaunchedCount );
        newMultiplayerGameLaunchedCount      = ParserUtil.getUInt32FromDict ( parser,   "newMultiplayerGameLaunchedCount",       newMultiplayerGameLaunchedCount );
        // Player types are merged into any existing map through setTypeForPlayer, so entries
        // absent from the file survive.
        if ( parser.ContainsKey( "playersType" ) ) {
            Dictionary<string, object> tmpPlayerTypes = parser[ "playersType" ] as Dictionary<string, object>;
            if ( tmpPlayerTypes != null ) {
                foreach( KeyValuePair<string, object> pair in tmpPlayerTypes ) {
                    setTypeForPlayer( PlayerId.parse( pair.Key ), LocalTypes.str2PlayerType( pair.Value.ToString() ) );
                }
            }
        }
        return true;
    }


    /// <summary>
    /// Reads the userProfile section of the user configuration file under the same failure rules as
    /// loadDefaultData; a false result makes load fall back to the defaults.
    /// </summary>
    protected bool loadUserData() {
        Dictionary<string, object> parser = null;
        try {
            parser = ParserUtil.load( Preferences.gameUserConfigFile );
        } catch {
            return false;
        }
        if ( parser == null ) {
            Debugger.LogWarning( "[UserProfile] Fichier de preference utilisateur non trouve : " + Preferences.gameUserConfigFile );
            return false;
        }
        if ( parser.ContainsKey( "userProfile" ) ) {
            parser = parser[ "userProfile" ] as Dictionary<string, object>;
        } else {
            Debugger.LogWarning( "[UserProfile] Fichier de preference utilisateur non valide." );
            return false;
        }


        soundVolume          = ParserUtil.getInt32FromDict   ( parser, "soundVolume", soundVolume );
        musicVolume          = ParserUtil.getInt32FromDict   ( parser, "musicVolume", musicVolume );
        lastWinningScore     = ParserUtil.getInt32FromDict   ( parser, "lastWiningScore", lastWinningScore );
        multiplayerPlayingTurnDuration = ParserUtil.getInt32FromDict( parser, "multiplayerPlayingTurnDuration", multiplayerPlayingTurnDuration );
        // Difficulty goes through its integer form both ways: the current level becomes an int as
        // fallback, and the int read is turned back into the enum.
        Preferences.gameDifficultyLevel      = LocalTypes.int2EnumType<DifficultyLevel>( ParserUtil.getInt32FromDict( parser, "difficultyLevel", LocalTypes.enumType2Int<DifficultyLevel>( Preferences.gameDifficultyLevel ) ) );
        language             = LocalizeManager.strToSystemLanguage( ParserUtil.getStringFromDict ( parser, "language", MonoSingleton<LocalizeManager>.Instance.currentLocale.ToString() ) );
        lastScenario         = ParserUtil.getStringFromDict  ( parser, "lastScenario",  lastScenario );
        // Unlike the other keys, lastSave falls back to an empty string, so a file without it
        // clears the remembered save.
        lastSave             = ParserUtil.getStringFromDict  ( parser, "lastSave",      string.Empty );
        showTutorial         = ParserUtil.getBooleanFromDict ( parser, "tutorial",      showTutorial );
        autoSave             = ParserUtil.getBooleanFromDict ( parser, "autoSave",      autoSave );
        Preferences.musicMainThemeSoundFile  = ParserUtil.getStringFromDict ( parser, "MainTheme", Preferences.musicMainThemeSoundFile );
        Preferences.debugConsoleAllowed      = ParserUtil.getBooleanFromDict( parser, "debugConsoleAllowed", Preferences.debugConsoleAllowed );
        enableAnimations                     = ParserUtil.getBooleanFromDict( parser, "animations", enableAnimations );
        enableAIAnimations                   = ParserUtil.getBooleanFromDict( parser, "aiAnimations", enableAIAnimations );
        newGameLaunchedCount                 = ParserUtil.getUInt32FromDict ( parser, "newGameLaunchedCount", newGameLaunchedCount );
        newMultiplayerGameLaunchedCount      = ParserUtil.getUInt32FromDict ( parser, "newMultiplayerGameLaunchedCount", newMultiplayerGameLaunchedCount );
        if ( parser.ContainsKey( "playersType" ) ) {
            Dictionary<string, object> tmpPlayerTypes = parser[ "playersType" ] as Dictionary<string, object>;
            if ( tmpPlayerTypes != null ) {
                foreach( KeyValuePair<string, object> pair in tmpPlayerTypes ) {
                    setTypeForPlayer( PlayerId.parse( pair.Key ), LocalTypes.str2PlayerType( pair.Value.ToString() ) );
                }
            }
        }
        showMoveWithoutArmyAlertHints        = ParserUtil.getBooleanFromDict( parser,   "showMoveWithoutArmyAlertHints",  showMoveWithoutArmyAlertHints );
        showMoveForcesHelpAlert              = ParserUtil.getBooleanFromDict( parser,   "showMoveForcesHelpAlert",        showMoveForcesHelpAlert );
        showBuildForcesHelpAlert             = ParserUtil.getBooleanFromDict( parser,   "showBuildForcesHelpAlert",       showBuildForcesHelpAlert );
        showCancelMoveForcesHelpAlert        = ParserUtil.getBooleanFromDict( parser,   "showCancelMoveForcesHelpAlert",  showCancelMoveForcesHelpAlert );
        showEconomicHelpHelpAlert            = ParserUtil.getBooleanFromDict( parser,   "showEconomicHelpHelpAlert",      showEconomicHelpHelpAlert );
        showFortifyHelpAlert                 = ParserUtil.getBooleanFromDict( parser,   "showFortifyHelpAlert",           showFortifyHelpAlert );
        showRegionInfosHelpAlert             = ParserUtil.getBooleanFromDict( parser,   "showRegionInfosHelpAlert",       showRegionInfosHelpAlert );
        showSpyHelpAlert                     = ParserUtil.getBooleanFromDict( parser,   "showSpyHelpAlert",               showSpyHelpAlert );
        showSubversionHelpAlert              = ParserUtil.getBooleanFromDict( parser,   "showSubversionHelpAlert",        showSubversionHelpAlert );
        showWarReportHelpAlert               = ParserUtil.getBooleanFromDict( parser,   "showWarReportHelpAlert",         showWarReportHelpAlert );
        showWarTableHelpAlert                = ParserUtil.getBooleanFromDict( parser,   "showWarTableHelpAlert",          showWarTableHelpAlert );

        return true;
    }


    /// <summary>
    /// Returns true when the user file loads, otherwise the default loader's result. Each loader
    /// checks the file and section before setting anything, so a failed load leaves the profile
    /// untouched; if both fail it keeps its constructor values.
    /// </summary>
    public bool load() {
        bool ret = true;
        if ( !loadUserData() ) {
            ret = loadDefaultData();
        }
        log( "LOAD - " );
        return ret;
    }


    /// <summary>
    /// The force argument is passed unchanged to ParserUtil.save; the file written is the user file
    /// that loadUserData reads.
    /// </summary>
    public bool save( bool force = true ) {
        log( "SAVE - " );
        return ParserUtil.save( toDictionary(), Preferences.gameUserConfigFile, force );
    }


    /// <summary>
    /// Players without a stored type, and every player before the map exists, default to Computer.
    /// </summary>
    public PlayerType typeForPlayer( PlayerId playerId ) {
        if ( pPlayersType == null || !pPlayersType.ContainsKey( playerId ) ) {
            return PlayerType.Computer;
        }
        return pPlayersType[ playerId ];
    }


    public void setTypeForPlayer( PlayerId playerId, PlayerType type ) {
        if ( pPlayersType == null ) {
            pPlayersType = new Dictionary<PlayerId, PlayerType>();
        }
        pPlayersType[ playerId ] = type;
    }


    /// <summary>
    /// A null argument is ignored. The first call copies the given dictionary, so later changes by
    /// the caller do not reach the profile; later calls overwrite matching ids and keep the rest.
    /// </summary>
    public void setTypeForPlayers( Dictionary<PlayerId, PlayerType> playersType ) {
        if ( playersType == null ) {
            return;
        }
        if ( pPlayersType == null ) {
            pPlayersType = new Dictionary<PlayerId, PlayerType>( playersType );
        } else {
            foreach( KeyValuePair<PlayerId, PlayerType> pair in playersType ) {
                pPlayersType[ pair.Key ] = pair.Value;
            }
        }
    }


    /// <summary>
    /// Turns the ten help alerts back on; showMoveWithoutArmyAlertHints and showTutorial are not
    /// reset here.
    /// </summary>
    public void resetHelpAlerts() {
        showMoveForcesHelpAlert       = true;
        showBuildForcesHelpAlert      = true;
        showCancelMoveForcesHelpAlert = true;
        showEconomicHelpHelpAlert     = true;
        showFortifyHelpAlert          = true;
        showRegionInfosHelpAlert      = true;
        showSpyHelpAlert              = true;
        showSubversionHelpAlert       = true;
        showWarReportHelpAlert        = true;
        showWarTableHelpAlert         = true;
    }


    /// <summary>
    /// Goes through the language property, so setLocale is called again with the locale just
    /// received.
    /// </summary>
    public void onChangeLocalization( SystemLanguage locale ) {
        language = locale;
    }


    /// <summary>
    /// Builds a one-line summary prefixed with infos and returns it; the method itself writes it
    /// nowhere.
    /// </summary>
    public virtual string log( string infos = "" ) {
        StringBuilder str = new StringBuilder();
        str.Append( infos +
                    "[UserProfile] " +
                    "soundVolume : " + soundVolume +
                    " musicVolume : " + musicVolume +
                    " language : " + language +
                    " tutorial : " + showTutorial +
                    " autoSave : " + autoSave +
                    " lastSaveName : " + lastSave +
                    " difficultyLevel : " + Preferences.gameDifficultyLevel.ToString() +
                    " multiplayerPlayingTurnDuration : " + Preferences.playingTurnDuration / 60 +
                    " animations : " + enableAnimations +
                    " aiAnimations : " + enableAIAnimations
        );
        return str.ToString();
    }
}
