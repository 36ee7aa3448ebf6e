/*
 * Runs the new-game screen. Awake resets the scenario that is currently loaded, and Start restores
 * each player's type from the user profile. A launch, from the Return key or the button, saves the
 * types back to the profile, gives an AI to each computer player and checks the player counts
 * before starting. Every step reads and writes the shared GameController.Instance.
 */
using UnityEngine;

public class NewGame : MonoBehaviour
{	
	private void Awake(){
		// Both the scenario controller and its current model must exist, so the reset runs only
		// when a scenario is already loaded.
		if (GameController.Instance.scenario != null && GameController.Instance.scenario.current != null){
			GameController.Instance.scenario.current.reset();
		}
	}
	
	private void Start(){
		// If either the player list or the profile is missing, nothing is restored.
		if (GameController.Instance.players == null ||
			GameController.Instance.userProfile == null){
			return;
		}
		Player pl = null;
		for (int i = 0, l = GameController.Instance.players.count; i < l; ++i) {
			pl = GameController.Instance.players.playerAtIndex(i);
			pl.playerType = GameController.Instance.userProfile.typeForPlayer(pl.id);
		}
	}
	
	private void Update(){
		if (Input.GetKeyDown(KeyCode.Return)){
			onLaunchNewGame();
		}
	}
	
	public void onLaunchNewGame(){
		if (GameController.Instance.players == null){
			return;
		}
        
        int pCount = GameController.Instance.players.count;
		if (pCount > 0){
			// The first player becomes the current player. With zero players, the current player
			// is left as it was.
			GameController.Instance.players.current = GameController.Instance.players.playerAtIndex(0);
		}
		Player pl = null;
		for (int i = 0; i < pCount; ++i) {
			pl = GameController.Instance.players.playerAtIndex(i);
			if (pl == null){
				continue ;
			}
			if (pl.playerType == PlayerType.Computer){
				// Each computer player gets a new TallenorIA on every launch attempt, even when an
				// alert then stops the launch.
				pl.setIA(new TallenorIA());
			}
			// Saving the type here lets Start restore the same choice the next time this screen
			// opens.
			GameController.Instance.userProfile.setTypeForPlayer(pl.id, pl.playerType);
		}
		
		// For example, one human and zero computers sum to 1, so the alert offers only cancel.
		// Zero humans with two or more players lets the user confirm or cancel.
		if ((GameController.Instance.players.nbHumanPlayers + GameController.Instance.players.nbComputerPlayers) < 2){
			AlertManager.Instance.alertOnlyMinorPlayerOnLaunchNewGame(cancelAlertLaunchNewGame);
		}else if (GameController.Instance.players.nbHumanPlayers == 0){
			AlertManager.Instance.alertNoHumanPlayerOnLaunchNewGame(okAlertLaunchNewGame, cancelAlertLaunchNewGame);
		}else{
			launchNewGame();
		}
	}
	
	public void okAlertLaunchNewGame(){
		launchNewGame();
	}
	
    private void launchNewGame()
    {
		SoundManager.Instance.playSFX(Preferences.GUI_LaunchGame);
        GameController.Instance.launchNewGame();
    }
	
	/// <summary>
	/// Does nothing, so dismissing an alert leaves the screen open and starts no game.
	/// </summary>
	public void cancelAlertLaunchNewGame(){}

	public void onRandomizeRegionValues(){
		GameController.Instance.scenario.current.randomizeEconomy = UIToggle.current.value;
	}

    public void onClose(){
		GameController.Instance.closeCurrentScene();
	}

    public void onShowHelpAlert()
    {
        showHelpAlert();
    }

    protected void showHelpAlert()
    {
        GameController.Instance.showAlert(
            LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_Title).ToUpper(),
            LocalizeManager.Instance.strFor(LocalizedStrCode.NewGame_HelpAlert),
            MsBoxType.INFO,
            null,
            null, null);
    }

    public void onInFrontEvent()
    {
    }
}
