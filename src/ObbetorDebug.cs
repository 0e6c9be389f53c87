/*
 * Debugging counts as enabled whenever ObbetorDebugConsole.instance is non-null. Enabling creates
 * a console object only when none exists, and disabling destroys that console's GameObject.
 */
using UnityEngine;

public static class ObbetorDebug 
{
    public static bool IsDebugEnabled
    {
        get
        {
            return (ObbetorDebugConsole.instance != null);
        }
    }

    public static void EnableDebugging()
    {
        if (ObbetorDebugConsole.instance == null)
        {
            GameObject debugInterface = new GameObject("ObbetorDebugConsole");
            debugInterface.AddComponent<ObbetorDebugConsole>();
        }
    }

    public static void DisableDebugging()
    {
        if (ObbetorDebugConsole.instance != null)
        {
            GameObject.Destroy(ObbetorDebugConsole.instance.gameObject);
        }
    }
}
