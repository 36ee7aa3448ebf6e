/*
 * Reports whether the device has a network and opens web pages after cleaning the URL; nothing is
 * opened when no network is reported.
 */
using System;
using Prime31;


public class NetUtil
{

    #region public static
    public static bool isInternetReachable()
    {
        // True for any reachability other than NotReachable; this is the device's network state,
        // not whether a given host answers.
        return (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable) ? false : true;
    }

    public static void openURL(string url)
    {
        // Removes spaces and carriage returns and turns backslashes into forward slashes, so "a\b
        // c" becomes "a/bc".
        url = url.Replace(" ", string.Empty);
        url = url.Replace("\r", string.Empty);
        url = url.Replace("\\", "/");

        if (!isInternetReachable())
        {
            Debugger.LogWarning(">> NetUtil >> openURL (url=" + url + ") : !isInternetReachable()");
            return;
        }

        Debugger.Log(">> NetUtil >> openURL (url=" + url + ")");

        if (SystemUtil.isOnDesktopDevice() && !SystemUtil.isOnEditor() && Preferences.enableSteam && MonoSingleton<TallenorStatAndAchievementManager>.Instance.statsAndAchievementsController.initialized)
        {
        }
        else if (SystemUtil.isOnIOSDevice())
        {
        }
        else if (SystemUtil.isOnAndroidDevice())
        {
            // On Android the page opens in an in-app web view.
            EtceteraAndroid.showWebView(url);
        }
        else
        {
            UnityEngine.Application.OpenURL(url);
        }

    }

    
    #endregion
}
