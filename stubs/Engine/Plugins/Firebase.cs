// Stand-in for the Firebase Unity SDK: no backend; analytics kept in memory, remote config and storage fail, no push arrives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase
{
	/// <summary>
	/// Only UnavailableOther is defined, whereas the real enum also has Available and several other
	/// Unavailable reasons.
	/// </summary>
	public enum DependencyStatus
	{
		UnavailableOther
	}
}

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static readonly List<KeyValuePair<string, string>> UserProperties = new List<KeyValuePair<string, string>>();

		public static void SetUserProperty(string name, string property)
		{
			lock (UserProperties)
				UserProperties.Add(new KeyValuePair<string, string>(name, property));
		}
	}
}

namespace Firebase.Messaging
{
	public class FirebaseMessage
	{
		public IDictionary<string, string> Data { get; set; }
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; private set; }
	}

	public class TokenReceivedEventArgs : EventArgs
	{
		public string Token { get; private set; }
	}
}

namespace Firebase.RemoteConfig
{
	public enum LastFetchStatus
	{
		Success,
		Failure,
		Pending
	}

	public enum FetchFailureReason
	{
		Error,
		Throttled
	}

	public class ConfigInfo
	{
		public LastFetchStatus LastFetchStatus { get; internal set; }
		public FetchFailureReason LastFetchFailureReason { get; internal set; }
		public DateTime FetchTime { get; internal set; }
		public DateTime ThrottledEndTime { get; internal set; }
	}

	public class ConfigValue
	{
		internal ConfigValue(string value)
		{
			StringValue = value;
		}

		public string StringValue { get; private set; }
	}

	// Nothing is ever fetched, so values are the defaults and every fetch ends as Failure/Error.
	public static class FirebaseRemoteConfig
	{
		static readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
		static ConfigInfo info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Failure, LastFetchFailureReason = FetchFailureReason.Error };

		public static ConfigInfo Info
		{
			get { return info; }
		}

		public static void SetDefaults(IDictionary<string, object> values)
		{
			lock (defaults)
			{
				defaults.Clear();
				foreach (KeyValuePair<string, object> pair in values)
					defaults[pair.Key] = pair.Value;
			}
		}

		public static Task FetchAsync()
		{
			return FetchAsync(TimeSpan.FromHours(12));
		}

		public static Task FetchAsync(TimeSpan cacheExpiration)
		{
			info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Failure, LastFetchFailureReason = FetchFailureReason.Error, FetchTime = info.FetchTime };
			return Task.FromException(new InvalidOperationException("Remote config fetch failed: no backend."));
		}

		public static bool ActivateFetched()
		{
			// Always false here, since nothing is ever fetched; the real call returns true when
			// fetched values were activated.
			return false;
		}

		public static ConfigValue GetValue(string key)
		{
			object value;
			lock (defaults)
				defaults.TryGetValue(key, out value);
			return new ConfigValue(value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture));
		}
	}
}

namespace Firebase.Storage
{
	public class DownloadState
	{
		public long BytesTransferred { get; private set; }
		public long TotalByteCount { get; private set; }
	}

	public class StorageProgress<T> : IProgress<T>
	{
		readonly Action<T> handler;

		public StorageProgress(Action<T> handler)
		{
			this.handler = handler;
		}

		public void Report(T value)
		{
			handler(value);
		}
	}

	public class StorageException : Exception
	{
		internal StorageException(string message) : base(message)
		{
		}

		public int ErrorCode { get; private set; }
		public int HttpResultCode { get; private set; }
		public bool IsRecoverableException { get; private set; }
	}

	public class StorageReference
	{
		readonly string url;

		internal StorageReference(string url)
		{
			this.url = url;
		}

		// No storage backend: the download fails and the file is left as it was.
		public Task GetFileAsync(string destinationFilePath, IProgress<DownloadState> progressHandler, CancellationToken cancelToken)
		{
			if (cancelToken.IsCancellationRequested)
				return Task.FromCanceled(cancelToken);
			// The progress handler is never called here. The StorageException leaves ErrorCode and
			// HttpResultCode at 0 and IsRecoverableException false, whereas the real SDK sets them
			// from the failure.
			return Task.FromException(new StorageException("Download of " + url + " failed: no storage backend."));
		}
	}

	public class FirebaseStorage
	{
		static readonly FirebaseStorage defaultInstance = new FirebaseStorage();

		public static FirebaseStorage DefaultInstance
		{
			get { return defaultInstance; }
		}

		public StorageReference GetReferenceFromUrl(string fullUrl)
		{
			return new StorageReference(fullUrl);
		}
	}
}
