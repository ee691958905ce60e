/*
 * Sets up Bugly crash reporting through a static Init that turns debug mode off, initializes with
 * the Android app ID, enables exception handling, then logs completion.
 */
namespace valsano
{
    using UnityEngine;

    public class BuglySDK
    {
        const string BuglyAppIDForiOS = "YOUR_BUGLY_IOS_APP_ID";
        const string BuglyAppIDForAndroid = "YOUR_BUGLY_ANDROID_APP_ID";

        public static void Init()
        {
            BuglyAgent.ConfigDebugMode(false);

            BuglyAgent.InitWithAppId(BuglyAppIDForAndroid);

            BuglyAgent.EnableExceptionHandler();

            Debug.Log("Bugly 已初始化完成");
        }
    }
}
