/*
 * Runs the cancel-move window. Start fills the header from the destination of the first order in
 * the cancel queue, then updateEntries builds one CancelMoveEntry row per queued order under a
 * grid. Each row receives this component and its order id, so it can call onCancelMoveOrder. That
 * method executes the cancellation, removes the order from the queue and refreshes the origin and
 * destination region views. It then closes the window when the queue is empty, or otherwise
 * rebuilds the rows.
 */
using UnityEngine;

public class GUICancelMoveForces : MonoBehaviour {
	
	public UIGrid cancelMoveEntityRoot;
	public UILabel destinationRegionName;
	public UILabel destinationRegionTheaterName;
	public UISprite regionNationFlag;


	void Awake()
	{
		//	Cacher le menu au demarrage
		UIPanel panelComp = gameObject.GetComponent<UIPanel>();
		if (panelComp != null)
		{
			// The panel starts transparent until fadeIn tweens it in.
			panelComp.alpha = 0;
		}
		//	Test afficher tutoriel
		if (GameController.Instance.userProfile != null)
		{
			testAutoShowHelpAlert();
		}
	}
	
	// Use this for initialization
	void Start () {

		fadeIn();
		
		OrderId[] cancelQueue = GameController.Instance.orders.cancelQueue();
		// An empty or missing queue leaves the header blank and builds no rows.
		if(cancelQueue == null || cancelQueue.Length == 0){
			return;
		}
		// Only the first queued order, resolved for the current player, labels the header.
		Order order = cancelQueue[0].toOrder(GameController.Instance.players.current.id);
		if(order == null){
			return;
		}
		Region destinationRegion = (order as MoveOrder).regionDestinationId.toRegion();
		if(destinationRegion == null){
			return;
		}
		
		if(destinationRegionName != null){
			destinationRegionName.text = string.Format("{0} : {1}",LocalizeManager.Instance.strFor(LocalizedStrCode.GeneralStrings_To),destinationRegion.name);
		}
		
		if(destinationRegionTheaterName != null){
			destinationRegionTheaterName.text = LocalizeManager.Instance.rmSpace(destinationRegion.theater);
		}
		
		// The flag comes from the destination region's nation, and only when that nation id is
		// valid.
		if(regionNationFlag != null && destinationRegion.nationId.valid() && regionNationFlag.atlas.name != string.Empty){
			regionNationFlag.spriteName = ResourceManager.flagNameForNation(destinationRegion.nationId.toNation())+"_Normal";
		}
		
		updateEntries();
	}
	
	//	Mise à jour de la liste d'entrées
	public void updateEntries(){
		
		//	Détruire les anciennes entrées
		foreach (Transform child in cancelMoveEntityRoot.transform) {
			// Unity's Destroy takes effect at the end of the frame, so destroying children inside
			// this loop does not disturb the enumeration.
			Destroy(child.gameObject);
		}
		
		OrderId[] cancelQueue = GameController.Instance.orders.cancelQueue();
		if(cancelQueue == null){
			return;
		}
		
		//Charger le prefab pour les comtener
		Object prefabsCancelMoveEntryObject = Resources.Load(Preferences.prefabsCancelMoveEntryPath);
		CancelMoveEntry cancelMoveEntryCompIn = null;
		if(prefabsCancelMoveEntryObject == null){
			// A missing prefab raises an error alert and leaves the grid empty, since the old rows
			// are already destroyed.
			GameController.Instance.showAlert("ERREUR", string.Format("Prefab for CancelMoveEntry invalid : {0}",Preferences.prefabsCancelMoveEntryPath),MsBoxType.ERROR);
			return;
		}
		//Instantier le prefab pour chaque objet de la liste
		GameObject instantiateObjclocal = null;
		for (var i = 0; i < cancelQueue.Length; i++) {
			OrderId orderId = cancelQueue[i];
			Debugger.Log(" * order"+orderId.value);
			instantiateObjclocal = Instantiate(prefabsCancelMoveEntryObject) as GameObject;
			if(instantiateObjclocal == null){
				continue;
			}
			cancelMoveEntryCompIn = instantiateObjclocal.GetComponent<CancelMoveEntry>();
			if(cancelMoveEntryCompIn == null){
				continue;
			}
			// Passing this component lets the row call back into onCancelMoveOrder.
			cancelMoveEntryCompIn.updateEntry(this,cancelQueue[i]);
			cancelMoveEntryCompIn.transform.parent = cancelMoveEntityRoot.transform;
			// Reparenting keeps the world transform, so local position, rotation and scale are
			// reset before the grid lays the row out.
			cancelMoveEntryCompIn.transform.localPosition = Vector3.zero;
			cancelMoveEntryCompIn.transform.localRotation = Quaternion.identity;
			cancelMoveEntryCompIn.transform.localScale = Vector3.one;
		}
		cancelMoveEntityRoot.gameObject.SetActive(false);
		//	Réorganiser la grille
		cancelMoveEntityRoot.Reposition();
		cancelMoveEntityRoot.enabled = true;
		cancelMoveEntityRoot.gameObject.SetActive(true);
		prefabsCancelMoveEntryObject = null;
	}
	
