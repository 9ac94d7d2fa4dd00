/*
 * On Android only, reads the current activity from Unity's player class through JNI and passes it
 * to the static Initialize method of the Java class named below. On every other platform the call
 * does nothing.
 */
using UnityEngine;

public static class AdZoneInit
{
    private const string unityActivityClass = "com.unity3d.player.UnityPlayer";
    private const string adZoneInitClass = "adzoneinit.voodoo.io.adzoneinit.AdZoneInit";

    public static void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("[AdZoneInitializer] Getting activity...");
            var unityPlayerClass = new AndroidJavaClass(unityActivityClass);
            var activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

            Debug.Log("[AdZoneInitializer] Gettint AdZoneInit class");
            var adZoneInitClass = new AndroidJavaClass(AdZoneInit.adZoneInitClass);

            Debug.Log("[AdZoneInitializer] Calling Initialize of AdZoneInit");
            // The activity fetched above is the only argument of this Java call, so it has to be
            // read first.
            adZoneInitClass.CallStatic("Initialize", activity);

            Debug.Log("[AdZoneInitializer] Done");
        }
    }
}
