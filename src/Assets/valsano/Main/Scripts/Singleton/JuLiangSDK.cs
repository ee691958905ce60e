/*
 * Forwards game analytics events to Java methods on the current Android activity. A static
 * constructor fetches that activity once, on first use of any member, and every method passes its
 * arguments unchanged to the Java method of the same name. On any other platform the activity is
 * never fetched and every method does nothing, so callers need no platform checks of their own.
 */
using UnityEngine;

namespace valsano
{
    public class JuLiangSDK
    {
        /// <summary>
        /// Current Android activity; it stays null off Android, which is why each method checks the
        /// platform before using it.
        /// </summary>
        private static AndroidJavaObject jo;
        static JuLiangSDK()
        {
            // UnityPlayer.currentActivity is the standard way to reach the running activity from
            // Unity code.
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }

            Debug.Log("巨量sdk初始化完毕，平台：" + Application.platform);
        }

        /// <summary>
        /// Called once from Launch.Start, after the crash-report SDK is initialised.
        /// </summary>
        public static void gt_init_info()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_init_info");
            }
        }

        public static void gt_levelup(int lev_total)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // AndroidJavaObject.Call builds the Java signature from the argument types, so
                // this int must meet a Java method of this name with an int parameter, or the call
                // raises a Java exception.
                jo.Call("gt_levelup", lev_total);
            }
        }

        public static void gt_company(int company_ID, int lev_company)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_company", company_ID, lev_company);
            }
        }

        public static void gt_ad_button_click(string ad_type, string ad_position_type, string ad_position)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_ad_button_click", ad_type, ad_position_type, ad_position);
            }
        }


        public static void gt_ad_show(string ad_type, string ad_position_type, string ad_position)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_ad_show", ad_type, ad_position_type, ad_position);
            }
        }

        public static void gt_ad_show_end(string ad_type, string ad_position_type, string ad_position, string result)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Arguments pass in order as Java strings, so the Java side must declare four
                // string parameters.
                jo.Call("gt_ad_show_end", ad_type, ad_position_type, ad_position, result);
            }
        }

        public static void gt_get_coins(string coin_type, string method, int coin_num)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_get_coins", coin_type, method, coin_num);
            }
        }

        public static void gt_cost_coins(string coin_type, string method, int coin_num)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_cost_coins", coin_type, method, coin_num);
            }
        }

        /// <summary>
        /// All four counts are ints and reach the Java method in this order.
        /// </summary>
        public static void gt_am_tv(int candy_click, int rocket_click, int rc_click, int rank)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_am_tv", candy_click, rocket_click, rc_click, rank);
            }
        }

        public static void gt_vac(int bulid_ID, int build_qua, int lev_build)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_vac", bulid_ID, build_qua, lev_build);
            }
        }

        public static void gt_dq(int dq_finish, string dq_name)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_dq", dq_finish, dq_name);
            }
        }

        public static void gt_new(int guide_ID, int guide_step)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_new", guide_ID, guide_step);
            }
        }

        public static void gt_function(int function_ID)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_function", function_ID);
            }
        }

        public static void gt_leave(int leave_first_lev, int leave_use_money_ID)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                jo.Call("gt_leave", leave_first_lev, leave_use_money_ID);
            }
        }
    }
}
