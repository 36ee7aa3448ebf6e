// Stand-in for the Prime31 Twitter plug-in's TwitterManager: the static events the plug-in raises.
// Only TwitterAndroid raises them here, and only the failure ones (the service is not available).
using System;

namespace Prime31
{
	public class TwitterManager
	{
		public static event Action twitterInitializedEvent;
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;
		public static event Action<bool> tweetSheetCompletedEvent;

		internal static void raiseLoginFailed(string error)
		{
			if (loginFailedEvent != null)
			{
				loginFailedEvent(error);
			}
		}

		internal static void raiseRequestDidFail(string error)
		{
			if (requestDidFailEvent != null)
			{
				requestDidFailEvent(error);
			}
		}
	}
}
