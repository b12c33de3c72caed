/*
 * Builds analytics request URLs without needing a scene object. The static constructor fills
 * device and app fields once, before first use, and SendLog puts them together with the caller's
 * parameters and a UTC timestamp into one request.
 */
using System;
using PriveLio.NetRequest;
using static PriveLio.Context;
using UnityEngine;
using PriveLio;

static public class DWATTLight
{
    private static string appID;

    private static string version;

    private static string OS;

    private static string deviceModel;

    private static string formatVersion;

    private static string storeType;

    private static string prefix = "";
    public static string Prefix { set { prefix = value; } }

    private static string analyticsLogURL = "https://a.logs.example/";

    // new analytics2
    private static string analytics2LogURL = "https://a2.logs.example/";

    static DWATTLight()
    {
        formatVersion = "2";

        var bundleId = NativeInterface.GetBundleIdentifier().Split('.');
        // Takes the last dot-separated part of the bundle identifier, for example
        // "com.example.game" gives "game".
        appID = bundleId[bundleId.Length - 1];
        version = NativeInterface.GetBundleVersion();
        OS = WWW.EscapeURL(SystemInfo.operatingSystem);
        deviceModel = WWW.EscapeURL(SystemInfo.deviceModel);

        // The store type is always GoogleStore here, unlike the platform-derived value in
        // DWATTHelper.
        storeType = PlatformContext.StoreType.GoogleStore.ToString();
    }

    public static void logEvent(string eventName, params object[] ps)
    {
    }

    private static void SendLog(string URL, string param)
    {
        // When offline, the log is dropped rather than queued.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // prefix is appended after both the version and the install version. param is added
            // as-is, without escaping or a separator.
            string logParam = "log.xlg?a=" + appID + "&u=" + Profile.UUID + "&aid=" + Profile.ADID + "&v=" + version + prefix +
                 "&f=" + formatVersion + "&s=" + storeType + "&o=" + OS + "&d=" + deviceModel + "&it=" + Profile.InstallTimeStr +
                 "&iv=" + Profile.InstallVersion + prefix;
            Debug.Log("DWATTLight.SendLog logParam : " + logParam + " Param : " + param);
            // The timestamp is UTC in "yyyy-MM-dd HH:mm:ss" form with " GMT" appended, then
            // URL-escaped. The WWW request is started but not kept or awaited.
            new WWW(URL + logParam + param + "&ts=" + WWW.EscapeURL(DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss") + " GMT"));
        }
    }
    private static string EncodeWithKey(string text, string key)
    {

        byte[] bytes = new byte[text.Length];
        for (int i = 0; i < text.Length; i++)
        {
            bytes[i] = (byte)((int)text[i] ^ (int)key[i % key.Length]);
        }

        return System.Convert.ToBase64String(bytes, 0, bytes.Length);
    }
}
