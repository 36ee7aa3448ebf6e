/*
 * Shows one alert whose title, message, button layout and callbacks are read at Start from the
 * AlertManager singleton, which must hold them before the box starts. Awake hides the panel and
 * Start fades it in. OK and Cancel, or Enter and Escape, fade the box out; when the fade ends the
 * scene is popped and the matching stored callback runs. The optional don't-show checkbox appears
 * only when AlertManager supplied a callback for it, and reports the toggle state to that
 * callback.
 */
using System;
using UnityEngine;


public class GUIMessageBox : MonoBehaviour {
    public UILabel Title;
    public UILabel Message;
    public UILabel DontShowLabel;

    public GameObject OkButton;
    public GameObject CancelButton;
    public GameObject DontShowButton;

    /// <summary>
    /// Not serialized by Unity, so it holds only what Start copies from AlertManager.
    /// </summary>
    [NonSerialized]
    public MsBoxButtonsType ButtonType;
    public MsBoxType MsBoxType;

    #region Controller delegates
    public simpleMsBoxEvent onOk;
    public simpleMsBoxEvent onCancel;
    public booleanMsBoxEvent onDontShowNextTime;
    #endregion

	private void Awake() {
		UIPanel p = this.gameObject.GetComponent<UIPanel>();
		if(p != null) {
			p.alpha = 0.0f;
		}
	}

	private void Start() {
		// Without both labels the box stops before fading in, so it stays at alpha 0.
		if(this.Title == null || this.Message == null) {
			return;
		}

		this.fadeIn();
		
		// SET TITLE
		if(MonoSingleton<AlertManager>.Instance.title != null) {
			if(string.IsNullOrEmpty(MonoSingleton<AlertManager>.Instance.title)) {
				this.Title.enabled = false;
			}
			this.Title.text = MonoSingleton<AlertManager>.Instance.title;
			this.ButtonType = MonoSingleton<AlertManager>.Instance.buttonType;
			this.MsBoxType = MonoSingleton<AlertManager>.Instance.msType;
		}

        // SET MESSAGE
        if (MonoSingleton<AlertManager>.Instance.message != null && !MonoSingleton<AlertManager>.Instance.message.Equals(string.Empty)) {
			this.Message.text = MonoSingleton<AlertManager>.Instance.message;
		}

		// SET CONTROLLER EVENTS --
		if(MonoSingleton<AlertManager>.Instance.onOk != null) {
			this.onOk = MonoSingleton<AlertManager>.Instance.onOk;
		}
		
		if(MonoSingleton<AlertManager>.Instance.onCancel != null) {
			this.onCancel = MonoSingleton<AlertManager>.Instance.onCancel;
		}
		
		// The checkbox and its label appear only when a don't-show callback is supplied.
		if(MonoSingleton<AlertManager>.Instance.onDontShow != null) {
			if(this.DontShowLabel != null) {
				this.DontShowLabel.text = MonoSingleton<LocalizeManager>.Instance.strFor(LocalizedStrCode.Alert_Dont_Show_Next_Time);
            }
            this.onDontShowNextTime = MonoSingleton<AlertManager>.Instance.onDontShow;
            this.DontShowButton.SetActive(true);
        } else {
            this.DontShowButton.SetActive(false);
        }
		
        // SET BUTTON VISIBLITY
		this.CancelButton.SetActive(this.ButtonType == MsBoxButtonsType.OK_CANCEL || this.onCancel != null);
	}
	
	private void Update() {
        // If user presses Escape
        if (Input.GetKeyDown(KeyCode.Escape)) {
            this.onCancelButton();
        }
		
		// If user presses Enter
		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return)) {
			this.onOkButton();
		}
	}
	
	#region Buttons behaviors	
	public void onOkButton() {
		// The scene pop and callback run only when the fade finishes.
		this.fadeOut(this.ok);
	}
	
	public void onCancelButton() {
		this.fadeOut(this.cancel);
	}

    /// <summary>
    /// Passes the checkbox state to the callback; false when there is no toggle.
    /// </summary>
    public void onDontShowButton() {
        bool show = false;
        if (DontShowButton != null) {
            UIToggle chk = DontShowButton.GetComponent<UIToggle>();
            if (chk != null) {
                show = chk.value;
            }
        }

        this.dontShowNextTime(show);
    }
	#endregion
	
	#region Tweening
    public void ok() {
        // The box is popped before the callback runs, so the callback can open a new alert.
        MonoSingleton<GameController>.Instance.sceneLoader.popScene();
		if(this.onOk != null) {
			this.onOk();
		}
	}
	
	public void cancel() {
        MonoSingleton<GameController>.Instance.sceneLoader.popScene();
		if(this.onCancel != null) {
			this.onCancel();
		}
	}
	
	public void dontShowNextTime(bool value) {
		if(this.onDontShowNextTime != null) {
			this.onDontShowNextTime(value);
		}
	}
	
	public void fadeIn() {
		TweenAlpha a = this.gameObject.GetComponent<TweenAlpha>();
        if (a != null) {
			a.duration = Preferences.guiAppearFadeInDurationTime;
			a.PlayForward();
		}
	}
	
	/// <summary>
	/// The finish callback is set before the fade starts so it is attached when the tween ends.
	/// </summary>
	public void fadeOut(EventDelegate.Callback del) {
		TweenAlpha a = this.gameObject.GetComponent<TweenAlpha>();
        if (a != null) {
			a.duration = Preferences.defaultAppearFadeOutDurationTime;
			a.SetOnFinished(del);
			a.PlayReverse();
		}
	}
	#endregion
} // class GUIMessageBox
