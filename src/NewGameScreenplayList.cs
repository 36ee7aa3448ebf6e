/*
 * Builds the scenario picker. Start scans the maps directory and creates one ScreenplayEntity for
 * each subdirectory that holds at least one file. It loads that scenario's data and localized text
 * into the entity and parents the entity under the grid. It then reselects the profile's last
 * scenario, or else the first entry, and sets whether the navigation buttons are shown. Each
 * selection method rebuilds the list of child entities on every call and hands off to
 * ScreenplayEntity.select. The selected entry is found by comparing against the global current
 * scenario.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// List of available screenplays.
/// </summary>
[RequireComponent (typeof(UIGrid))]
public class NewGameScreenplayList : MonoBehaviour 
{
    #region Editor fields.
    public NewGameScreenplayNavButton navScrButtonUp;
    public NewGameScreenplayNavButton navScrButtonDown;
    public ScreenplayEntity screenPlayEntityPrefab;
    public ScreenplayInfos screenPlayInfos;

    /// <summary>
    /// The navigation buttons appear only when the entry count is strictly greater than this value.
    /// With the default of 3, four entries show them.
    /// </summary>
    public int scenarioCountToShowNavButtons = 3;
    #endregion

    private void Start()
    {
        // Without a scenario controller or a profile, no entries are built and the navigation
        // buttons keep their editor state.
        if (GameController.Instance.scenario == null || 
			GameController.Instance.userProfile == null){
			return;
		}
		
        if (screenPlayInfos != null)
        {
            // The info panel stays hidden until an entry's info callback asks for it.
            screenPlayInfos.show(false);
        }

		UIGrid grid = GetComponent<UIGrid>();
        DirectoryInfo[] dirs = SystemUtil.getAllDirNameFromPath(Preferences.pathToGameMapsDir);
        int length = dirs == null ? 0 : dirs.Length;

        ScenarioModel sm = null;
        for (int i = 0; i < length; i++)
        {
            // Clearing sm on each pass keeps an unloaded directory from reusing the previous
            // directory's model. setScenario returns without changes when it is given null.
            sm = null;
            if (screenPlayEntityPrefab == null ||
                !isScenarioDirectoryValid(dirs[i]))
            {
                continue;
            }
            ScreenplayEntity spg = Instantiate(screenPlayEntityPrefab);
            if (spg == null)
            {
                continue;
            }
            ScenarioController.loadScenarioFile(
                SystemUtil.combinePath(Preferences.pathToGameMapsDir, dirs[i].Name, Preferences.scenarioDataFileName),
                SystemUtil.combinePath(Preferences.pathToGameMapsDir, dirs[i].Name, Preferences.localizationScenarioDataFileName),
                LocalizeManager.Instance.currentLocale,
                ref sm);
            spg.setScenario(sm);
            // Every entry sends its info request here, and the panel then shows the global current
            // scenario, not that entry's own model.
            spg.onSelectInfosDelegate = showSelectScreenplayInfos;
            spg.transform.parent = this.transform;
            spg.transform.localScale = this.transform.localScale;
            spg.transform.position = this.transform.localScale;
        }
        // The grid is laid out once, after all entries are parented.
        grid.Reposition();
        // lastScenario is matched against each entity's scenarioName, which comes from the model
        // name. If there is no match, index 0 is tried, and with no entries nothing gets selected.
        if (!this.selectByName(GameController.Instance.userProfile.lastScenario))
        {
            this.selectAtIndex(0);
        }

        this.showNavButtons();
    }

    public void showSelectScreenplayInfos()
    {
        if (screenPlayInfos == null)
        {
            return;
        }

        screenPlayInfos.setScenario(GameController.Instance.scenario.current);
        screenPlayInfos.show(true);
    }

    /// <summary>
    /// Selects scenario at index. 
    /// It calls select() method from ScreenplayEntities.
    /// </summary>
    public void selectAtIndex(int index)
    {
        // Negative and out-of-range indexes both return silently. The index counts only children
        // that carry a ScreenplayEntity.
        if (index < 0)
        {
            return ;
        }
        List<ScreenplayEntity> children = new List<ScreenplayEntity>();
        ScreenplayEntity spe = null;
        foreach (Transform t in transform)
        {
            spe = t.GetComponent<ScreenplayEntity>();
            if (spe != null)
            {
                children.Add(spe);
            }
        }
        
        if (index >= children.Count)
        {
            return;
        }
        
        children[index].select();
    }
    
    /// <summary>
    /// Selects scenario by name. 
    /// It does this by calling select() method from ScreenplayEntities.
	/// Returns true if found, false otherwise.
    /// </summary>    
    public bool selectByName(string name)
    {
		if (string.IsNullOrEmpty(name)){
			return false;
		}
        ScreenplayEntity spe = null;
        foreach (Transform t in transform)
        {
            spe = t.GetComponent<ScreenplayEntity>();
            // The first exact, case-sensitive match wins.
            if (spe != null && 
				spe.scenarioName != null && spe.scenarioName.Equals(name))
            {
                spe.select();
				return true;
            }
        }
		return false;
    }

    /// <summary>
    /// Selects next scenario. 
    /// It does this by calling select() method from ScreenplayEntities.
    /// </summary>
    public void selectNextScenario()
    {
        List<ScreenplayEntity> children = new List<ScreenplayEntity>();
        ScreenplayEntity spe = null;
        foreach (Transform t in transform)
        {
            spe = t.GetComponent<ScreenplayEntity>();
            if (spe != null)
            {
                children.Add(spe);
            }
        }

        // Here index holds the entry count. With 3 entries and the third selected, (2 + 1) % 3 = 0
        // wraps to the first entry. Setting i to index ends the loop so the newly selected entry
        // is not advanced again. If no entry is selected, nothing happens.
        for (int index = children.Count, i = 0; i < index; ++i) 
        {
            if (children[i].selected())
            {
                children[(i + 1) % index].select();
                i = index;
            }
        }
    }

    /// <summary>
    /// Selects previous scenario. 
    /// It does this by calling select() method from ScreenplayEntities.
    /// </summary>
    public void selectPreviousScenario()
    {
        List<ScreenplayEntity> children = new List<ScreenplayEntity>();
        ScreenplayEntity spe = null;
        foreach (Transform t in transform)
        {
            spe = t.GetComponent<ScreenplayEntity>();
            if (spe != null)
            {
                children.Add(spe);
            }
        }

        for (int index = children.Count, i = 0; i < index; ++i) 
        {
            if (children[i].selected())
            {
                // With the first entry selected, i - 1 is -1, so the last entry (index - 1) is
                // chosen. Otherwise i - 1 is already in range and the modulo leaves it unchanged.
                children[i - 1 < 0 ? index - 1 : (i - 1) % index].select();
                i = index;
            }
        }
    }

    public void showNavButtons()
    {
        List<ScreenplayEntity> children = new List<ScreenplayEntity>();
        ScreenplayEntity spe = null;
        foreach (Transform t in transform)
        {
            spe = t.GetComponent<ScreenplayEntity>();
            if (spe != null)
            {
                children.Add(spe);
            }
        }
        int childCount = children.Count;
        // Both buttons follow the same visibility rule.
        this.navScrButtonUp.gameObject.SetActive(childCount > this.scenarioCountToShowNavButtons);
        this.navScrButtonDown.gameObject.SetActive(childCount > this.scenarioCountToShowNavButtons);
    }
    

    public bool isScenarioDirectoryValid(DirectoryInfo directoryInfo)
    {
		if (directoryInfo == null){
			return false;
		}
		// A null or empty file list rejects the directory, so its scenario gets no entry.
		FileInfo[] dataFiles = SystemUtil.getAllFilesNameFromPath(directoryInfo.FullName, false);
		return dataFiles != null && dataFiles.Length > 0;
    }
}
