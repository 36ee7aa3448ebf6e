/*
 * Singleton holding a private debug flag and a text log method.
 */
using UnityEngine;


public class DebugUtil : MonoSingleton<DebugUtil>
{
    #region mode
    private bool debugMode
    {
        get;
        set;
    }
    #endregion

    public void log(string text)
    {
    }
}
