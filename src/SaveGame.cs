/*
 * Drives the save screen. On start it lists each save folder under the user save directory as an
 * entry showing the folder name, scenario season, year and name, the last play time and the flags
 * of human players. Entries call back into saveGameEvent or deleteSavedGameEvent, which store the
 * chosen path in a shared buffer and raise a confirmation alert. The alert's OK callback then
 * saves or deletes. A new save writes the game under the typed name, adds an entry and closes the
 * scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class SaveGame : MonoBehaviour
{
	// references
	public UIGrid savedEntityRoot;
	public UIInput saveNameInput;
	public SavedGameEntity savedEntityPrefab;
	/// <summary>
	/// Entry object removed once deletion is confirmed; set together with savedGameSelected.
	/// </summary>
	protected GameObject deletedSavedGameGameObject;
	// buffer
	protected string savedGameSelected = string.Empty;
	
	void Start ()
	{
		if (saveNameInput != null) {
			saveNameInput.defaultText = "New Save";
		}
		
		// Destroy all entries
		foreach (Transform child in savedEntityRoot.transform) {
			GameObject.Destroy (child.gameObject);
		}
				
		DirectoryInfo[] dirInfo = SystemUtil.getAllDirNameFromPath (Preferences.pathToUserSaveDir);
		// With no directory info there is nothing to list, and grid repositioning is skipped too.
		if (dirInfo == null)
			return;
		int ndirInfo = dirInfo.Length;	
		ScenarioModel scenario = null;
		PlayerList players = null;
		Player player = null;
		int nplayers = 0;
		StringBuilder sb = new StringBuilder ();
		
		for (int i = 0; i < ndirInfo; i++) {
			// The builder is reused across folders, so it is emptied before each label.
			sb.Remove (0, sb.Length);
			string path = SystemUtil.combinePath (Preferences.pathToUserSaveDir, dirInfo [i].Name);
			// Loaded by ref into variables shared across iterations; a folder is skipped when
			// either is null after loading.
			ScenarioController.loadScenarioFile (SystemUtil.combinePath (path, Preferences.scenarioDataFileName), ref scenario);
			ScenarioController.loadPlayersFile (SystemUtil.combinePath (path, Preferences.playersDataFileName), ref players);
			
			if (players == null || scenario == null)
				continue;
			// For folder Save1 with season S, year Y and name N this reads "Save1 (S Y, N, last
			// played)", followed by one flag symbol per human player.
			sb.AppendFormat("{0} ({1} {2}, {3}, {4})", dirInfo [i].Name, scenario.season, scenario.year, scenario.name, scenario.lastDatePlayed.ToString());
			nplayers = players.count;
			for (int j = 0; j < nplayers; j++) {
				player = players.playerAtIndex(j);
				if (player.playerType == PlayerType.Human) {
					sb.AppendFormat(" {0}", ResourceManager.fontsymbolFlagNameForNation(player.nationId));
				}
			}
			addEntry (path, sb.ToString ());
		}
		
		if (savedEntityRoot != null) {
			savedEntityRoot.Reposition ();
		}
	}
	
	public void Update ()
	{
		// Return puts focus in the name field when it is not already selected.
		if (Input.GetKeyDown (KeyCode.Return) && saveNameInput != null && !saveNameInput.isSelected)
			saveNameInput.isSelected = true;
	}
	
	/// <summary>
	/// Called by an entry. Overwriting saves under saveNameInput.value, so filling the field with
	/// the name taken from the entry's path is what picks the target.
	/// </summary>
	public virtual void saveGameEvent (string savePath)
	{
		savedGameSelected = savePath;
		saveNameInput.value = SystemUtil.fileName(savePath);
		MonoSingleton<AlertManager>.Instance.alertOverwriteSavedGame(
			new simpleMsBoxEvent(this.onOkOverwrite), new simpleMsBoxEvent(this.onCancelOverwrite));
	}

	public void deleteSavedGameEvent (GameObject obj, string savePath)
	{
		savedGameSelected = savePath;
		deletedSavedGameGameObject = obj;
		
		MonoSingleton<AlertManager>.Instance.alertDeleteSavedGame (
			new simpleMsBoxEvent (this.onOkDeleteGame), new simpleMsBoxEvent (this.onCancelDeleteGame));
	}

	protected void onOkDeleteGame ()
	{
		// Removes the buffered folder recursively, then its entry, then re-lays out the grid.
		SystemUtil.deleteDir (savedGameSelected, true);
		if (deletedSavedGameGameObject != null) {
			NGUITools.Destroy (deletedSavedGameGameObject);
		}
		if (savedEntityRoot != null) {
			savedEntityRoot.Reposition ();
		}
	}

	protected void onCancelDeleteGame ()
	{
		// Returns both buffers shared with deleteSavedGameEvent to their empty state.
		deletedSavedGameGameObject = null;
		savedGameSelected = string.Empty;
	}

	public void onCancelOverwrite ()
	{
	}
	
	public void onOkOverwrite ()
	{
		onSaveGame ();
		// The scene closes even when onSaveGame returned early because a reference was missing.
		onClose ();
	}
	
	public void onSaveGame ()
	{
		// Returns without saving when the name field, current scenario or user profile is missing.
		if (saveNameInput == null || MonoSingleton<GameController>.Instance.scenario == null || MonoSingleton<GameController>.Instance.scenario.current == null || MonoSingleton<GameController>.Instance.userProfile == null) {
			return;
		}
		// The save folder is the save directory combined with the typed name; it and the profile's
		// last save name are set before save(true) writes.
		MonoSingleton<GameController>.Instance.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToUserSaveDir, saveNameInput.value);
		MonoSingleton<GameController>.Instance.userProfile.lastSave = saveNameInput.value;
		MonoSingleton<GameController>.Instance.scenario.current.lastDatePlayed = DateTime.Now;
		MonoSingleton<GameController>.Instance.save(true);
	}
	
	public void createNewSaveGame ()
	{
		if (saveNameInput == null)
			return;
		// An empty name raises an alert instead of saving.
		if (string.IsNullOrEmpty (saveNameInput.value)) {
			MonoSingleton<AlertManager>.Instance.alertSaveNameNeeded ();
			return;
		}

		// Check that dirname is not already taken

		DirectoryInfo[] dirInfo = SystemUtil.getAllDirNameFromPath (Preferences.pathToUserSaveDir);
		// A missing save directory counts as having no saves.
		int ndirInfo = dirInfo == null ? 0 : dirInfo.Length;	
		for (int i = 0; i < ndirInfo; i++) {
			// The comparison is exact and case-sensitive. A match hands over to the overwrite
			// alert, whose OK saves and then closes the scene.
			if (dirInfo [i].Name.Equals (saveNameInput.value)) {
				MonoSingleton<AlertManager>.Instance.alertOverwriteSavedGame(
					new simpleMsBoxEvent (this.onOkOverwrite), new simpleMsBoxEvent (this.onCancelOverwrite));
				return;
			}
		}
		
		// Really Save the game
		onSaveGame ();
		if (MonoSingleton<GameController>.Instance.scenario ==  null || MonoSingleton<GameController>.Instance.userProfile == null) {
			return;
		}
		// The new entry's label is just the save name, not the detailed label built in Start.
		addEntry (MonoSingleton<GameController>.Instance.scenario.scenarioBaseDirPath, MonoSingleton<GameController>.Instance.userProfile.lastSave);
		if (savedEntityRoot != null) {
			savedEntityRoot.Reposition ();
		}
		
		// Then close and go back to campagin
		onClose ();
	}
	
	/// <summary>
	/// Returns false when the prefab or the grid is missing. Otherwise it parents a copy under the
	/// grid and wires the copy's delete and load callbacks to this screen.
	/// </summary>
	protected bool addEntry (string scenarioPath, string entryName)
	{
		if (savedEntityPrefab == null)
			return false;
		
		SavedGameEntity entry = Instantiate (savedEntityPrefab);
		if (entry == null || savedEntityRoot == null)
			return false;
		entry.transform.parent = savedEntityRoot.transform;
		// Local values are copied after parenting so the entry keeps the prefab's layout relative
		// to the grid.
		entry.transform.localPosition = savedEntityPrefab.transform.localPosition;
		entry.transform.localRotation = savedEntityPrefab.transform.localRotation;
		entry.transform.localScale = savedEntityPrefab.transform.localScale;
		entry.setLabel(entryName);
		entry.SavePath = scenarioPath;
		entry.DeleteNotify = deleteSavedGameEvent;
		entry.LoadNotify = saveGameEvent;
		return true;
	}
	
	public void onClose ()
	{
		MonoSingleton<GameController>.Instance.closeCurrentScene();
	}
	
	public void onInFrontEvent ()
	{
	}
}
