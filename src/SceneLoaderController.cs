/*
 * Keeps a stack of open scenes, loading new ones additively on top or replacing all of them, and
 * closing the top one to reveal the one beneath. SceneLoaderModel holds the stack of scene names
 * while this class holds the matching root GameObjects. pushScene sets a loading flag that only
 * sceneLoadedEvent clears. Pushes made in between wait in a queue and are replayed one at a time
 * as each load is reported finished.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @description Controller for Scene handling. 
 * A controller is used for the game logic. 
 * It avoids writing logic code inside components class and makes easier the maintainability of the whole script architecture.
 * The convention used for controllers naming is the following : [ControllerNameController].
 */

public class SceneLoaderController
{
	#region members

	//--------------------------------------
    // PROTECTED MEMBERS
    //--------------------------------------
    private SceneLoaderModel model;
    /// <summary>
    /// Root objects of the shown scenes in push order, with the top scene last. An entry is added
    /// only when sceneLoadedEvent finds an object named after the scene, so this list can be
    /// shorter than the model's scene list.
    /// </summary>
    private GameObject[] scenesLoaded;
	/// <summary>
	/// Kept from the last pushScene until sceneLoadedEvent runs, because hiding has to wait until
	/// the new scene's root object exists.
	/// </summary>
	private bool pHidePreviousScene;
	/// <summary>
	/// Pushes requested while a load was in progress, oldest first; the array is rebuilt on each
	/// add and removal.
	/// </summary>
	private QueueSceneEntity[] pQueueScene;

	//--------------------------------------
    // PUBLIC MEMBERS
    //--------------------------------------

    #region accessors
	
    public bool loading { get; private set; }

    /// <summary>
    /// Last entry of scenesLoaded, or null when nothing has been registered.
    /// </summary>
    private GameObject currentSceneObject
    {
		get 
		{ 
			if (this.scenesLoaded != null && this.scenesLoaded.Length > 0)
				return this.scenesLoaded[this.scenesLoaded.Length-1];
			
			return null;
		}
	}

	/// <summary>
	/// Entry just below the top; it needs at least two entries, so with a single registered scene
	/// it is null.
	/// </summary>
	private GameObject previousSceneObject
    {
		get 
		{ 
			if (this.scenesLoaded != null && this.scenesLoaded.Length > 1)
				return this.scenesLoaded[this.scenesLoaded.Length-2];
			
			return null;
		}
	}

	#endregion

	#endregion

    public SceneLoaderController()
    {    
        this.model = new SceneLoaderModel();
    }


    //********Public Methods********//
	
	public string getRandomLoadingTipText()
    {
        return this.model.getRandomLoadingTipText();
    }
	
	
    /// <summary>
    /// Logs both lists and the loading flag, then reloads the model's top scene as a single
    /// non-additive load unless a load is under way. Neither scenesLoaded nor the model's list is
    /// changed here.
    /// </summary>
    public void showLastLoadedScene()
	{
		if (scenesLoaded != null)
		{
	        for (int i=0; i<scenesLoaded.Length; i++) {
				
				Debugger.Log("SceneLoaded "+i+" - "+scenesLoaded[i]);
			
			}
		}

		if (pQueueScene != null)
		{
	        for (int i=0; i<pQueueScene.Length; i++) {
				
				Debugger.Log("SceneQueued "+i+" - "+pQueueScene[i]);
			}
		}
		
		
		
		Debugger.Log("Loading = "+loading);
		
		if (! this.loading)
        {
			Application.LoadLevel(this.model.currentScene);
        }
	
	}
	
	public bool visibleSceneIsGUI()
    {
		return (this.model == null ? false : this.model.isGUI());
	}
	
	
	/// <summary>
	/// While a load is under way the request is only queued. Otherwise a name already anywhere in
	/// the model's stack is ignored. An additive load stacks the new scene on top, while a
	/// non-additive load first empties both lists so the new scene becomes the only entry. The name
	/// is pushed on the model at once, and sceneLoadedEvent later uses it to find the scene's root
	/// object.
	/// </summary>
	public void pushScene(string sceneToShow, bool additive = true, bool hidePreviousScene = true)
	{
		if (loading)
		{
			List<QueueSceneEntity> list = null;
			
            if (pQueueScene == null)
				list = new List<QueueSceneEntity>();
			else
				list = new List<QueueSceneEntity>(pQueueScene);
			
			list.Add(new QueueSceneEntity(sceneToShow, additive, hidePreviousScene));
			
			pQueueScene = list.ToArray();
			
			return;
		}
		
        if (this.model.isLoaded(sceneToShow))
        {            
            return;
        }
		
		this.pHidePreviousScene = hidePreviousScene;
		
		// The flag stays true until sceneLoadedEvent is called, and every push made before then
		// goes to the queue.
		this.loading = true;
        
        if (additive)
        {
            Application.LoadLevelAdditive(sceneToShow);
        }
        else
        {
            this.clearScenesLoaded();
            this.model.clearScenes();
            Application.LoadLevel(sceneToShow);
        }
        
        this.model.pushScene(sceneToShow);
	}
	
