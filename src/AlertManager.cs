/*
 * Holds what the message box shows next (title, message, kind, buttons and the callbacks of its
 * buttons; GUIMessageBox reads them when it opens) and offers one method per alert of the game.
 * Each alert opens the message box through GameController.showAlert with its localized title
 * and message.
 */
using UnityEngine;

public class AlertManager : MonoSingleton<AlertManager>
{
	#region Message box contents
	public string title;
	public string message;
	public MsBoxType msType;
	public MsBoxButtonsType buttonType;
	public simpleMsBoxEvent onOk;
	public simpleMsBoxEvent onCancel;
	public booleanMsBoxEvent onDontShow;
	#endregion

	#region Saved games
	public void alertSaveNameNeeded()
	{
		showAlert(LocalizedStrCode.SaveGame_Title, LocalizedStrCode.Alert_SaveNameNeeded_Msg, MsBoxType.ERROR, null, null);
	}

	public void alertOverwriteSavedGame(simpleMsBoxEvent onOkOverwrite, simpleMsBoxEvent onCancelOverwrite)
	{
		showAlert(LocalizedStrCode.SaveGame_Title, LocalizedStrCode.Alert_OverwriteSavedGame_Msg, MsBoxType.QUESTION, onOkOverwrite, onCancelOverwrite);
	}

	public void alertDeleteSavedGame(simpleMsBoxEvent onOkDelete, simpleMsBoxEvent onCancelDelete)
	{
		showAlert(LocalizedStrCode.SaveGame_Title, LocalizedStrCode.Alert_DeleteSavedGame_Msg, MsBoxType.QUESTION, onOkDelete, onCancelDelete);
	}
	#endregion

	#region New game
	public void alertScenarioFailedToLoad(simpleMsBoxEvent failedToLoadOk)
	{
		showAlert(LocalizedStrCode.NewGame_Screenplay, LocalizedStrCode.Alert_ScenarioFailedToLoad_Msg, MsBoxType.ERROR, failedToLoadOk, null);
	}

	public void alertNoHumanPlayerOnLaunchNewGame(simpleMsBoxEvent okAlertLaunchNewGame, simpleMsBoxEvent cancelAlertLaunchNewGame)
	{
		showAlert(LocalizedStrCode.NewGame_Title, LocalizedStrCode.Alert_NoHumanPlayerOnLaunchNewGame_Msg, MsBoxType.QUESTION, okAlertLaunchNewGame, cancelAlertLaunchNewGame);
	}

	/// <summary>
	/// A game needs at least two nations played by a human or the computer: the launch is
	/// cancelled, the callback runs when the box is closed.
	/// </summary>
	public void alertOnlyMinorPlayerOnLaunchNewGame(simpleMsBoxEvent cancelAlertLaunchNewGame)
	{
		showAlert(LocalizedStrCode.NewGame_Title, LocalizedStrCode.Alert_OnlyMinorPlayerOnLaunchNewGame_Msg, MsBoxType.ERROR, cancelAlertLaunchNewGame, null);
	}
	#endregion

	#region Game
	public void alertEndTurnWithOrdersLeft(simpleMsBoxEvent onOkBypassOrderLeftCount, simpleMsBoxEvent onCancelBypassOrderLeftCount)
	{
		showAlert(LocalizedStrCode.GameScene_TT_NextPhase, LocalizedStrCode.Alert_EndTurnWithOrdersLeft_Msg, MsBoxType.QUESTION, onOkBypassOrderLeftCount, onCancelBypassOrderLeftCount);
	}

	public void alertFortifyNotEnoughTreasury(simpleMsBoxEvent onOkCannotFortify)
	{
		showAlert(LocalizedStrCode.GameScene_TT_Command_Fortification, LocalizedStrCode.Alert_NotEnoughTreasury_Msg, MsBoxType.ERROR, onOkCannotFortify, null);
	}

	public void alertSpyNotEnoughTreasury(simpleMsBoxEvent onOkCannotSpy)
	{
		showAlert(LocalizedStrCode.GameScene_TT_Command_Spy, LocalizedStrCode.Alert_NotEnoughTreasury_Msg, MsBoxType.ERROR, onOkCannotSpy, null);
	}

	public void alertEcoHelpNotEnoughTreasury(simpleMsBoxEvent onOkCannotHelp)
	{
		showAlert(LocalizedStrCode.GameScene_TT_Command_EconomicHelp, LocalizedStrCode.Alert_NotEnoughTreasury_Msg, MsBoxType.ERROR, onOkCannotHelp, null);
	}

	public void alertSubversionNotEnoughTreasury(simpleMsBoxEvent onOkCannotSubvert)
	{
		showAlert(LocalizedStrCode.GameScene_TT_Command_Subversion, LocalizedStrCode.Alert_NotEnoughTreasury_Msg, MsBoxType.ERROR, onOkCannotSubvert, null);
	}

	public void alertNoWarReport(simpleMsBoxEvent okAlert)
	{
		showAlert(LocalizedStrCode.GUIWarReport_Title, LocalizedStrCode.Alert_NoWarReport_Msg, MsBoxType.INFO, okAlert, null);
	}
	#endregion

	#region Sounds
	public void alertSoundFileNotFound()
	{
		showAlert(LocalizedStrCode.None, LocalizedStrCode.Alert_SoundFileNotFound_Msg, MsBoxType.ERROR, null, null);
	}
	#endregion

	/// <summary>
	/// Titles are shown in capitals, as the command windows show theirs; LocalizedStrCode.None
	/// gives a box without title.
	/// </summary>
	protected void showAlert(LocalizedStrCode titleCode, LocalizedStrCode messageCode, MsBoxType type, simpleMsBoxEvent ok, simpleMsBoxEvent cancel)
	{
		LocalizeManager localizer = MonoSingleton<LocalizeManager>.Instance;
		string alertTitle = (titleCode == LocalizedStrCode.None) ? string.Empty : localizer.strFor(titleCode).ToUpper();
		string alertMessage = localizer.strFor(messageCode);
		Debugger.Log("AlertManager >> " + messageCode.ToString());
		MonoSingleton<GameController>.Instance.showAlert(alertTitle, alertMessage, type, ok, cancel, null);
	}
}
