// Stand-in for the Prime31 Etcetera Android plug-in (native dialogs, text-to-speech, web view): no
// device here, so the calls show nothing; they are traced to the log.
using UnityEngine;

namespace Prime31
{
	public class EtceteraAndroid
	{
		public static void initTTS()
		{
		}

		public static void setAlertDialogTheme(int theme)
		{
		}

		public static void showProgressDialog(string title, string message)
		{
			Debug.Log("EtceteraAndroid: progress dialog not shown: " + title + " - " + message);
		}

		public static void hideProgressDialog()
		{
		}

		public static void showWebView(string url)
		{
			Debug.Log("EtceteraAndroid: web view not available, url not opened: " + url);
		}
	}
}
