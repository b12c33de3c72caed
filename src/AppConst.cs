/*
 * Holds app-wide settings: constant server endpoints and resource folder prefixes, plus mutable
 * static fields that other code reads and overwrites at run time. Main.InitConfig replaces
 * Channel, ChannelCode, ExcuteEnvironment and, if the key is present, AppVersion from the
 * streaming-assets config, and Main.Awake registers the log handler whenever Environment is not
 * "PRO".
 */
using UnityEngine;

public static class AppConst
{
    public const string GF_CHANNEL = "DEFAULT";

    public const string DEFAULT_IP         = "login-a.game.example";
    public const int    DEFAULT_PORT       = 8894;

    public const string CHANNEL_IP = "login-b.game.example";
    public const int CHANNEL_PORT = 8892;

    public const string QA_IP = "203.0.113.10";
    public const int QA_PORT = 8889;

    public const string Channel_WebIp = "api-b.game.example";
    public const int Channel_WebPort = 7070;

    public const string WebIp = "api-a.game.example";
    public const int WebPort = 7070;

    public const string UIPREFAB = "UGUIPrefab/";
    public const string AUDIO = "AudioPrefab/";

    public const string PlayMainBtnTag = "PlayMainBtnTag";
    public static int CurScene = 1;
    public static int NextScene = 5;

    /// <summary>
    /// The socket endpoint starts on the channel host and port rather than the default pair; being
    /// static rather than const, it can be changed at run time.
    /// </summary>
    public static string SocketAddress = AppConst.CHANNEL_IP;
    public static int SocketPort = AppConst.CHANNEL_PORT;

    public static string QAWebIp = "192.168.1.217";
    public static int QAWebPort = 8080;
    public static string ChannelCode = "TTAXP10000";

    public static string Channel = "Default";
    public static string ExcuteEnvironment = "DEFAULT";

    public static bool isBuyInvest = false;       //是否购买投资

    public static bool showAssertDialog = true;

    public static bool ShowRealName = true;

    public static string Environment = "PRO";
    public static string AppVersion = "1.1.1.1";

    public static int GuidStep = -1;

    public static bool isGuid = false;

    // 1下周期 0上周期
    public static int level_index = 0;
}
