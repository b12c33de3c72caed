/*
 * Collects analytics context and times game stages. Awake fills shared static fields (app ID,
 * version, URL-escaped OS and device model, store type) and starts a coroutine that polls a
 * '|'-separated queue kept in PlayerPrefs. startStageEvent and endStageEvent must be called in
 * pairs: the first records the stage name and start time, and the second turns these into a
 * "clearinfo" event. The item methods tag their events with the last stage name that
 * startStageEvent saved in Profile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static PriveLio.Context;
using UnityEngine;
using PriveLio;
using PriveLio.Diagnostics;
using PriveLio.NetRequest;


public class DWATTHelper : MonoBehaviour
{
    private const string cielpKey = "DWATT.cielp";

    public static float sessionStartTime;

    private static string stageName = "";

    public static string StageName
    {
        get { return stageName; }
    }

    private static string prefix = "";
    public static string Prefix { set { prefix = value; } }

    private static string adRevision = "";
    public static string AdRevision { set { adRevision = value; } }

    /// <summary>
    /// Seconds since Start ran onStartSession. Before that, sessionStartTime is still 0, so this
    /// equals Time.time.
    /// </summary>
    public static float ElapseTime
    {
        get
        {
            return Time.time - sessionStartTime;
        }
    }

    /// <summary>
    /// Fills the static fields from platform and device values, so any instance's Awake sets them
    /// for the whole class. A Version set earlier is overwritten here.
    /// </summary>
    void Awake()
    {
        formatVersion = "2";

        appID = BMPlatform.appID;

        version = NativeInterface.GetBundleVersion();
        OS = WWW.EscapeURL(SystemInfo.operatingSystem);
        deviceModel = WWW.EscapeURL(SystemInfo.deviceModel);

        storeType = BMPlatform.storeType.ToString();

        // Unity stops the coroutine when this object is destroyed or disabled, so polling only
        // lasts while the component is alive.
        StartCoroutine(SendLogQueue());
    }

    void onStartSession()
    {
        Debugger.Log("DWATTHelper.onStartSession");

        sessionStartTime = Time.time;
    }

    void Start()
    {
        Debugger.Log("DWATTHelper.Start");
        onStartSession();
    }

    public static void logEvent(string eventName, params object[] ps)
    {
    }
    
    private static bool loggingStageEvent = false;

    private static string analyticsLogURL = "https://a.logs.example/";

    // new analytics2
    private static string analytics2LogURL = "https://a2.logs.example/";

    private static string appID;

    private static string version;

    private static string OS;

    private static string deviceModel;

    private static string formatVersion;

    private static float startTime;

    private static string storeType;

    /// <summary>
    /// Puts the parameters under keys v1, v2 and so on, in argument order; a null parameter becomes
    /// an empty string.
    /// </summary>
    private static void LogEventToFirebase(string eventName, params object[] ps)
    {
        var dic = new Dictionary<string, object>();

        for (int i = 0; i < ps.Length; i++)
        {
            dic.Add("v" + (i + 1), (ps[i] == null ? "" : ps[i].ToString()));
        }

        var model = SystemInfo.operatingSystem;
        // IndexOf returning 0 means the OS string starts with "Android".
        if (model.IndexOf("Android") == 0)
        {
            // Android 0.0.0 (SDK 8) -> Android 0.0.0
            model = model.Substring(0, model.IndexOf(" ("));
        }
    }

    /// <summary>
    /// 스테이지 시간 재기 ClearInfo를 보내기 위함
    /// </summary>
    /// <param name="stage">스테이지 명칭</param>
    public static void startStageEvent(string stage)
    {
        #region ClearInfo 로그전송

        // If the key is still present, the previous stage never reached endStageEvent. Its stored
        // value is logged with a result of "-1" and a star count of -1, and the key is then
        // removed so it is reported only once.
        if (PlayerPrefs.HasKey(cielpKey))
        {
            logEvent("clearinfo",
                    "-1",
                    PlayerPrefs.GetFloat(cielpKey).ToString(),
                    Profile.LastStageName,
                    (-1).ToString()
                );
            PlayerPrefs.DeleteKey(cielpKey);
        }

        #endregion

        Debugger.Log("DWATTHelper.startStageEvent: " + stage + " T:" + Time.time);

        // Only one stage can be timed at a time. A second start without an end trips the assert,
        // but the fields below are still overwritten.
        Debugger.Assert(!loggingStageEvent, "stageEvent can only one at a time! : " + stageName + ":" + stage);

        loggingStageEvent = true;

        stageName = stage;

        // Saved in Profile so later item logs, and the recovery path above, can name the stage.
        Profile.LastStageName = stageName;

        startTime = Time.time;
    }

    /// <summary>
    /// 스테이지 시간 측정종료 ClearInfo를 보내기 위함
    /// </summary>
    /// <param name="state">결과상태</param>
    /// <param name="starCount">별갯수</param>
    public static void endStageEvent(bool state, int starCount = -1)
    {
        Debugger.Log("DWATTHelper.endStageEvent : " + stageName + " T:" + Time.time + "(" + (Time.time - startTime) + ")");

        // Without a matching start, the assert fires and nothing is logged or reset.
        Debugger.Assert(loggingStageEvent, "First, call startStageEvent ");

        if (loggingStageEvent)
        {
            loggingStageEvent = false;

            // For example, a start at Time.time 10.0 and an end at 42.5 logs "32.5".
            float time = Time.time - startTime;

            if (!state)
            {
                // A failed stage always reports -1 stars, whatever the caller passed.
                starCount = -1;
            }

            logEvent("clearinfo", state ? "1" : "0", time.ToString(), stageName, starCount.ToString());
            stageName = "";

            // Clears the pending marker so the next startStageEvent does not report this stage
            // again.
            PlayerPrefs.DeleteKey(cielpKey);
        }
    }

    /// <summary>
    /// XORs each character with the key character at the same index, cycling through the key, and
    /// Base64-encodes the bytes. For example, 'A' (65) XOR 'a' (97) gives 32. The byte cast keeps
    /// only the low 8 bits. Empty text gives an empty string, and an empty key throws
    /// DivideByZeroException from the modulo.
    /// </summary>
    private static string EncodeWithKey(string text, string key)
    {

        byte[] bytes = new byte[text.Length];
        for (int i = 0; i < text.Length; i++)
        {
            bytes[i] = (byte)((int)text[i] ^ (int)key[i % key.Length]);
        }

        return System.Convert.ToBase64String(bytes, 0, bytes.Length);
    }

    static IEnumerator SendLogQueue()
    {
        while (true)
        {
            // While offline, the queue is left untouched and checked again after the wait.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                string sendParam = PopLogQueue();

                if (sendParam != null && sendParam != "")
                {

                    DeleteLogQueue(sendParam);
                }
            }

            // Handles at most one entry every 1.5 seconds.
            yield return new WaitForSeconds(1.5f);
        }
    }

    static string PopLogQueue()
    {
        string logQueue = PlayerPrefs.GetString("DWATTLogQueue");

        if (logQueue.Length > 0) { Debugger.Log("DWATTLogQueue:" + logQueue); }

        if (logQueue != "")
        {
            // Returns the text before the first '|', which is the oldest entry.
            return logQueue.Split('|')[0];
        }
        else
        {
            return null;
        }
    }

    static void DeleteLogQueue(string log)
    {
        string logQueue = PlayerPrefs.GetString("DWATTLogQueue");
        if (logQueue != "")
        {
            // Only matches the entry when a '|' follows it, and Replace removes every identical
            // entry, not just the first.
            string changedLogQueue = logQueue.Replace(log + "|", "");
            PlayerPrefs.SetString("DWATTLogQueue", changedLogQueue);
        }
    }

    /// <summary>
    /// Each item log sends five values in order: item, count, total, last stage name, where.
    /// </summary>
    public static void logItemUse(string item, int count, int total, string where)
    {
        logEvent("UncleBill.Use", item, count.ToString(), total.ToString(), Profile.LastStageName, where);
    }
    /// <summary>
    /// 아이템 구매 로그
    /// </summary>
    /// <param name="item">아이템</param>
    /// <param name="count">숫자</param>
    /// <param name="total">계산된 가격</param>
    /// <param name="where">결과(성공/에러)</param>
    public static void logItemBuy(string item, int count, int total, string where)
    {
        logEvent("UncleBill.Buy", item, count.ToString(), total.ToString(), Profile.LastStageName, where);
    }

    /// <summary>
    /// 아이템 획득 로그
    /// </summary>
    /// <param name="item">아이템</param>
    /// <param name="count">숫자</param>
    /// <param name="total">총 갯수</param>
    /// <param name="where">where</param>
    public static void logItemEarn(string item, int count, int total, string where)
    {
        logEvent("UncleBill.Earn", item, count.ToString(), total.ToString(), Profile.LastStageName, where);
    }

    public static string Version
    {
        get { return version; }
        set { version = value; }
    }
}
