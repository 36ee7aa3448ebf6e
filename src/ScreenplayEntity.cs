using UnityEngine;

[RequireComponent(typeof(UIToggle))]
[RequireComponent(typeof(UILabel))]
public class ScreenplayEntity : MonoBehaviour
{
    #region Properties.
    /// <summary>
    /// The name of the scenario it is the named after.
    /// </summary>
    public string scenarioName{
		get;
		protected set;
	}
	
    /// <summary>
    /// The tooltip text to display.
    /// </summary>
	public string tooltip{
		get;
		protected set;
	}

    /// <summary>
    /// Callback that is called when this object has been selected 
    /// with right button.
    /// </summary>
    public Callback onSelectInfosDelegate
    {
        get;
        set;
    }
    #endregion

    #region Editor fields.
    public UILabel frontLabel;
    #endregion
    
    #region Public methods.
    /// <summary>
    /// Select this instance.
    /// </summary>
    /// <description>
    /// It selects this object's toggle thanks to UIToggle and loads the 
    /// correspoonding scenario.  
    /// </description>
    public void select(){
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle == null){
			return ;
		}
        toggle.value = true;
		if (!selected()){
			GameController.Instance.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToGameMapsDir, scenarioName, string.Empty);
			if (!GameController.Instance.scenario.loadBaseScenarioFiles()){
				AlertManager.Instance.alertScenarioFailedToLoad(failedToLoadOk);
				return;
			}
			GameController.Instance.scenario.current.setWinningScore(GameController.Instance.userProfile.lastWinningScore);
			tooltip = GameController.Instance.scenario.current.description;
        }
    }
    
    /// <summary>
    /// Shows the scenario infos.
    /// </summary>
    public void onSelectInfos()
    {
        if (onSelectInfosDelegate != null)
        {
            onSelectInfosDelegate();
        }
        
    }
	
    /// <summary>
    /// Determines if this instance is selected.
    /// </summary>
	public bool selected(){
		if (GameController.Instance.scenario == null || 
			GameController.Instance.scenario.current == null){
			return false;
		}
		return GameController.Instance.scenario.current.name.Equals(scenarioName);
    }
    #endregion
    
    #region Private methods.     
    private void failedToLoadOk(){
		UIToggle toggle = GetComponent<UIToggle>();
		toggle.value = false;
	}
    #endregion
    
    #region Public methods.
    /// <summary>
    /// Updates the GUI so that this instance reflects its scenario model.
    /// </summary>
    public void setScenario(ScenarioModel scenario)
    {
        if (scenario == null)
        {
            return;
        }
        UILabel lbl = GetComponent<UILabel>();
        if (lbl == null)
        {
            return;
        }
        this.scenarioName = scenario.name;
		name = scenario.name;
        tooltip = scenario.description;
        lbl.text = "[i]" + name.ToUpper() + "[-]";
    }
    
    /// <summary>
    /// Change the color of the label thanks to "frontLabel" field.
    /// </summary>
    public void changeLabelColor()
    {
        UILabel lbl = GetComponent<UILabel>();
        if (lbl == null)
        {
            return;
        }

        frontLabel.text = lbl.text;
        
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle == null)
        {
            return ;
        }
        frontLabel.gameObject.SetActive(toggle.value);
    }
    #endregion
    #region Public delegates.
    public delegate void Callback();
    #endregion
}
