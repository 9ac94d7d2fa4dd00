using UnityEngine;

namespace FenvaZo
{
    internal static class MobileCrossPromoWrapper
    {
        /// <summary>
        /// Android only: asks the player activity's package manager, and a package with no launch
        /// intent counts as not installed. The Java references are released on return.
        /// </summary>
        public static bool IsAppInstalled(GameToPromote game)
        {
            using var plugin = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            
            using AndroidJavaObject currentActivity = plugin.GetStatic<AndroidJavaObject>("currentActivity");
            
            using AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            
            // Any exception from the lookup reports not installed rather than propagating.
            try 
            {
                using AndroidJavaObject appLaunchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", game.bundle_id_android);
               
                return appLaunchIntent != null;
                
            } 
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
