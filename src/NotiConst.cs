/*
 * Gathers notification names as string constants: start-up, message dispatch, and a group of
 * update-status messages.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class NotiConst
{
    public const string START_UP = "StartUp";
    public const string DISPATCH_MESSAGE = "DispatchMessage";

    /// <summary>
    /// 更新状态
    /// </summary>
    public const string UPDATE_MESSAGE = "UpdateMessage";
    public const string UPDATE_EXTRACT = "UpdateExtract";
    public const string UPDATE_DOWNLOAD = "UpdateDownload";
    public const string UPDATE_PROGRESS = "UpdateProgress";
}
