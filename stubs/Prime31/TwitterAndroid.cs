// Stand-in for the Prime31 Twitter Android plug-in: a sign-in service that never signs in. Nobody is
// ever logged in, and login and post calls raise the plug-in's failure events at once.
namespace Prime31
{
	public class TwitterAndroid
	{
		const string notAvailableMessage = "Twitter is not available";

		public static void init(string consumerKey, string consumerSecret, string callbackUrlPath)
		{
		}

		public static bool isLoggedIn()
		{
			return false;
		}

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			TwitterManager.raiseLoginFailed(notAvailableMessage);
		}

		public static void postStatusUpdate(string status, byte[] image)
		{
			TwitterManager.raiseRequestDidFail(notAvailableMessage);
		}
	}
}
