using System;
using System.Collections.Generic;
using UnityEngine;
using PriveLio.Diagnostics;

namespace PriveLio
{
    public static class Platform
    {
        // EU and EEA countries, where GDPR consent applies.
        const string EUCountries = "AT BE BG HR CY CZ DK EE FI FR DE GR HU IE IT LV LT LU MT NL PL PT RO SK SI ES SE IS LI NO GB";
        static string recoverPoint;
        static readonly List<GameObject> alerts = new List<GameObject>();

        // No Firebase app runs in this build, so its dependencies never resolve.
        public static bool CheckAndFixedFirebase { get { return false; } }

        public static bool IsGDPRAgreed
        {
            get { return PlayerPrefs.GetInt("BM_GDPRAgree", 0) == 1; }
            set { PlayerPrefs.SetInt("BM_GDPRAgree", value ? 1 : 0); PlayerPrefs.Save(); }
        }

        public static bool IsTargetingAdsAgreed
        {
            get { return PlayerPrefs.GetInt("BM_TargetingAds", 0) == 1; }
            set { PlayerPrefs.SetInt("BM_TargetingAds", value ? 1 : 0); PlayerPrefs.Save(); }
        }

        // Records the install time and version once, on the first start.
        public static void Init()
        {
            if (PlayerPrefs.HasKey(Profile.InstallTimeKey))
                return;
            PlayerPrefs.SetString(Profile.InstallTimeKey, DateTime.UtcNow.ToString("yyyyMMddHHmmss"));
            PlayerPrefs.SetString(Profile.InstallVersionKey, NativeInterface.GetBundleVersion());
            PlayerPrefs.Save();
        }

        public static bool IsEU()
        {
            string id = NativeInterface.GetCurrentLocaleID();
            int sep = id.IndexOf('_');
            return sep >= 0 && Array.IndexOf(EUCountries.Split(' '), id.Substring(sep + 1).ToUpperInvariant()) >= 0;
        }

        public static void SafeCallback<T>(Action<T> callback, T value)
        {
            if (callback != null)
                callback(value);
        }

        // There is no system dialog here: the alert is logged and stands as the object "SystemAlert" (its title, message
        // and buttons as texts) until a press on its "ok" or "cancel" (when given) answers it, as the user's tap would.
        // A newer alert stands over the older ones, which are hidden until it is answered.
        public static void SystemAlert(string title, string message, string ok, string cancel, Action<bool> callback)
        {
            Debugger.Log("SystemAlert [" + title + "] " + message);
            var alert = new GameObject("SystemAlert");
            UnityEngine.Object.DontDestroyOnLoad(alert);
            if (alerts.Count > 0)
                alerts[alerts.Count - 1].SetActive(false);
            alerts.Add(alert);
            AlertPart(alert, "title", title);
            AlertPart(alert, "message", message);
            AlertPart(alert, "ok", ok).AddComponent<tk2dUIItem>().OnRelease += () => Answer(alert, callback, true);
            if (cancel != null)
                AlertPart(alert, "cancel", cancel).AddComponent<tk2dUIItem>().OnRelease += () => Answer(alert, callback, false);
        }

        static void Answer(GameObject alert, Action<bool> callback, bool ok)
        {
            alerts.Remove(alert);
            UnityEngine.Object.Destroy(alert);
            if (alerts.Count > 0)
                alerts[alerts.Count - 1].SetActive(true);
            SafeCallback(callback, ok);
        }

        static GameObject AlertPart(GameObject alert, string name, string text)
        {
            var part = new GameObject(name);
            part.transform.SetParent(alert.transform, false);
            part.AddComponent<tk2dTextMesh>().text = text;
            return part;
        }

        // Marks why the app is about to leave the foreground (an ad, a web page), so the return is not taken for a new session.
        public static void SetRecoverPoint(string point)
        {
            recoverPoint = point;
            Debugger.Log("Platform.SetRecoverPoint : " + recoverPoint);
        }
    }

    public static class Profile
    {
        internal const string InstallTimeKey = "PriveLio.InstallTime", InstallVersionKey = "PriveLio.InstallVersion";

        public static string ADID { get { return NativeInterface.StaticAdvertiserIdentifier(); } }
        public static string UUID { get { return SystemInfo.deviceUniqueIdentifier; } }
        public static string InstallTimeStr { get { return PlayerPrefs.GetString(InstallTimeKey); } }
        public static string InstallVersion { get { return PlayerPrefs.GetString(InstallVersionKey); } }

        public static string LastStageName
        {
            get { return PlayerPrefs.GetString("PriveLio.LastStageName"); }
            set { PlayerPrefs.SetString("PriveLio.LastStageName", value); }
        }

        // Developer cheats (opening locked levels) stay off unless the flag is set on the device.
        public static bool IsEnableCheat { get { return PlayerPrefs.GetInt("PriveLio.EnableCheat", 0) == 1; } }

        // A player who bought the ads-free item sees no ads.
        public static bool IsBigMouth { get { return Wallet.GetItemCount("adfree") > 0; } }
    }

    public static class NativeInterface
    {
        public static string GetBundleVersion() { return Application.version; }

        public static string GetBundleIdentifier() { return Application.identifier; }

        public static string GetCurrentLocaleID()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean: return "ko_KR";
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified: return "zh_CN";
                case SystemLanguage.ChineseTraditional: return "zh_TW";
                default: return "en_US";
            }
        }

        // The device gives no advertising id without Play services, so one is made once and kept, as a reset id would be.
        public static string StaticAdvertiserIdentifier()
        {
            string id = PlayerPrefs.GetString("PriveLio.ADID");
            if (id == "")
            {
                id = Guid.NewGuid().ToString();
                PlayerPrefs.SetString("PriveLio.ADID", id);
                PlayerPrefs.Save();
            }
            return id;
        }

        public static void ApplicationQuit() { Application.Quit(); }
    }
}
