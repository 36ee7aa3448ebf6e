/*
 * Counts down a turn timer shown as mm:ss in the sibling UILabel. setTimer loads the duration and
 * startTimer anchors it to Time.time. Update then redraws the remaining time each frame. Once the
 * time falls under Preferences.timerAlarmTimeSec it starts the blink tween and plays a warning
 * sound, and it calls the end callback when time runs out.
 */
using UnityEngine;


[RequireComponent(typeof(UILabel))]
[RequireComponent(typeof(TweenAlpha))]
public class PlayerTimer : MonoBehaviour
{
	// lorsqu'il reste moins de Preferences.timerAlarmTimeSec secondes, on fait un effet de blink, joue un son speciale,...
	
	// timer values : donne les min:secs du timer.
	protected float pStartTime = 0;
	protected bool pRunning = false;
	protected float pTimerTime = 0;
	
	protected UILabel pLabel;
	protected TweenAlpha pTween;
	public UISprite background;
	public delegate void callback();
	protected callback pEndTimeCallback;
	
	
	void Start()
	{
		pLabel = GetComponent<UILabel>();
		pTween = GetComponent<TweenAlpha>();
	}
	
	public void startTimer()
	{
		pStartTime = Time.time;
		pRunning = true;
		Time.timeScale = 1.0f;
		
		if (pTween != null) { pTween.enabled = false; }
	}
	
	public void pauseTimer()
	{
		pRunning = false;
		// Time.time stops advancing while timeScale is 0, so resumeTimer can continue without
		// shifting pStartTime.
		Time.timeScale = 0.0f;
	}
	
	public void resumeTimer()
	{
		Time.timeScale = 1.0f;
		pRunning = true;
	}
	
	public void stopTimer()
	{
		pRunning = false;
		if (pTween != null) { pTween.enabled = false; }
	}
	
	public void setTimer(float sec)
	{
		pTimerTime = sec;
		if (pLabel != null) {
			pLabel.alpha = 1.0f;
			int min = (int)(pTimerTime / 60);
			// Takes the float remainder and then truncates it, so 125.7 s shows as 02:05.
			int seconds = (int)(pTimerTime % 60);
			pLabel.text = string.Format("{0:00}:{1:00}", min, seconds);
		}
		
		if (pTween != null) {
			pTween.ResetToBeginning();
			pTween.enabled = false;
		}
	}
	
	public void showTimer(bool show=true)
	{
		this.enabled = show;
		this.gameObject.SetActive(show);
		
		// reset alpha value...
		if (pLabel != null) { pLabel.alpha = 1.0f; }
		
		if (background != null) { background.enabled = show; }
	}
	
	public void setEndTimerCallback(callback endTimeCallback)
	{
		pEndTimeCallback = endTimeCallback;
	}
	
	void Update()
	{
		if (pRunning) {
			float elapsedTime = Time.time - pStartTime;
			// The timer stops before the callback is called, so the callback runs once per start.
			if ((pTimerTime - elapsedTime) <= 0) { // Timer End...
				pRunning = false;
				if (pEndTimeCallback != null) { pEndTimeCallback(); }
				return;
			}
			int min = (int)(pTimerTime - elapsedTime) / 60;
			int seconds = (int)(pTimerTime - elapsedTime) % 60;
			
			// Timer Alarm...
			if ( ((int)(pTimerTime - elapsedTime)) < Preferences.timerAlarmTimeSec
			&& (pTween != null) && (pTween.enabled == false) )
			{
				// The enabled check makes the alarm fire only once. startTimer, stopTimer and
				// setTimer disable the tween again, which rearms it.
				pTween.enabled = true;
				pTween.PlayForward();
				// play alarm sound.
				MonoSingleton<SoundManager>.Instance.playSFX(Preferences.EVT_TimeWarning);
			}
				
			if (pLabel == null) { pRunning = false; return; }
			pLabel.text = string.Format("{0:00}:{1:00}", min, seconds);
		}
	}
}