	//	fadeIn
	public void fadeIn()
	{
		//FadeIn
		TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
		if (tweenAlpha != null )
		{
			tweenAlpha.duration = Preferences.guiAppearFadeInDurationTime;
			tweenAlpha.PlayForward();
		}
	}
	
	public void fadeOut()
	{
		TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
		if (tweenAlpha != null)
		{ 
			tweenAlpha.duration = Preferences.guiAppearFadeOutDurationTime;
			tweenAlpha.PlayReverse();
			tweenAlpha.SetOnFinished(new EventDelegate.Callback(onClose));
		}
	}
	
	//	close
	public void onClose() {
		GameController.Instance.closeCurrentScene();
	}
	
	//	Action d'un "cancel" order
	public void onCancelMoveOrder(OrderId orderId){
		
		// The order is resolved before cancelling so its origin and destination are still at hand
		// for the view refresh below.
		Order order = orderId.toOrder(GameController.Instance.players.current.id);
		if(order == null){
			return;
		}

		// The cancellation executes first, and then the id leaves the queue, so the length check
		// at the end no longer counts it.
		GameController.Instance.orders.executeOrderCancelQueue(orderId);
		GameController.Instance.orders.removeToCancelQueue(orderId);
		
		// If the origin region or its views are missing, the method returns here, skipping the
		// destination refresh and the close-or-rebuild step.
		Region region = (order as MoveOrder).regionOriginId.toRegion();
		if(region == null){
			return;
		}
		RegionView[] regionViews=GameController.Instance.regions.viewForRegion(region);
		if(regionViews == null){
			return;
		}
		//Refresh seulement les connexions et retire les fleches
		regionViews[0].updateConnectionsView();
		//Refresh les unités 
		regionViews[0].updateAnchorsView();
		
		region = (order as MoveOrder).regionDestinationId.toRegion();
		if(region == null){
			return;
		}
		regionViews=GameController.Instance.regions.viewForRegion(region);
		if(regionViews == null){
			return;
		}
		//Refresh seulement les connexions et retire les fleches
		regionViews[0].updateConnectionsView();
		//Refresh les unités 
		regionViews[0].updateAnchorsView();
		
		// Once the last order is gone, the window closes through onClose without fadeOut;
		// otherwise the rows are rebuilt from the shorter queue.
		if(GameController.Instance.orders.cancelQueue().Length == 0){
			onClose();
		}else{
			updateEntries();
		}
	}
	
	
	//	========================================================
	//	Aide
	//	========================================================
	
	private void testAutoShowHelpAlert()
	{
		// The help shows once, because its profile flag is cleared right after.
		if (GameController.Instance.userProfile.showTutorial && GameController.Instance.userProfile.showCancelMoveForcesHelpAlert)
		{
			showHelpAlert();
			GameController.Instance.userProfile.showCancelMoveForcesHelpAlert = false;
		}
	}
	
	//	========================================================
	//	Commandes
	//	========================================================
	
	//	Voir l'aide
	public void onShowHelpAlert() {
		showHelpAlert();
	}
	
	//	========================================================
	//	Commandes
	//	========================================================
	
	//	Montrer l'aide
	protected void showHelpAlert()
	{
		GameController.Instance.showAlert(
			LocalizeManager.Instance.strFor(LocalizedStrCode.GameScene_TT_Command_CancelMove).ToUpper(),
			LocalizeManager.Instance.strFor(LocalizedStrCode.GUICancelMove_HelpAlert)
			);
	}
	//	========================================================
	
}
