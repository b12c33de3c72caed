/*
 * Builds banner, interstitial and video ad objects from the configuration's order list in Awake,
 * and registers itself in Context. Video loading starts there, so a video can be shown before Run
 * is called. Run chooses which kinds are active from a bit mask and loads banners and
 * interstitials; Stop destroys them. Each show call first passes gating checks: running state, a
 * one-shot skip, a timed skip, the per-zone interval since the last closed ad, and loaded state.
 * It then locks the scene and shows the ad. On close it unlocks, calls the caller back, counts the
 * impression and stamps the display time.
 */
using System;
using PriveLio;
using PriveLio.Diagnostics;
using PriveLio.Promotion;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public enum AdType
	{
		NONE,
		INTERSTITIAL = 1,
		BANNER = 2,
		VIDEO = 3
	}

	public const string Version = "4.0";

	public string admobID;

	private bool useVideo;

	private bool useInterstitial;

	private bool useBanner;

	/// <summary>
	/// Bit mask of ad kinds: 1 for banner, 0x10 for interstitial, 0x100 for video. All three
	/// together equal 1 + 16 + 256 = 273, the default for Run.
	/// </summary>
	private int mode = 1 | 0x10 | 0x100;

	/// <summary>
	/// Starts far in the past so the first interval check in IsTimeToShow passes; for example at 5
	/// s with an Interval of 60, 5 - (-1000) = 1005, which is more than 60.
	/// </summary>
	private float lastDisplayTime = -1000f;

	private int impressionCount;

	private bool videoAdShown;

	private bool interAdShown;

	/// <summary>
	/// One-shot flag; the next IsPossibleToShowInterstitial call that reaches it clears it and
	/// reports false.
	/// </summary>
	private bool skipInterstitial;

	/// <summary>
	/// Realtime in seconds since startup until which IsTimeToShow returns null.
	/// </summary>
	private float timeOfEndSkip;

	public bool Running { get; private set; }

	public Video VideoInst { get; private set; }

	public Banner BannerInst { get; private set; }

	public Interstitial InterstitialInst { get; private set; }

	public static Configuration Config { get; private set; }

	public int ImpressionCount
	{
		get
		{
			return impressionCount;
		}
		private set
		{
			Debugger.Log("AdManager.ImpressionCount : " + value);
			impressionCount = value;
		}
	}

	public bool VideoAdShown
	{
		get
		{
			return videoAdShown;
		}
		set
		{
			videoAdShown = value;
		}
	}

	public bool InterstitialAdShown
	{
		get
		{
			return interAdShown;
		}
		set
		{
			interAdShown = value;
		}
	}

	private float LastDisplayTime
	{
		get
		{
			return lastDisplayTime;
		}
		set
		{
			Debugger.Log("AdManager.LastDisplayTime : " + value);
			lastDisplayTime = value;
		}
	}

	private bool HasDisplayedFullScreen
	{
		get
		{
			if (!(InterstitialInst != null))
			{
				return VideoInst != null;
			}
			return true;
		}
	}

	public event Action<AdType> OnPrevShow;

	public event Action<AdType> OnShown;

	public event Action<AdType> OnClosed;

	/// <summary>
	/// Configuration is read once here. If it is null, no ad objects are created and the later show
	/// checks return false. A video entry in the order list starts loading right away.
	/// </summary>
	private void Awake()
	{
		Context.AdManager = this;
		Config = Configuration.GetConfig();
		if (Config == null)
		{
			Debugger.Assert(false, "AdManager.Awake configuration is null");
		}
		else
		{
			CreateAdsInstance();
			if (useVideo)
			{
				RunVideoAds();
			}
		}
	}

	private void CreateAdsInstance()
	{
		// Entries whose primary key is "none" in any case, or empty, are skipped, and NONE-typed
		// entries match no case. A later valid entry of the same type replaces the earlier
		// instance, so the last one per type wins.
		foreach (Order item in Config.order)
		{
			if (!item.primaryKey.Equals("none", StringComparison.OrdinalIgnoreCase) && !(item.primaryKey == ""))
			{
				switch (item.adType)
				{
				case AdType.BANNER:
					useBanner = true;
					BannerInst = Banner.Create(item.adNetwork, item.primaryKey);
					break;
				case AdType.INTERSTITIAL:
					useInterstitial = true;
					InterstitialInst = Interstitial.Create(item.adNetwork, item.primaryKey, item.placementID);
					break;
				case AdType.VIDEO:
					useVideo = true;
					VideoInst = Video.Create(item.adNetwork, item.primaryKey, item.placementID);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Does nothing for users flagged by Profile.IsBigMouth, or when already running. With the
	/// default m of 273 the flags set by CreateAdsInstance are kept; any other value replaces them
	/// bit by bit. For example, m = 0x11 (17) enables banner and interstitial, disables video and
	/// destroys the video instance created in Awake.
	/// </summary>
	public void Run(int m = 273)
	{
		Debugger.Log("AdManager.Run");
		if (Profile.IsBigMouth)
		{
			Debugger.Log("AdManager.Run - Stop because user is BigMouth.");
		}
		else
		{
			if (Running)
			{
				Debugger.Log("AdManager.Run Already Running!!");
				return;
			}
			Running = true;
			Debugger.Assert(Config != null, "AdManager.Run configuration is null");
			mode = m;
			Debugger.Log("AdManager.Run - Mode : " + mode + " Ads Type");
			if (mode != 273)
			{
				useVideo = (m & 0x100) != 0;
				useInterstitial = (m & 0x10) != 0;
				useBanner = (m & 1) != 0;
			}
			Debugger.Log("AdManager.Run use Video : " + useVideo + ", Interstiial : " + useInterstitial + ", Banner : " + useBanner);
			if (!useVideo && VideoInst != null)
			{
				VideoInst.Destroy();
			}
			if (useBanner && BannerInst != null)
			{
				RunBannerAds();
			}
			if (useInterstitial && InterstitialInst != null)
			{
				RunInterstitialAds();
			}
		}
	}

	/// <summary>
	/// Destroys only the banner and the interstitial; the video instance is left as it is. Clearing
	/// Running lets Run be called again.
	/// </summary>
	public void Stop()
	{
		Debugger.Log("AdManager.Stop");
		if (!Running)
		{
			Debugger.LogWarning("AdManager.Stop AdManager is not running..");
			return;
		}
		if (useBanner && BannerInst != null)
		{
			BannerInst.Destroy();
		}
		if (useInterstitial && InterstitialInst != null)
		{
			InterstitialInst.Destroy();
		}
		Running = false;
	}

	private void RunBannerAds()
	{
		Debugger.Log("AdManager.RunBannerAds");
		BannerInst.Initialize();
		if (BannerInst.IsLoadable)
		{
			// The banner is shown only after a successful load; a failed load leaves it unshown
			// with no retry here.
			BannerInst.Load(delegate(bool success)
			{
				if (success)
				{
					BannerInst.Show();
				}
			});
		}
	}

	/// <summary>
	/// Only loads the interstitial; showing it happens later through ShowInterstitial.
	/// </summary>
	public void RunInterstitialAds()
	{
		Debugger.Log("AdManager.RunInterstitialAds");
		if (InterstitialInst.IsLoadable)
		{
			InterstitialInst.Load();
		}
	}

	public void RunVideoAds()
	{
		Debugger.Log("AdManager.RunVideoAds");
		if (VideoInst.IsLoadable)
		{
			VideoInst.Load();
		}
	}

	public void ShowBanner()
	{
		if (BannerInst != null)
		{
			BannerInst.Show();
		}
		else
		{
			Debugger.Log("AdManager.ShowBanner : Banner Instance is null");
		}
	}

	public void HideBanner()
	{
		if (BannerInst != null)
		{
			BannerInst.Hide();
		}
		else
		{
			Debugger.Log("AdManager.HideBanner : Banner Instance is null");
		}
	}

	public void BannerReload()
	{
		if (BannerInst != null)
		{
			BannerInst.Reload();
		}
	}

	public void SkipInterstitialOnce()
	{
		skipInterstitial = true;
	}

	/// <summary>
	/// Sets the skip end to now plus seconds, 20 by default. A later call overwrites a pending skip
	/// instead of extending it, even when the new end is sooner.
	/// </summary>
	public void SkipInterstitial(float seconds = 20f)
	{
		Debugger.Log("AdManager.SkipInterstitialForSeconds : " + seconds);
		timeOfEndSkip = Time.realtimeSinceStartup + seconds;
	}

	public bool IsPossibleToShowVideo()
	{
		Debugger.Assert(Config != null, "AdManager.IsPossibleToShowVideo configuration is null");
		if (Config == null)
		{
			return false;
		}
		if (VideoInst == null)
		{
			Debugger.Log("AdManager.IsPossibleToShowVideo video instance is null");
			return false;
		}
		return VideoInst.IsLoaded;
	}

	/// <summary>
	/// Checks run in this order: running, one-shot skip, instance, configuration, zone timing,
	/// loaded. Because the Running check returns first, the one-shot skip is consumed only while
	/// the manager is running.
	/// </summary>
	public bool IsPossibleToShowInterstitial(string zone, bool isEnter)
	{
		if (!Running)
		{
			Debugger.LogWarning("AdManager.IsPossibleToShowInterstitial Running is false");
			return false;
		}
		if (skipInterstitial)
		{
			Debugger.Log("Flag skipInterstitial is true.");
			skipInterstitial = false;
			return false;
		}
		if (InterstitialInst == null)
		{
			Debugger.Log("AdManager.IsPossibleToShowInterstitial interstitial instance is null");
			return false;
		}
		Debugger.Assert(Config != null, "AdManager.IsPossibleToShowInterstitial configuration is null");
		if (Config == null)
		{
			return false;
		}
		if (IsTimeToShow(zone, isEnter) == null)
		{
			return false;
		}
		return InterstitialInst.IsLoaded;
	}

	/// <summary>
	/// Defers the failure result one frame through TaskManager, so the callback never runs inside
	/// the caller's own Show call.
	/// </summary>
	private void CallbackNextFrame(Action<bool> callback, bool param)
	{
		if (callback != null)
		{
			TaskManager.DoNextFrame(delegate
			{
				callback(param);
			});
		}
	}

	/// <summary>
	/// Returns the configured zone for the name and enter/exit flag only when no timed skip is
	/// active and more than the zone's Interval seconds have passed since the last ad closed.
	/// Example: last close at 100 s, Interval 30, now 120; 120 - 100 = 20 is at most 30, so null is
	/// returned and the log reports 30 + 100 - 120 = 10 seconds left.
	/// </summary>
	public InterstitialZone IsTimeToShow(string zoneName, bool isEnter)
	{
		if (timeOfEndSkip > Time.realtimeSinceStartup)
		{
			return null;
		}
		InterstitialZone zoneByCondition = Config.GetZoneByCondition(zoneName, isEnter);
		if (zoneByCondition == null)
		{
			return null;
		}
		if (Time.realtimeSinceStartup - LastDisplayTime <= zoneByCondition.Interval)
		{
			float num = zoneByCondition.Interval + LastDisplayTime - Time.realtimeSinceStartup;
			Debugger.Log("AdManager.IsIntervalPassed fail. " + zoneName + " Wait for more " + num + " seconds");
			return null;
		}
		return zoneByCondition;
	}

	/// <summary>
	/// An unavailable video reports false to onClose on the next frame. OnPrevShow fires only when
	/// the ad is actually about to be shown.
	/// </summary>
	public void ShowVideo(string zone, Action<bool> onClose = null, int level = 0)
	{
		if (!IsPossibleToShowVideo())
		{
			CallbackNextFrame(onClose, false);
			return;
		}
		Platform.SafeCallback(this.OnPrevShow, AdType.VIDEO);
		ShowVideoAd(zone, onClose);
	}

	public void ShowInterstitial(string zone, bool isEnter, Action<bool> onClose = null)
	{
		if (!IsPossibleToShowInterstitial(zone, isEnter))
		{
			CallbackNextFrame(onClose, false);
			return;
		}
		Config.GetZoneByCondition(zone, isEnter);
		Platform.SafeCallback(this.OnPrevShow, AdType.INTERSTITIAL);
		VideoAdShown = false;
		ShowInterstitialAd(zone, onClose);
	}

	/// <summary>
	/// The scene stays locked while the ad is up. The close handler unlocks it, passes the success
	/// flag to the caller, and counts the impression. It also records the close time that
	/// IsTimeToShow measures its interval from.
	/// </summary>
	private void ShowInterstitialAd(string zone, Action<bool> innerOnClose)
	{
		if (Scene.CurrentScene() != null)
		{
			Scene.Lock(Context.BMPlatform.appDisplayName);
		}
		// The first delegate runs when the ad appears; the second runs when it closes, with its
		// success flag.
		InterstitialInst.Show(zone, delegate
		{
			Platform.SafeCallback(this.OnShown, InterstitialInst.AdType);
			InterstitialAdShown = true;
		}, delegate(bool success)
		{
			Scene.Unlock();
			Platform.SafeCallback(innerOnClose, success);
			ImpressionCount++;
			LastDisplayTime = Time.realtimeSinceStartup;
			Platform.SafeCallback(this.OnClosed, InterstitialInst.AdType);
		});
	}

	/// <summary>
	/// Uses the same close sequence as interstitials. No shown callback is passed for videos, so
	/// OnShown is not raised and VideoAdShown is not set here.
	/// </summary>
	private void ShowVideoAd(string zone, Action<bool> innerOnClose)
	{
		if (Scene.CurrentScene() != null)
		{
			Scene.Lock(Context.BMPlatform.appDisplayName);
		}
		_ = Time.realtimeSinceStartup;
		VideoInst.Show(zone, delegate(bool success)
		{
			Scene.Unlock();
			Platform.SafeCallback(innerOnClose, success);
			ImpressionCount++;
			LastDisplayTime = Time.realtimeSinceStartup;
			Platform.SafeCallback(this.OnClosed, VideoInst.AdType);
		});
	}
}
