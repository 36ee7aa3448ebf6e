// Stand-in for the Prime31 Facebook plug-in's FacebookManager: the static events the plug-in raises.
// Only FacebookAndroid raises them here, and only the failure ones (the service is not available).
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;
		public static event Action<bool> facebookComposerCompletedEvent;
		public static event Action<P31Error> shareDialogFailedEvent;
		public static event Action<string> shareDialogSucceededEvent;
		public static event Action<P31Error> gameDialogFailedEvent;
		public static event Action<Dictionary<string, object>> gameDialogSucceededEvent;

		internal static void raiseLoginFailed(P31Error error)
		{
			if (loginFailedEvent != null)
			{
				loginFailedEvent(error);
			}
		}

		internal static void raiseShareDialogFailed(P31Error error)
		{
			if (shareDialogFailedEvent != null)
			{
				shareDialogFailedEvent(error);
			}
		}
	}
}
