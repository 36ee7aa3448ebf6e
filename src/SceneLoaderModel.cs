/*
 * Holds the stack of open scene names, with the top at the end of the array, and the loading tips
 * for the current language. The controller pushes, pops and clears this stack alongside its own
 * list of scene objects. It also asks which scene is on top, whether a name is already open, and
 * whether the top scene is one of a fixed set of GUI scenes. Tips are read from a localization
 * data file at construction and again on each loadTipsData call.
 */
using System.Text;
using UnityEngine;
using System.Collections.Generic; 

public class SceneLoaderModel
{
	#region members 

	//--------------------------------------
    // PROTECTED MEMBERS
    //--------------------------------------
    protected string[] pTipsAndtricks;
    protected string pSceneToLoad = string.Empty;

	//--------------------------------------
    // PUBLIC MEMBERS
    //--------------------------------------
	public string[] scenes;

    #region accessors

    /// <summary>
    /// Top of the stack, or an empty string when no scene is open.
    /// </summary>
    public string currentScene
    {
        get
        {
            if (scenes != null && scenes.Length > 0)
				return this.scenes[this.scenes.Length -1] ;
			
			return string.Empty;
        }
    }

    #endregion

    #endregion

    public SceneLoaderModel()
    {
		this.loadTipsData();
    }


    //********Public Methods********//

    public string getRandomLoadingTipText()
    {
        // Returns an empty string when no tips were read.
        if (this.pTipsAndtricks == null || this.pTipsAndtricks.Length == 0) return string.Empty;

        return this.pTipsAndtricks[SystemUtil.randomRange(0, this.pTipsAndtricks.Length - 1)];
    }

	/// <summary>
	/// Linear scan by exact name; a null stack counts as no scene open.
	/// </summary>
	public bool isLoaded(string scene)
    {
        if (scenes == null)
            return false;

        int i = 0, j = scenes.Length;

        for (; i < j; i++)
        {
            if (scenes[i] == scene)
                return true;
        }

        return false;
        
    }
	
	/// <summary>
	/// An empty argument means the top scene is checked; the result is true only for the fourteen
	/// names listed.
	/// </summary>
	public bool isGUI(string scene = "")
    {
		if (scene == string.Empty)
			scene = this.currentScene;

        return (scene == "S_GUI_BuildForces"
            || scene == "S_GUI_CombatResult"
            || scene == "S_GUI_EconomicHelp"
            || scene == "S_GUI_Fortify"
            || scene == "S_GUI_MoveForces"
            || scene == "S_GUI_NationInfos"
            || scene == "S_GUI_Spy"
            || scene == "S_GUI_Subversion"
            || scene == "S_GUI_MessageBox"
            || scene == "S_GUI_RegionInfos"
            || scene == "S_GUI_WarTable"
            || scene == "S_GUI_WarReport"
            || scene == "S_GUI_LanguageBox" 
            || scene == "S_GUI_CancelMoveForces");
	}
	

    public void pushScene(string scene)
    {                
		List<string> list = null;
			
		if (this.scenes == null)
			list = new List<string>();
		else
			list = new List<string>(this.scenes);
		
		list.Add(scene);
		
		this.scenes = list.ToArray();
    }
	
	/// <summary>
	/// With no name the top entry is removed; with a name only its first occurrence is removed,
	/// wherever it sits. An empty or missing stack is left as it is.
	/// </summary>
	public void popScene(string scene = "")
    {        
		if (this.scenes == null || this.scenes.Length == 0) return;
			
		List<string> list = new List<string>(this.scenes);
			
		if (scene == string.Empty)
			list.RemoveAt(list.Count - 1);
		else
			list.Remove(scene);
			
		scenes = list.ToArray();
    }

    public void clearScenes()
    {
        this.scenes = new List<string>().ToArray();
    }
	
	
	/// <summary>
	/// Reads the data file into nested dictionaries. The top level is keyed by the current locale's
	/// name, and that entry holds a "tipsandtricks" dictionary whose values become the tips in the
	/// dictionary's enumeration order. Each false return leaves the previous tips in place.
	/// </summary>
	public bool loadTipsData()
	{
		string path = SystemUtil.combinePath(Preferences.pathToGameDefaultConfigDir, Preferences.localizationGameDataFileName);
		
		Dictionary<string, object> dico = ParserUtil.load(path);

		if (dico == null)
			return false;
			
		if (!dico.ContainsKey(MonoSingleton<LocalizeManager>.Instance.currentLocale.ToString())) {
			return false;
		}
			
		dico = dico[MonoSingleton<LocalizeManager>.Instance.currentLocale.ToString()] as Dictionary<string, object>;
	
		if (!dico.ContainsKey("tipsandtricks")) {
			return false;
		}
	
		Dictionary<string, object> tips = dico["tipsandtricks"] as Dictionary<string, object>;
		List<string> tipsTextArray = new List<string>();
		
		foreach (KeyValuePair<string, object> tip in tips)
		{
			tipsTextArray.Add(tip.Value.ToString());
		}
		
		this.pTipsAndtricks = tipsTextArray.ToArray();

        dico = null;
        tipsTextArray = null;
        tips = null;

        return true;
	}

    #region Debug methods

    /// <summary>
    /// Builds one string with an entry per scene, each also naming the top scene, with no separator
    /// between entries.
    /// </summary>
    public string log(string infos = "")
    {
        StringBuilder msgLog = new StringBuilder();

        int i = 0, ii = scenes.Length;

        for (; i < ii; i++)
        {
            msgLog.Append(infos + " [SceneLoaderModel] scenes " + scenes[i] + " - Current :" + currentScene);
        }

        return msgLog.ToString();
    }
    #endregion
}