	/// <summary>
	/// Closes the top scene within the call: the model drops its last name, the object beneath is
	/// re-activated and told it is in front, then the top object is removed from scenesLoaded and
	/// destroyed. The previous object is read before the removal, since afterwards it would be the
	/// top.
	/// </summary>
	public void popScene()
	{
		if (this.loading) 
        {
			Debugger.LogWarning("Scene is Loading or Scene Common script is missing !!");
		    return;
		}
		
		this.loading = true;
		
		this.model.popScene();
		
		
		if (this.previousSceneObject != null)
		{
			this.previousSceneObject.SetActive(true);
			this.previousSceneObject.SendMessage(Preferences.onInFrontEvent, SendMessageOptions.DontRequireReceiver);
		}
		
		
		this.removeScene(this.currentSceneObject);
		
		
		this.loading = false;
	}
	
	public void reloadCurrentScene()
	{
		if (this.loading)
			return;
		Application.LoadLevel(this.model.currentScene);
	}
	
	/// <summary>
	/// Pops repeatedly while the model's top scene is a GUI scene, and each pop exposes a new top.
	/// With a stack of A, S_GUI_Spy, S_GUI_MessageBox, two pops run and A is left. It stops at once
	/// if a load is under way.
	/// </summary>
	public void closeGUIScenes()
	{
		if (this.model.isGUI() && !this.loading)
		{
			this.popScene();
		}
		else
		{
			return;
		}
		
		this.closeGUIScenes();
	}
	
	
	//********Public Events********//

	
	public void sceneLoadedEvent()
	{
		// Looks up the root object by the name of the model's top scene, so a scene is registered
		// only if it has a root object named exactly like the scene.
		GameObject sceneLoaded = GameObject.Find(this.model.currentScene);

		if (sceneLoaded != null)
		{
			addScene(sceneLoaded);

			sceneLoaded.SendMessage(Preferences.onInFrontEvent, SendMessageOptions.DontRequireReceiver);
		}
		
		
		// Hiding happens only when pushScene asked for it and the model holds at least two scenes.
		// The flag is then reset so that a later load does not hide anything unless asked.
		if (this.pHidePreviousScene && model.scenes != null && model.scenes.Length>1)
		{
			if (this.previousSceneObject != null)
			{
				this.previousSceneObject.SetActive(false);
			}
			
			this.pHidePreviousScene = false;
		}
		
		
		
	   // Clearing the flag before loadWaitingQueueScene lets the queued push run now instead of
	   // being queued again.
	   this.loading = false;
	   
	   loadWaitingQueueScene();
	}
	
	
	/// <summary>
	/// Takes the oldest queued request off the front of the queue and passes its stored arguments
	/// to pushScene.
	/// </summary>
	private void loadWaitingQueueScene()
	{
		if (pQueueScene == null || pQueueScene.Length == 0)
			return;
							
		QueueSceneEntity queueScene = new QueueSceneEntity(pQueueScene[0].pSceneToShow, pQueueScene[0].pAdditive, pQueueScene[0].pHidePreviousScene);
		
		
		List<QueueSceneEntity> list = new List<QueueSceneEntity>(pQueueScene);
		
		list.RemoveAt(0);
		
		pQueueScene = list.ToArray();
		
		
		pushScene(queueScene.pSceneToShow, queueScene.pAdditive, queueScene.pHidePreviousScene);
	}
	

	
	private void addScene(GameObject scene)
	{
		if (scene == null) return;
		
		List<GameObject> list = null;
			
		if (scenesLoaded == null)
			list = new List<GameObject>();
		else
			list = new List<GameObject>(scenesLoaded);
		
		list.Add(scene);
		
		scenesLoaded = list.ToArray();
	}
	
	/// <summary>
	/// Removes the object from the list and destroys it; a null object or a missing list leaves
	/// everything untouched.
	/// </summary>
	private void removeScene(GameObject scene)
	{
		if (scenesLoaded == null || scene == null) return;
		
		List<GameObject> list = new List<GameObject>(scenesLoaded);
		
		list.Remove(scene);
		
		MonoBehaviour.Destroy(scene);
		
		scenesLoaded = list.ToArray();
	}
	
	private void clearScenesLoaded()
	{
		scenesLoaded = new List<GameObject>().ToArray();
	}
	
	#region Event Handlers

	public void onChangeLocalization(SystemLanguage locale)
    {
        model.loadTipsData();
    }

    #endregion
	
	
	#region Sub-classes
	
	
	/// <summary>
	/// One deferred pushScene call with its three arguments.
	/// </summary>
	protected struct QueueSceneEntity
	{
		public readonly string pSceneToShow;
		public readonly bool pAdditive; 
		public readonly bool pHidePreviousScene;
		
		public QueueSceneEntity(string sceneToShow, bool additive, bool hidePreviousScene)
		{
			this.pSceneToShow = sceneToShow;
			this.pAdditive = additive;
			this.pHidePreviousScene = hidePreviousScene; 
		}
	}
	
	#endregion
	
}
