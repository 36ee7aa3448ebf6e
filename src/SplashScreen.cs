/*
 * Splash screen that starts transparent, fades in with a TweenAlpha and fades out into the main
 * menu. startLoading schedules the fade-out after the remaining display time. Before that is
 * scheduled, a key press makes the panel fully opaque and starts loading; after it, a key press
 * fades out at once. fadeOut hooks loadMainMenu to the tween's finish, so the menu opens only when
 * the fade-out ends.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	private bool loaded = false;
	public float displayTime = 3f;
	
	private void loadMainMenu ()
	{
		MonoSingleton<GameController>.Instance.showMainMenu ();
	}
	
	void Awake ()
	{
		UIPanel panel = base.gameObject.GetComponent ("UIPanel") as UIPanel;
		if (panel != null) {
			// Transparent from the first frame so the fade-in starts from zero.
			panel.alpha = 0f;
		}
	}
	
	void Start ()
	{
		// Resets normal time scale; the Invoke delay in startLoading runs on scaled time.
		Time.timeScale = 1f;
		
		TweenAlpha tweenAlpha = base.gameObject.GetComponent ("TweenAlpha") as TweenAlpha;
		if (tweenAlpha != null) {
			tweenAlpha.duration = Preferences.defaultAppearFadeInDurationTime;
			tweenAlpha.enabled = true;
		}
	}
	
	public void startLoading ()
	{
		float start = 0f;
		
		// start is fixed at 0, so dt is the time since the game started; at 1.2 s with displayTime
		// 3, the fade-out is invoked 1.8 s later.
		float dt = Time.time - start;
		
		if (SystemUtil.isOnDesktopDevice()) {
			Debug.Log(Preferences.gameInfos);
		}
		Debugger.Log("DEBUG MODE is " + (Preferences.debugMode? "ON" : "OFF"));
		
		// The assignment records whether the delayed path was taken; loaded stays false when time
		// has already passed displayTime.
		if (loaded = dt < displayTime) {
			displayTime -= dt;
			base.Invoke ("fadeOut", displayTime);
		} else {
			fadeOut ();
		}
	}
	
	void Update ()
	{
		if (Input.anyKey && loaded) {
			fadeOut ();
			base.enabled = false;
		} else if (Input.anyKey && !loaded) {
			TweenAlpha tweenAlpha = base.gameObject.GetComponent ("TweenAlpha") as TweenAlpha;
			if (tweenAlpha != null && tweenAlpha.enabled) {
				tweenAlpha.enabled = false;
			}
			UIPanel panel = base.gameObject.GetComponent ("UIPanel") as UIPanel;
			// Only a press while the panel is not yet opaque makes it opaque and calls
			// startLoading; once alpha is 1, later presses do nothing here until loaded is true.
			if (panel != null && panel.alpha != 1f) {
				panel.alpha = 1f;
				startLoading ();
			}
		}
	}
	
	public void fadeOut ()
	{
		TweenAlpha tweenAlpha = base.gameObject.GetComponent ("TweenAlpha") as TweenAlpha;
		if (tweenAlpha != null) {
			tweenAlpha.duration = Preferences.defaultAppearFadeOutDurationTime;
			tweenAlpha.SetOnFinished(new EventDelegate.Callback(this.loadMainMenu));
			// Plays the fade toward transparent, and the finish callback set above opens the main
			// menu.
			tweenAlpha.PlayReverse ();
		}
	}
	
	void OnLevelWasLoaded (int level)
	{
	}
	
	public void onInFrontEvent ()
	{
	}
}
