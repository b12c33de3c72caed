// Stand-in for the Google Mobile Ads Unity plug-in: a rewarded video loads and, shown, opens, rewards and closes; no
// interstitial or banner ever fills (a load answers OnAdFailedToLoad on the next frame).
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		readonly Dictionary<string, string> extras;

		AdRequest(Dictionary<string, string> extras)
		{
			this.extras = extras;
		}

		public class Builder
		{
			readonly Dictionary<string, string> extras = new Dictionary<string, string>();

			public Builder AddExtra(string key, string value)
			{
				extras[key] = value;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(new Dictionary<string, string>(extras));
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
	}

	// A plain rewarded video service: a load fills on the next frame; a loaded video, shown, opens, plays to its end,
	// rewards the viewer and closes on the next frame, and must then be loaded again.
	public class RewardBasedVideoAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
		public event EventHandler<EventArgs> OnAdCompleted;
		public event EventHandler<Reward> OnAdRewarded;
		bool loaded;

		public bool IsLoaded()
		{
			return loaded;
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			UnityEngine.PlayerLoop.Post(() =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			UnityEngine.PlayerLoop.Post(() =>
			{
				OnAdOpening?.Invoke(this, EventArgs.Empty);
				OnAdCompleted?.Invoke(this, EventArgs.Empty);
				OnAdRewarded?.Invoke(this, new Reward());
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}

		public string MediationAdapterClassName()
		{
			return null;
		}
	}

	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	// No interstitial ever fills, so only OnAdFailedToLoad is raised.
	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			UnityEngine.PlayerLoop.Post(() =>
			{
				EventHandler<AdFailedToLoadEventArgs> handler = OnAdFailedToLoad;
				if (handler != null)
					handler(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		public void Show()
		{
		}

		public void Destroy()
		{
		}
	}

	// No banner ever fills either; an empty banner takes no height.
	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			UnityEngine.PlayerLoop.Post(() =>
			{
				EventHandler<AdFailedToLoadEventArgs> handler = OnAdFailedToLoad;
				if (handler != null)
					handler(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		public float GetHeightInPixels()
		{
			return 0f;
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}

		public void Destroy()
		{
		}
	}
}
