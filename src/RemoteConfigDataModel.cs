/*
 * Checks a remotely configured version and checksum, and fetches the level data file when the
 * local copy does not match. Init registers default values once the platform reports Firebase
 * usable. FetchDataAsync then fetches and continues into FetchComplete on the caller's
 * synchronization context. After a successful fetch the new values are activated, and the app
 * version must equal ApkVersion. The local level file is then kept if its MD5 equals checksum, or
 * otherwise replaced from AndroidURL by DownloadFileAsync. OnFetchComplete reports the fetch
 * outcome and OnDownloadComplete reports a finished download.
 */
using System.Collections.Generic;
using PriveLio;
using PriveLio.Diagnostics;

using Firebase;
using Firebase.RemoteConfig;
using Firebase.Storage;
using System;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class RemoteConfigDataModel : MonoBehaviour
{
    static public RemoteConfigDataModel s_Instance = new RemoteConfigDataModel();
    public event Action<bool> OnDownloadComplete ;
    /// <summary>
    /// Raised with true after a successful fetch, whether the local file was kept or a download has
    /// only just started, and with false when the fetch fails.
    /// </summary>
    public event Action<bool> OnFetchComplete ;

    protected bool isFirebaseInitialized = false;
    protected CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

    public void Init()
    {
        Debugger.Log("RemoteConfig Init!");

        // Firebase setup runs only when this platform check is true; otherwise an error is logged
        // and no defaults are registered.
        if (Platform.CheckAndFixedFirebase == true)
        {
            InitializeFirebase();
        }
        else
        {
            Debug.LogError("Could not resolve all Firebase dependencies: false");
        }

        Environment.SetEnvironmentVariable( "MONO_REFLECTION_SERIALIZER", "yes" );
    }
    void InitializeFirebase()
    {
        // Set default values.
        Dictionary<string, object> defaults =
          new Dictionary<string, object>();

        // These are the values that are used if we haven't fetched data from the
        // server
        // yet, or if we ask for values that the server doesn't have:
        defaults.Add("DataURL", "default local string");
        defaults.Add("ApkVersion", "default local string");
        defaults.Add("DataVersion", "default local string");
        defaults.Add("checksum", "default local string");
        defaults.Add("AndroidURL", "default local string");

        // These keys are exactly the ones read later by FetchComplete, DisplayData and
        // DownloadFileAsync.
        FirebaseRemoteConfig.SetDefaults(defaults);
        Debugger.Log("RemoteConfig configured and ready!");

        isFirebaseInitialized = true;
    }

    public Task FetchDataAsync()
    {
        Debug.Log("Fetching data...");
        Task fetchTask =
        FirebaseRemoteConfig.FetchAsync();
        // FetchComplete runs on the caller's synchronization context, so the events it raises
        // reach the thread that called this; the returned task completes once FetchComplete
        // returns.
        return fetchTask.ContinueWith(FetchComplete, TaskScheduler.FromCurrentSynchronizationContext());
    }

    void FetchComplete(Task fetchTask)
    {
        // Task state is only logged; the branch taken below depends on LastFetchStatus from the
        // config info, not on the task.
        if (fetchTask.IsCanceled)
        {
            Debug.Log("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("Fetch completed successfully!");
        }

        ConfigInfo info = FirebaseRemoteConfig.Info;

        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                // Fetched values become visible to GetValue only after activation, so every read
                // below sees the new set.
                FirebaseRemoteConfig.ActivateFetched();
                Debug.Log("Remote data loaded and ready to download url : " + FirebaseRemoteConfig.GetValue("DataURL").StringValue);
                    
                DisplayData();

                // Versions must match exactly as strings, so "1.2.0" against "1.2" fails; in that
                // case no file check, no download and no OnFetchComplete callback happen.
                if ( VersionCheck( FirebaseRemoteConfig.GetValue("ApkVersion").StringValue, NativeInterface.GetBundleVersion() ) == false )
                {
                    Debug.Log("ApkVersion check failed");
                    break;
                }

                // This is the same path DownloadFileAsync writes to, so the checksum is compared
                // against the last download.
                var fullPath = Application.persistentDataPath + "/levelData.bin.bytes";
                if ( System.IO.File.Exists( fullPath ) == true )
                {
                    Debug.Log("file already exist");

                    var fileMd5CheckSum = CalculateMD5(fullPath);
                    Debug.Log("download file md5 checksum : " + fileMd5CheckSum);
                    // CalculateMD5 yields lowercase hex without dashes, so the remote checksum has
                    // to be in that exact form; any difference, including letter case, leads to a
                    // re-download.
                    if (fileMd5CheckSum == FirebaseRemoteConfig.GetValue("checksum").StringValue )
                    {
                        // DataVersion is appended with +=, not assigned, so every fetch that lands
                        // here adds it to the string again.
                        DWATTHelper.Version += FirebaseRemoteConfig.GetValue("DataVersion").StringValue;
                
                        if( OnFetchComplete != null )
                            Platform.SafeCallback( OnFetchComplete, true ) ;
                    }
                    else
                    {
                        Debug.Log("start download file");
                        // The download runs in the background; the OnFetchComplete below fires at
                        // once, before the file arrives, so only OnDownloadComplete signals that
                        // the new data is on disk.
                        DownloadFileAsync();

                        if( OnFetchComplete != null )
                            Platform.SafeCallback( OnFetchComplete, true ) ;
                    }
                }
                else
                {
                    Debug.Log("start download file");
                    DownloadFileAsync();

                    if( OnFetchComplete != null )
                        Platform.SafeCallback( OnFetchComplete, true ) ;
                }
                break;
            case LastFetchStatus.Failure:
                // A failed fetch reports false before the reason is logged.
                OnFetchComplete( false ) ;

                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        Debug.Log("Fetch failed for unknown reason");
                        break;
                    case FetchFailureReason.Throttled:
                        Debug.Log("Fetch throttled until " + info.ThrottledEndTime);
                        break;
                }
                break;
            // A pending fetch raises no event, so OnFetchComplete listeners hear nothing for this
            // call.
            case LastFetchStatus.Pending:
                Debug.Log("Latest Fetch call still pending.");
                break;
        }

    }

    public void DisplayData()
    {
        Debug.Log("Remote Data:");
        Debug.Log("DataURL: " + FirebaseRemoteConfig.GetValue("DataURL").StringValue);
        Debug.Log("ApkVersion: " + FirebaseRemoteConfig.GetValue("ApkVersion").StringValue);
        Debug.Log("DataVersion: " + FirebaseRemoteConfig.GetValue("DataVersion").StringValue);
        Debug.Log("checksum: " + FirebaseRemoteConfig.GetValue("checksum").StringValue);
        Debug.Log("AndroidURL: " + FirebaseRemoteConfig.GetValue("AndroidURL").StringValue);

    }

    /// <summary>
    /// Overwrites the level data file in persistent storage from the AndroidURL location;
    /// OnDownloadComplete fires with true only when the task succeeds and the file exists, and
    /// nothing is raised on failure.
    /// </summary>
    public void DownloadFileAsync()
    {
        var local_url = Application.persistentDataPath + "/levelData.bin.bytes";
        FirebaseStorage storage = FirebaseStorage.DefaultInstance;
        StorageReference storageRef = storage.GetReferenceFromUrl( FirebaseRemoteConfig.GetValue("AndroidURL").StringValue);

        // The download writes straight over the level file path, and CancellationToken.None means
        // it cannot be cancelled from here.
        storageRef.GetFileAsync(  local_url,
                          new StorageProgress<DownloadState>(state => {
                              Debug.Log(string.Format(
                                  "Progress : {0} of {1} bytes transferred.",
                                  state.BytesTransferred,
                                  state.TotalByteCount
                              ));
                          }), CancellationToken.None).ContinueWith((resultTask) => {
                              if (!resultTask.IsFaulted && !resultTask.IsCanceled)
                              {
                                  Debug.Log("Download finished.");

                                  // Checking for the file as well as the task state keeps the
                                  // event from firing when a task finished without leaving a file
                                  // behind.
                                  if( System.IO.File.Exists( local_url) == true )
                                  {
                                      Debug.Log("Data Download Test Succeed");
                                      Platform.SafeCallback(OnDownloadComplete, true);
                                  }
                              }
                          });
    }

    /// <summary>
    /// Yield instruction that you can use to block progress on an asynchronous operation.
    /// The operation is assumed to be in progress initially, and when it completes, you should move on.
    /// </summary>
    private class WaitForTaskCompletion : CustomYieldInstruction
    {
        private bool operationInProgress = false;
        private Task task;

        public override bool keepWaiting
        {
            get
            {
                // IsCompleted is also true for canceled and faulted tasks, so a failed task ends
                // the wait rather than blocking it forever.
                if (task.IsCompleted)
                {
                    operationInProgress = false;
                    if (task.IsFaulted)
                    {
                        DisplayStorageException(task.Exception);
                    }
                    return false;
                }
                return true;
            }
        }

        public WaitForTaskCompletion(Task task)
        {
            operationInProgress = true;
            this.task = task;
        }

        /// <summary>
        /// Display the FirebaseStorageException object.
        /// </summary>
        /// <param name="exception"></param>
        protected void DisplayStorageException(Exception exception)
        {
            // Anything that is not a StorageException falls back to a plain ToString log.
            var storageException = exception as Firebase.Storage.StorageException;
            if (storageException != null)
            {
                Debug.Log(String.Format("Error Code: {0}", storageException.ErrorCode));
                Debug.Log(String.Format("HTTP Result Code: {0}", storageException.HttpResultCode));
                Debug.Log(String.Format("Recoverable: {0}", storageException.IsRecoverableException));
                Debug.Log(storageException.ToString());
            }
            else
            {
                Debug.Log(exception.ToString());
            }

        }
    }

    public static string CalculateMD5(string filename)
    {
        // Both the hasher and the file stream are disposed by the using blocks, even if reading
        // throws.
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            using ( var stream = System.IO.File.OpenRead(filename))
            {
                var hash = md5.ComputeHash(stream);
                // BitConverter gives dash-separated uppercase hex; removing the dashes and
                // lowercasing yields 32 characters for MD5's 16 bytes, so bytes 0A 1B become
                // "0a1b".
                return System.BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }
    }

    // 서버의 버전 정보 확인
    static bool VersionCheck( string newVersion, string currentVersion )
    {
        Debug.Log("Version Check A : " + newVersion + " , B : " + currentVersion);
 
        // This is ordinal string equality with no numeric parsing, so "1.10" and "1.1" differ and
        // only identical strings pass.
        if (newVersion == currentVersion)
        {
            Debug.Log("Version Check passed");
            return true;
        }

        Debug.Log("Version Check failed");
        return false;
    }
}
