// Stand-in for the Prime31 Facebook Android plug-in: a sign-in service that never signs in. The
// session is never valid, and login and share calls raise the plug-in's failure events at once.
using System.Collections.Generic;

namespace Prime31
{
	public class FacebookAndroid
	{
		const string notAvailableMessage = "Facebook is not available";

		public static void init(bool printDebug)
		{
		}

		public static bool isSessionValid()
		{
			return false;
		}

		public static List<object> getSessionPermissions()
		{
			return new List<object>();
		}

		public static void loginWithPublishPermissions(string[] permissions)
		{
			FacebookManager.raiseLoginFailed(new P31Error(notAvailableMessage));
		}

		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			FacebookManager.raiseShareDialogFailed(new P31Error(notAvailableMessage));
		}
	}
}
