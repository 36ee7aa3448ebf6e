/*
 * Shares a message with a screenshot, or with a link, to Facebook or Twitter through the Prime31
 * Android plugins, as a single pending action that plugin callbacks resume. A prepare method
 * stores the text and the caller's success and failure callbacks, then setActionQueue records the
 * wanted action and calls continueActionQueue. That method initializes the network and either
 * starts a login and returns, or posts. Login, initialization and post-result events call
 * continueActionQueue again, so the flow resumes where it stopped. Success events clear the action
 * through removeActionQueue, which fires the success callback, and failure events go through
 * failActionQueue. Off device, posting is skipped and the completion handler runs directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class TallenorSocialNetworkController
{
	/// <summary>
	/// Pending action kinds; None means nothing is waiting and makes continueActionQueue return
	/// after hiding the dialog.
	/// </summary>
	public enum SocialNetworkAction
	{
		None = 0,
		FacebookPostMessageWithCapture = 1,
		FacebookPostMessageWithLinkAndLinkToImage = 2,
		TwitterPostMessageWithCapture = 3,
	}

	/// <summary>
	/// Set by initializeFacebook and by twitterInitializedEvent respectively, and checked before
	/// each attempt so a network is initialized once.
	/// </summary>
	private bool facebookInited;
	private bool twitterInited;

	/// <summary>
	/// The single pending action; setting a new one replaces any earlier action still waiting.
	/// </summary>
	private SocialNetworkAction wantedAction;
	/// <summary>
	/// Path of the screenshot taken at construction, read back as bytes whenever a capture is
	/// posted.
	/// </summary>
	private string lastCaptureFileFullPath = string.Empty;
	private string messageText;

	/// <summary>
	/// Caller callbacks stored by the prepare methods and replaced by each new request; the failure
	/// callback is cleared after it fires.
	/// </summary>
	private Action successReturnAction;
	private Action failedReturnAction;

	/// <summary>
	/// One-shot callbacks run on a login result and then cleared.
	/// </summary>
	private Action successAuthentificationAction = null;
	private Action failedAuthentificationAction = null;

	public TallenorSocialNetworkController()
	{
		facebookInited = false;
		twitterInited = false;

		this.successAuthentificationAction = null;

		//At start we create the screenshot file
		this.lastCaptureFileFullPath = SystemUtil.combinePath(SystemUtil.persistentDataPath(), Preferences.lastCaptureFileName);
		// The helper's returned path replaces the combined one. The capture is taken here, so
		// later capture posts reuse the image from construction time.
		this.lastCaptureFileFullPath = ImageUtils.captureScreenshot(this.lastCaptureFileFullPath, 1);

		//update android parameters
		Prime31.EtceteraAndroid.initTTS();
		Prime31.EtceteraAndroid.setAlertDialogTheme(3);
	}

	private void Update()
	{

	}

	public void deInitialize()
	{
		this.deInitializeFacebook();
		this.deInitializeTwitter();
	}

	/// <summary>
	/// Returns the capture file contents, or null when the file is missing or cannot be read; both
	/// capture-posting methods treat null as a failed action.
	/// </summary>
	private byte[] prepareCaptureBytes()
	{
		Debugger.Log(">> TallenorSocialNetworkController >> prepareCaptureBytes : lastCaptureFileFullPath=" + this.lastCaptureFileFullPath);

		if(SystemUtil.fileExists(SystemUtil.filePath(this.lastCaptureFileFullPath)) == false)
		{
			Debugger.LogError(">> TallenorSocialNetworkController >> prepareCaptureBytes : !SystemUtil.fileExists(SystemUtil.filePathpathToImage))="
				+SystemUtil.filePath(this.lastCaptureFileFullPath));
			return null;
		}

		//read bytes
		byte[] dataBytes = null;
		try
		{
			dataBytes = File.ReadAllBytes(this.lastCaptureFileFullPath);
		}
		catch (Exception e)
		{
			Debugger.LogError("ReadAllBytes error:" + e.ToString() + " ; pathToImage=" + this.lastCaptureFileFullPath);
			return null;
		}

		return dataBytes;
	}

	private void showProgressDialog()
	{
		Debugger.Log("showProgressDialog");
		Prime31.EtceteraAndroid.showProgressDialog(Preferences.gameName, "Please wait ...");
	}

	private void hideProgressDialog()
	{
		Debugger.Log("hideProgressDialog");
		Prime31.EtceteraAndroid.hideProgressDialog();
	}

	/// <summary>
	/// Hides any progress dialog first, because every callback re-enters here, then runs the next
	/// step of the pending action. Each branch initializes its network if needed. On device, a
	/// session that is not ready starts a login and returns, and the login event calls back here to
	/// post.
	/// </summary>
	public void continueActionQueue()
	{
		hideProgressDialog();
		if (this.wantedAction == SocialNetworkAction.None) return;

		if (this.wantedAction == SocialNetworkAction.FacebookPostMessageWithCapture)
		{
			if (!this.facebookInited)
			{
				initializeFacebook();
			}

			if(SystemUtil.isOnHandledDevice())
			{
				// Posting needs a valid session holding publish_actions; otherwise the plugin
				// login requests that permission and facebookSessionOpenedEvent resumes the queue.
				if (Prime31.FacebookAndroid.isSessionValid() == false || Prime31.FacebookAndroid.getSessionPermissions().Contains("publish_actions") == false)
				{
					this.showProgressDialog();
					Prime31.FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });
					return;
				}
			}

			// Reached on device with a publishing session, or off device where the session check
			// is skipped.
			this.showProgressDialog();
			this.facebookPostScoreWithCapture();

		}
		else if (this.wantedAction == SocialNetworkAction.FacebookPostMessageWithLinkAndLinkToImage)
		{
			if (!this.facebookInited)
			{
				initializeFacebook();
			}

			if (SystemUtil.isOnHandledDevice())
			{
				if (Prime31.FacebookAndroid.isSessionValid() == false || Prime31.FacebookAndroid.getSessionPermissions().Contains("publish_actions") == false)
				{
					Prime31.FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions" });
					return;
				}
			}

			this.showProgressDialog();
			this.facebookPostMessageWithLink();

		}
		else if (this.wantedAction == SocialNetworkAction.TwitterPostMessageWithCapture)
		{
			// On device Twitter initialization finishes later: initializeTwitter returns false
			// until twitterInitializedEvent sets the flag and calls back here, so this call stops
			// and waits.
			if (!this.twitterInited)
			{
				this.showProgressDialog();
				if(this.initializeTwitter() == false)
				{
					return;
				}
			}

			if (SystemUtil.isOnHandledDevice())
			{
				if (Prime31.TwitterAndroid.isLoggedIn()==false)
				{
					// twitterLoginSucceeded resumes the queue after this login.
					Prime31.TwitterAndroid.showLoginDialog(false);
					return;
				}
			}

			this.showProgressDialog();
			this.twitterPostScoreWithCapture();
		}
	}

	/// <summary>
	/// Passing false records the action without starting it, leaving a later continueActionQueue
	/// call or plugin callback to run it.
	/// </summary>
	public void setActionQueue(SocialNetworkAction action, bool continueActionQueue=true)
	{
		this.wantedAction = action;
		if(continueActionQueue)
		{
			this.continueActionQueue();
		}
	}

	/// <summary>
	/// Clears the pending action when it matches the given one, or in any case when called with
	/// None, and by default fires the success callback. Failure paths pass false so only
	/// failActionQueue's callback runs.
	/// </summary>
	public void removeActionQueue(SocialNetworkAction action = SocialNetworkAction.None, bool invokeSuccessActionCallback=true)
	{
		if (action == SocialNetworkAction.None || this.wantedAction == action)
		{
			this.wantedAction = SocialNetworkAction.None;

			if (invokeSuccessActionCallback)
			{
				if (this.successReturnAction != null)
					this.successReturnAction();
			}
		}
	}

	/// <summary>
	/// Nulls the failure callback so it fires at most once per request. The pending action is left
	/// in place, so a later continueActionQueue call tries it again.
	/// </summary>
	public void failActionQueue()
	{
		if (this.failedReturnAction != null)
		{
			this.failedReturnAction();
			this.failedReturnAction = null;
		}
	}
	#region Facebook

	//----Public

	public void initializeFacebook()
	{
		// Repeated calls return here, so the plugin handlers are subscribed only once.
		if (this.facebookInited)
			return;

		Prime31.FacebookAndroid.init(true);

		this.facebookInited = true;
		Debugger.Log(">> TallenorSocialNetworkController >> initializeFacebook ok");

		Prime31.FacebookManager.sessionOpenedEvent += this.facebookSessionOpenedEvent;
		Prime31.FacebookManager.loginFailedEvent += this.facebookLoginFailedEvent;
		Prime31.FacebookManager.graphRequestCompletedEvent += this.facebookGraphRequestCompletedEvent;
		Prime31.FacebookManager.graphRequestFailedEvent += this.facebookCustomRequestFailed;
		Prime31.FacebookManager.facebookComposerCompletedEvent += this.facebookComposerCompletedEvent;
		Prime31.FacebookManager.shareDialogFailedEvent += this.facebookShareDialogFailedEvent;
		Prime31.FacebookManager.shareDialogSucceededEvent += this.facebookShareDialogSucceededEvent;
		Prime31.FacebookManager.gameDialogFailedEvent += this.facebookGameDialogFailedEvent;
		Prime31.FacebookManager.gameDialogSucceededEvent += this.facebookGameDialogSucceededEvent;

	}

	/// <summary>
	/// Removes the handlers added in initializeFacebook, and only when that method has run.
	/// </summary>
	public void deInitializeFacebook()
	{
		Debugger.Log(">> TallenorSocialNetworkController >> deInitFacebook");
		if (this.facebookInited == false)
			return;
		
		Prime31.FacebookManager.sessionOpenedEvent -= this.facebookSessionOpenedEvent;
		Prime31.FacebookManager.loginFailedEvent -= this.facebookLoginFailedEvent;
		Prime31.FacebookManager.graphRequestCompletedEvent -= this.facebookGraphRequestCompletedEvent;
		Prime31.FacebookManager.graphRequestFailedEvent -= this.facebookCustomRequestFailed;
		Prime31.FacebookManager.facebookComposerCompletedEvent -= this.facebookComposerCompletedEvent;
		Prime31.FacebookManager.shareDialogFailedEvent -= this.facebookShareDialogFailedEvent;
		Prime31.FacebookManager.shareDialogSucceededEvent -= this.facebookShareDialogSucceededEvent;
		Prime31.FacebookManager.gameDialogFailedEvent -= this.facebookGameDialogFailedEvent;
		Prime31.FacebookManager.gameDialogSucceededEvent -= this.facebookGameDialogSucceededEvent;
	}

	/// <summary>
	/// Entry point for a capture post: stores the text and callbacks, then starts the queue at
	/// once.
	/// </summary>
	public void facebookPreparePostScoreWithCapture(string scoreText, Action successReturnAction=null, Action failedReturnAction=null)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> facebookPreparePostScoreWithCapture : scoreText=" + scoreText);

		this.messageText = scoreText;
		this.successReturnAction = successReturnAction;
		this.failedReturnAction = failedReturnAction;

		this.setActionQueue(SocialNetworkAction.FacebookPostMessageWithCapture);
	}

	private void facebookPostScoreWithCapture()
	{
		Debugger.Log(">> TallenorSocialNetworkController >> facebookPostScoreWithCapture : this.scoreText= " + this.messageText);

		// A missing or unreadable capture ends the action as failed, without calling the success
		// callback.
		byte[] imageBytes = this.prepareCaptureBytes();
		if (imageBytes != null)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>
			{
				{ "contentURL", Preferences.gameURL },
				{ "title", Preferences.gameName},
				{ "picture", imageBytes},
				{ "description", this.messageText}
				
			};

			// On device the progress dialog is hidden before the share dialog opens, and the
			// result arrives through the share dialog events. Elsewhere the completion handler is
			// called directly, as for a successful post.
			if (SystemUtil.isOnHandledDevice())
			{

				this.hideProgressDialog();
				Prime31.FacebookAndroid.showFacebookShareDialog(parameters);
			}
			else
			{
				this.facebookPostMessageCompleted(string.Empty, null);
			}
		}
		else
		{
			this.hideProgressDialog();
			this.removeActionQueue(SocialNetworkAction.FacebookPostMessageWithCapture, false);
			this.failActionQueue();
		}
	}

	public void facebookPrepareMessageWithLink(string scoreText, Action successReturnAction = null, Action failedReturnAction = null)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> facebookPrepareMessageWithLink : scoreText=" + scoreText);

		this.messageText = scoreText;
		this.successReturnAction = successReturnAction;
		this.failedReturnAction = failedReturnAction;

		this.setActionQueue(SocialNetworkAction.FacebookPostMessageWithLinkAndLinkToImage);
	}

	private void facebookPostMessageWithLink()
	{
		Debugger.Log(">> TallenorSocialNetworkController >> facebookPostMessageWithLink");

		// Picks a hosted capture at random: the float roll from 1 to onlineGameCaptureCount is
		// truncated to an int, so a roll of 3.7 selects 3, which fills the URL format.
		string imageUrl = string.Format(Preferences.onlineGameCaptureUrl, ((int)(UnityEngine.Random.Range(1f, Preferences.onlineGameCaptureCount))));

		// Carries the share-dialog keys and also message, link, name and caption entries built
		// from the same text and game data.
		Dictionary<string, object> parameters = new Dictionary<string, object>
		{
			{ "contentURL", Preferences.gameURL },
			{ "title", Preferences.gameName},
			{ "imageURL", imageUrl},
			{ "description", this.messageText},

			{ "message", this.messageText},
			{ "link", Preferences.gameURL},
			{ "name", Preferences.gameName},
			{ "caption", Preferences.gameName}
		};

		if (SystemUtil.isOnHandledDevice())
		{

			this.hideProgressDialog();
			Prime31.FacebookAndroid.showFacebookShareDialog(parameters);
		}
		else
		{
			this.facebookPostMessageCompleted(string.Empty, null);
		}
	}

	/// <summary>
	/// Runs the one-shot authentication callback, then resumes the pending action, which now finds
	/// an open session.
	/// </summary>
	private void facebookSessionOpenedEvent()
	{
		Debugger.Log(">> TallenorSocialNetworkController >> Successfully logged in to Facebook");

		//invoke only one time
		if (this.successAuthentificationAction != null)
		{
			this.successAuthentificationAction();
			this.successAuthentificationAction = null;
		}

		continueActionQueue();
	}
	
	/// <summary>
	/// A login failure ends the request through failActionQueue; the stored action is not cleared
	/// here.
	/// </summary>
	private void facebookLoginFailedEvent(Prime31.P31Error error)
	{
		this.hideProgressDialog();
		Debugger.Log(">> TallenorSocialNetworkController >> Facebook login failed: " + error);

		//invoke only one time
		if (this.failedAuthentificationAction != null)
		{
			this.failedAuthentificationAction();
			this.failedAuthentificationAction = null;
		}

		this.failActionQueue();
	}

	/// <summary>
	/// Shared completion path. It logs the error or the result, clears the action and fires the
	/// success callback. The following continueActionQueue then only hides the dialog, since
	/// nothing is pending.
	/// </summary>
	private void facebookPostMessageCompleted(string error, object result)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> facebookPostMessageCompleted");

		if (!string.IsNullOrEmpty(error))
		{
			Debugger.LogError(error);
		}
		else
		{
			if (SystemUtil.isOnHandledDevice())
				Prime31.Utils.logObject(result);
		}

		this.removeActionQueue();
		continueActionQueue();
	}

	/// <summary>
	/// Both values of didSucceed complete the action and fire the success callback.
	/// </summary>
	private void facebookComposerCompletedEvent(bool didSucceed)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> facebookComposerCompletedEvent did succeed: " + didSucceed);
		this.removeActionQueue();
		continueActionQueue();
	}

	private void facebookShareDialogSucceededEvent(string postId)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> shareDialogSucceededEvent: " + postId);
		this.removeActionQueue();
		continueActionQueue();
	}

	/// <summary>
	/// Share dialog, game dialog and graph request failures all hide the dialog and fire the
	/// failure callback without clearing the action.
	/// </summary>
	private void facebookShareDialogFailedEvent(Prime31.P31Error error)
	{
		this.hideProgressDialog();
		Debugger.Log(">> TallenorSocialNetworkController >> shareDialogFailedEvent: " + error);
		this.failActionQueue();
	}

	private void facebookGameDialogSucceededEvent(Dictionary<string, object> dict)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> gameDialogSucceededEvent");
		Prime31.Utils.logObject(dict);

		this.removeActionQueue();
		continueActionQueue();
	}

	private void facebookGameDialogFailedEvent(Prime31.P31Error error)
	{
		this.hideProgressDialog();
		Debugger.Log(">> TallenorSocialNetworkController >> gameDialogFailedEvent: " + error);
		this.failActionQueue();
	}

	private void facebookGraphRequestCompletedEvent(object result)
	{
		this.hideProgressDialog();
		Debugger.Log("graphRequestCompletedEvent");
		Prime31.Utils.logObject(result);

		this.removeActionQueue();
		continueActionQueue();
	}

	private void facebookCustomRequestFailed(Prime31.P31Error error)
	{
		this.hideProgressDialog();
		Debugger.Log("facebookCustomRequestFailed failed: " + error);
		this.failActionQueue();
	}


	#endregion //-------End Facebook ----------

	#region Twitter
	//Public

	public void twitterPrepareMessageWithCapture(string scoreText, Action successReturnAction = null, Action failedReturnAction = null)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> twitterPrepareMessageWithLink : scoreText="+ scoreText);

		// The text and callbacks replace any earlier ones before the queue starts, as in the
		// Facebook prepare methods.
		this.messageText = scoreText;

		this.successReturnAction = successReturnAction;
		this.failedReturnAction = failedReturnAction;

		this.setActionQueue(SocialNetworkAction.TwitterPostMessageWithCapture, true);
	}

	/// <summary>
	/// Subscribes the Twitter handlers and returns whether initialization has completed; on device
	/// that is false until the plugin raises twitterInitializedEvent.
	/// </summary>
	public bool initializeTwitter()
	{
		if (this.twitterInited)
			return true;//already done!

		Prime31.TwitterAndroid.init(Preferences.twitterConsumerKey, Preferences.twitterConsumerSecret, "twitterplugin");
		Debugger.Log(">> TallenorSocialNetworkController >> initializeTwitter ok");
		//Twitter Event
		Prime31.TwitterManager.twitterInitializedEvent += this.twitterInitializedEvent;
		Prime31.TwitterManager.loginSucceededEvent += this.twitterLoginSucceeded;
		Prime31.TwitterManager.loginFailedEvent += this.twitterLoginFailed;
		Prime31.TwitterManager.requestDidFinishEvent += this.twitterRequestDidFinishEvent;
		Prime31.TwitterManager.requestDidFailEvent += this.twitterRequestDidFailEvent;
		Prime31.TwitterManager.tweetSheetCompletedEvent += this.twitterTweetSheetCompletedEvent;

		// Off device the initialized handler is called here, which sets the flag and re-enters
		// continueActionQueue.
		if (SystemUtil.isOnHandledDevice()==false)
		{
			this.twitterInitializedEvent();
		}

		return this.twitterInited;
	}

	/// <summary>
	/// Has no inited check; removing a handler that was never added leaves an event unchanged.
	/// </summary>
	public void deInitializeTwitter()
	{
		Debugger.Log(">> TallenorSocialNetworkController >> deInitializeTwitter ok");

		Prime31.TwitterManager.twitterInitializedEvent -= this.twitterInitializedEvent;
		Prime31.TwitterManager.loginSucceededEvent -= this.twitterLoginSucceeded;
		Prime31.TwitterManager.loginFailedEvent -= this.twitterLoginFailed;
		Prime31.TwitterManager.requestDidFinishEvent -= this.twitterRequestDidFinishEvent;
		Prime31.TwitterManager.requestDidFailEvent -= this.twitterRequestDidFailEvent;
		Prime31.TwitterManager.tweetSheetCompletedEvent -= this.twitterTweetSheetCompletedEvent;
	}

	private void twitterPostScoreWithCapture()
	{
		Debugger.Log(">> TallenorSocialNetworkController >> twitterPostScoreWithCapture : this.scoreText= "+this.messageText);

		// No bytes means failure without the success callback, as in the Facebook capture post.
		byte[] imageBytes = this.prepareCaptureBytes();

		if (imageBytes != null)
		{
			if (SystemUtil.isOnHandledDevice())
			{
				Prime31.TwitterAndroid.postStatusUpdate(this.messageText, imageBytes);
			}
			else
			{
				// Off device no status is sent and the action completes as a success.
				twitterPostMessageCompleted(string.Empty, null);
			}
		}
		else
		{
			this.hideProgressDialog();
			this.removeActionQueue(SocialNetworkAction.TwitterPostMessageWithCapture, false);
			this.failActionQueue();
		}
	}

	/// <summary>
	/// The only place that sets twitterInited; it then resumes the action that was waiting for
	/// initialization.
	/// </summary>
	private void twitterInitializedEvent()
	{
		Debugger.Log(">> TallenorSocialNetworkController >> twitterInitializedEvent");
		this.twitterInited = true;
		continueActionQueue();
	}

	private void twitterLoginSucceeded(string username)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> twitterLoginSucceeded : Successfully logged in to Twitter: " + username);

		//invoke only one time
		if (this.successAuthentificationAction != null)
		{
			this.successAuthentificationAction();
			this.successAuthentificationAction = null;
		}

		continueActionQueue();
	}

	/// <summary>
	/// Fires the one-shot authentication callback and the caller's failure callback; the pending
	/// action stays set.
	/// </summary>
	private void twitterLoginFailed(string error)
	{
		this.hideProgressDialog();
		Debugger.LogError(">> TallenorSocialNetworkController >> twitterLoginFailed : " + error);

		//invoke only one time
		if (this.failedAuthentificationAction != null)
		{
			this.failedAuthentificationAction();
			this.failedAuthentificationAction = null;
		}

		this.failActionQueue();
	}

	/// <summary>
	/// A finished request clears the action and fires the success callback; the result is logged
	/// only when present.
	/// </summary>
	private void twitterRequestDidFinishEvent(object result)
	{
		this.hideProgressDialog();
		Debugger.Log(">> TallenorSocialNetworkController >> twitterRequestDidFinishEvent");
		if (result != null)
		{
			Prime31.Utils.logObject(result);
		}

		this.removeActionQueue();
		continueActionQueue();
	}

	private void twitterRequestDidFailEvent(string error)
	{
		this.hideProgressDialog();
		Debugger.LogError(">> TallenorSocialNetworkController >> twitterRequestDidFailEvent: " + error);
		this.failActionQueue();
	}

	private void twitterTweetSheetCompletedEvent(bool didSucceed)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> twitterTweetSheetCompletedEvent didSucceed: " + didSucceed);
		this.removeActionQueue();
		continueActionQueue();
	}

	private void twitterPostMessageCompleted(string error, object result)
	{
		Debugger.Log(">> TallenorSocialNetworkController >> twitterPostMessageCompleted");

		if (!string.IsNullOrEmpty(error))
		{
			Debugger.LogError(error);
		}
		else
		{
			if (SystemUtil.isOnHandledDevice())
				Prime31.Utils.logObject(result);
		}

		this.removeActionQueue();
		continueActionQueue();
	}

	private void twitterPostMessageFailed()
	{
		Debugger.LogError(">> TallenorSocialNetworkController >> twitterPostMessageFailed");
		//invoke only one time
		if (this.failedAuthentificationAction != null)
		{
			this.failedAuthentificationAction();
			this.failedAuthentificationAction = null;
		}

		this.failActionQueue();
	}
	#endregion //-------End Twitter ----------
}
