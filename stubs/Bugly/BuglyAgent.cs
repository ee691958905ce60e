// Stand-in for the Tencent Bugly crash-reporting plug-in: logs each call and reports nothing.
using UnityEngine;

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable) => Debug.Log("BuglyAgent.ConfigDebugMode " + enable);

    public static void InitWithAppId(string appId) => Debug.Log("BuglyAgent.InitWithAppId " + appId);

    public static void EnableExceptionHandler() => Debug.Log("BuglyAgent.EnableExceptionHandler");
}
